using System.ComponentModel;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.Design.DesignIntf;
using Borland.Vcl.Forms;
using Editors = Borland.Vcl.Design.DesignEditors.Unit;

namespace LanveVel.Tests
{
	/// <summary>The design-time package as the IDE loads and unloads it around a design-state test.</summary>
	static class DesignPackage
	{
		static bool Registered;

		/// <summary>Loads the package: its registration the first time, its marker atom each time.</summary>
		public static void Load()
		{
			if (Registered)
				_empty.Unit._empty();
			else
			{
				sireg.Unit.Register();
				siDialog_reg.Unit.Register();
				Registered = true;
			}
		}

		/// <summary>TDesignForm as the designer opens it: created empty, in design state, then its view read.</summary>
		public static TDesignForm OpenForm()
		{
			TDesignForm Form = new TDesignForm(null, 0, default(FormCreateOptions));
			Borland.Vcl.Classes.TComponentHelper.SetDesigning(Form, true, true);
			Borland.Vcl.Classes.Unit.InitInheritedComponent(Form, typeof(TForm));
			return Form;
		}

		/// <summary>The property editor the package gives the component's property Name, as the Object Inspector gets it.</summary>
		public static IProperty Property(TDesigner Designer, Component C, string Name)
		{
			IProperty Found = null;
			var List = new TDesignerSelections();
			List.Add(C);
			Editors.GetComponentProperties(List, Editors.tkAny, Designer, P => { if (P.GetName() == Name) Found = P; });
			return Found;
		}

		/// <summary>Unloads it: its marker atom goes, so the run-time tests run behind the shareware notice.</summary>
		public static void Unload()
		{
			while (Borland.Vcl.Windows.Unit.GlobalFindAtom("@SICHECK") != 0) _empty.Unit.Finalization();
		}
	}
}
