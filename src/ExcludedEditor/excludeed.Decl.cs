using Borland.Vcl.Classes;
using Borland.Vcl.TypInfo;

namespace ExcludedEditor
{
	/// <summary>
	/// What a node of the property tree stands for: the kind, the description and the type name
	/// of its property. The form owns it; FillProperties frees it with the nodes.
	/// </summary>
	public class TPropertyData : System.ComponentModel.Component
	{
		public TTypeKind TypeKind;
		public TPropertyDescription PropertyDescription;
		public string TypeName;

		public TPropertyData(System.ComponentModel.Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
		}
	}

	/// <summary>
	/// The declaration part of TfrmExcludeFromTranslation: the component whose lists the dialog
	/// edits.
	/// </summary>
	public partial class TfrmExcludeFromTranslation
	{
		internal raltaLia.TsiCustomLang FSiLang;
	}
}
