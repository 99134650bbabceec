using Borland.Delphi.System;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.Design.DesignIntf;
using raltaLia;

namespace ExcludePropertyEditor
{
	/// <summary>
	/// Dialog editor of DoNotTranslate, ExcludedProperties and SmartExcludeProps: it opens the
	/// exclusions dialog on the page of the edited list.
	/// </summary>
	public class TExcludePropertyEditor : TClassProperty
	{
		public TExcludePropertyEditor(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
		{
		}

		public override TPropertyAttributes GetAttributes() =>
			(base.GetAttributes() | TPropertyAttributes.paDialog) & ~TPropertyAttributes.paSubProperties;

		public override void Edit()
		{
			int Page = ExcludedEditor.Unit.PAGE_COMPONENTS;
			if (GetName() == "ExcludedProperties") Page = ExcludedEditor.Unit.PAGE_PROPERTIES;
			else if (GetName() == "SmartExcludeProps") Page = ExcludedEditor.Unit.PAGE_COMPONENTSPROPERTIES;
			if (ExcludedEditor.Unit.DisplayExcludeDialog(GetComponent(0) as TsiCustomLang, Page))
				(Designer as IDesigner60).Modified();
		}

		/// <summary>class of TExcludePropertyEditor, as sireg registers it.</summary>
		public class ExcludePropertyEditorFactory : ClassReference
		{
			public static ExcludePropertyEditorFactory excludePropertyEditorSingleton = new ExcludePropertyEditorFactory();

			public ExcludePropertyEditorFactory()
			{
				FInstanceTypeHandle = typeof(TExcludePropertyEditor).TypeHandle;
			}
		}
	}
}
