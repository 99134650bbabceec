using System;
using Borland.Vcl.Controls;
using Borland.Vcl.Forms;
using Borland.Vcl.StdCtrls;
using Unit = Borland.Vcl.Forms.Unit;

namespace RuntimeDemo
{
	/// <summary>
	/// Creates the demo form, optionally saves or loads its translations as a SIB file or edits
	/// them in the run-time translation editor (the user types TEXT into the cell of ROW and COL,
	/// then Save and Close: the component saves to its StorageFile), then switches to each
	/// language named (or numbered) on the command line and prints the controls.
	/// Usage: RuntimeDemo [--save FILE] [--load FILE] [--edit ROW COL TEXT] [language ...]
	/// </summary>
	public static class Program
	{
		static void Print(TDemoForm F)
		{
			Console.WriteLine("[{0}] form: {1}", F.siLang1.Language, F.Caption);
			foreach (TControl C in new TControl[] { F.lblGreeting, F.lblQuestion, F.btnYes, F.btnNo })
				Console.WriteLine("  {0}: {1}{2}", C.Name, C is TLabel L ? L.Caption : ((TButton)C).Caption, C.Hint != "" ? " (hint: " + C.Hint + ")" : "");
		}

		public static int Main(string[] Args)
		{
			// Whoever is at the screen: a message box that comes up is read out and answered No.
			string[] Edit = null;
			Unit.Application.OnIdle = (object Sender, ref bool Done) =>
			{
				TCustomForm Dialog = Unit.Screen.ActiveForm;
				if (Dialog == null) return;
				if (Dialog is siTransEditor.TsiTransEditFrm Editor && Edit != null)
				{
					Editor.Grid1.Row = int.Parse(Edit[0]);
					Editor.Grid1.Col = int.Parse(Edit[1]);
					Editor.Grid1.EditorMode = true;
					((Borland.Vcl.Grids.TInplaceEdit)Editor.ActiveControl).Text = Edit[2];
					Edit = null;
					Editor.CloseSaved1.Click();
					return;
				}
				TLabel Text = Borland.Vcl.Classes.TComponentHelper.FindComponent(Dialog, "Message") as TLabel;
				Console.WriteLine("({0}: {1})", Dialog.Caption, Text?.Caption.Split('\r')[0]);
				Dialog.ModalResult = Borland.Vcl.Controls.Unit.mrNo;
			};
			TDemoForm F;
			Unit.Application.CreateForm(out F);
			for (int I = 0; I < Args.Length; I++)
			{
				if (Args[I] == "--save" && I + 1 < Args.Length)
				{
					F.siLang1.SaveAllToBinaryFile(Args[++I]);
					Console.WriteLine("saved to " + Args[I]);
				}
				else if (Args[I] == "--edit" && I + 3 < Args.Length)
				{
					Edit = new[] { Args[I + 1], Args[I + 2], Args[I + 3] };
					I += 3;
					if (F.siLang1.EditAll())
						Console.WriteLine("edited, saved to " + F.siLang1.StorageFile);
				}
				else if (Args[I] == "--load" && I + 1 < Args.Length)
				{
					F.siLang1.LoadAllFromBinaryFile(Args[++I]);
					Console.WriteLine("loaded from " + Args[I]);
				}
				else
				{
					int Number;
					if (int.TryParse(Args[I], out Number))
						F.siLang1.ActiveLanguage = Number;
					else
						F.siLang1.Language = Args[I];
					Print(F);
				}
			}
			if (Args.Length == 0) Print(F);
			return 0;
		}
	}
}
