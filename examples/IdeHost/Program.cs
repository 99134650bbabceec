using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Borland.Vcl.Classes;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.Design.DesignIntf;
using Borland.Vcl.Design.DesignMenus;
using Borland.Vcl.Forms;
using Forms = Borland.Vcl.Forms.Unit;

namespace IdeHost
{
	/// <summary>
	/// Does what the IDE does with the design-time package, and no more: loads it (Register),
	/// opens a form view in design state and runs one editor on it, then prints what changed.
	/// Usage: IdeHost FORM.dfm [--with OTHER.dfm]... [--out FILE.dfm] [--answer BUTTON] [--cell ROW COL TEXT] COMMAND ARGS
	///   registry                          what the package registered
	///   verbs COMPONENT                   the component editor's verbs
	///   verb COMPONENT N                  runs verb N of the component editor, shows its menu item
	///   edit COMPONENT                    double-click: the component editor's Edit
	///   values COMPONENT PROPERTY         the property editor's value list
	///   get COMPONENT PROPERTY            the property editor's GetValue
	///   set COMPONENT PROPERTY VALUE      the property editor's SetValue
	///   editprop COMPONENT PROPERTY       the property editor's Edit (the "..." button)
	///   select COMPONENT                  the selection editors' first verb on COMPONENT
	/// A dialog that comes up is printed; --answer clicks its button of that name (OK, Yes,
	/// YesToAll, Cancel …), otherwise it is closed. In the translation editor, --cell types TEXT into
	/// the grid's cell (ROW, COL) and chooses Save and Close.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// The form's view as text, for showing what changed: binary data (the translation lists)
		/// is shown as its text, a line each.
		/// </summary>
		static List<string> ViewLines(Component Root)
		{
			var W = new TWriter();
			W.WriteRootComponent(Root);
			var Result = new List<string>();
			string Hex = null;
			foreach (string Line in W.Text.Split(new[] { "\r\n" }, StringSplitOptions.None).Select(L => L.Trim()))
			{
				if (Hex != null)
				{
					Hex += Line.TrimEnd('}');
					if (!Line.EndsWith("}")) continue;
					byte[] Bytes = Enumerable.Range(0, Hex.Length / 2).Select(I => Convert.ToByte(Hex.Substring(I * 2, 2), 16)).ToArray();
					Result.AddRange(Borland.Delphi.System.Unit.StringOf(Bytes).Replace('\u0001', '|').Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Select(L => "  " + L));
					Hex = null;
				}
				else if (Line.EndsWith("= {")) { Result.Add(Line.Substring(0, Line.Length - 1) + "data:"); Hex = ""; }
				else Result.Add(Line);
			}
			return Result;
		}

		/// <summary>Reads a form view into a form of its class in design state.</summary>
		static TForm OpenView(string FileName)
		{
			string Text = File.ReadAllText(FileName, Borland.Delphi.System.Unit.Ansi);
			TForm Root = NewDesignedForm(Text.Substring(0, Text.IndexOf('\n')).Trim().Split(' ').Last());
			TComponentHelper.SetDesigning(Root, true, true);
			new TReader(Text).ReadRootComponent(Root);
			return Root;
		}

		/// <summary>The IDE designs a form of the view's own class: a class of that name, made here.</summary>
		static TForm NewDesignedForm(string ClassName)
		{
			TypeBuilder Type = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("DesignedForms"), AssemblyBuilderAccess.Run)
				.DefineDynamicModule("DesignedForms").DefineType(ClassName, TypeAttributes.Public, typeof(TForm));
			ILGenerator IL = Type.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new[] { typeof(Component) }).GetILGenerator();
			IL.Emit(OpCodes.Ldarg_0);
			IL.Emit(OpCodes.Ldarg_1);
			IL.Emit(OpCodes.Ldc_I4_0);
			IL.Emit(OpCodes.Ldc_I4_0);
			IL.Emit(OpCodes.Call, typeof(TForm).GetConstructor(new[] { typeof(Component), typeof(int), typeof(FormCreateOptions) }));
			IL.Emit(OpCodes.Ret);
			return (TForm)Activator.CreateInstance(Type.CreateType(), (Component)null);
		}

		static IProperty Property(TDesigner Designer, Component C, string Name)
		{
			IProperty Found = null;
			var List = new TDesignerSelections();
			List.Add(C);
			Borland.Vcl.Design.DesignEditors.Unit.GetComponentProperties(List, Borland.Vcl.Design.DesignEditors.Unit.tkAny, Designer,
				P => { if (string.Equals(P.GetName(), Name, StringComparison.OrdinalIgnoreCase)) Found = P; });
			return Found ?? throw new ArgumentException("No property " + Name);
		}

		public static int Main(string[] Args)
		{
			var Rest = new List<string>(Args);
			string Out = null, Answer = null;
			int At;
			if ((At = Rest.IndexOf("--out")) >= 0) { Out = Rest[At + 1]; Rest.RemoveRange(At, 2); }
			if ((At = Rest.IndexOf("--answer")) >= 0) { Answer = Rest[At + 1]; Rest.RemoveRange(At, 2); }
			string[] Cell = null;
			if ((At = Rest.IndexOf("--cell")) >= 0) { Cell = Rest.GetRange(At + 1, 3).ToArray(); Rest.RemoveRange(At, 4); }
			var Others = new List<string>();
			while ((At = Rest.IndexOf("--with")) >= 0) { Others.Add(Rest[At + 1]); Rest.RemoveRange(At, 2); }
			if (Rest.Count < 2)
			{
				Console.WriteLine("Usage: IdeHost FORM.dfm [--with OTHER.dfm]... [--out FILE.dfm] [--answer BUTTON] COMMAND ARGS");
				return 2;
			}

			// The IDE loads the package: its registration runs.
			sireg.Unit.Register();
			siDialog_reg.Unit.Register();

			// The other forms of the project, open in the IDE first; then the form view, read into a
			// form in design state beside them.
			List<TForm> OtherRoots = Others.Select(OpenView).ToList();
			TForm Root = OpenView(Rest[0]);
			var Designer = new TDesigner(Root);
			Designer.OtherRoots.AddRange(OtherRoots);
			List<string> Before = ViewLines(Root);

			Forms.Application.OnIdle = (object Sender, ref bool Done) =>
			{
				TCustomForm Dialog = Forms.Screen.ActiveForm;
				if (Dialog == null) return;
				if (Dialog is siTransEditor.TsiTransEditFrm Editor && Cell != null)
				{
					// The user types into the cell, then Save and Close.
					Console.WriteLine("({0}: cell {1},{2} was '{3}')", Dialog.Caption, Cell[0], Cell[1], Editor.Grid1.get_Cells(int.Parse(Cell[1]), int.Parse(Cell[0])));
					Editor.Grid1.Row = int.Parse(Cell[0]);
					Editor.Grid1.Col = int.Parse(Cell[1]);
					Editor.Grid1.EditorMode = true;
					((Borland.Vcl.Grids.TInplaceEdit)Editor.ActiveControl).Text = Cell[2];
					Cell = null;
					Editor.CloseSaved1.Click();
					return;
				}
				var Message = TComponentHelper.FindComponent(Dialog, "Message") as Borland.Vcl.StdCtrls.TLabel;
				Console.WriteLine("(dialog: {0}{1})", Dialog.Caption, Message != null ? ": " + Message.Caption.Replace("\r\n", " ") : "");
				var Button = Answer == null ? null : TComponentHelper.FindComponent(Dialog, Answer) as Borland.Vcl.StdCtrls.TButton;
				if (Button != null) Button.Click(); else Dialog.ModalResult = Borland.Vcl.Controls.Unit.mrCancel;
			};

			string Command = Rest[1];
			Component C = Rest.Count > 2 ? Designer.GetComponent(Rest[2]) ?? throw new ArgumentException("No component " + Rest[2]) : null;
			switch (Command)
			{
				case "registry":
					foreach (var Page in Borland.Vcl.Classes.Unit.RegisteredComponents)
						Console.WriteLine("page {0}: {1}", Page.Key, string.Join(", ", Page.Value.Select(R => R.InstanceType.Name)));
					foreach (var E in Borland.Vcl.Design.DesignIntf.Unit.ComponentEditors)
						Console.WriteLine("component editor {0} for {1}", E.EditorClass.Name, E.ComponentClass.Name);
					foreach (var E in Borland.Vcl.Design.DesignIntf.Unit.SelectionEditors)
						Console.WriteLine("selection editor {0} for {1}", E.EditorClass.Name, E.ComponentClass.Name);
					foreach (var E in Borland.Vcl.Design.DesignIntf.Unit.PropertyEditors)
						Console.WriteLine("property editor {0} for {1}.{2} ({3})", E.EditorClass.Name, E.ComponentClass?.Name ?? "*", E.PropertyName, E.PropertyType.Name);
					foreach (var A in Borland.Vcl.ActnList.Unit.RegisteredActions)
						Console.WriteLine("actions {0}: {1}", A.Key, string.Join(", ", A.Value.Select(R => R.InstanceType.Name)));
					return 0;
				case "verbs":
				{
					var Editor = Borland.Vcl.Design.DesignEditors.Unit.GetComponentEditor(C, Designer);
					for (int I = 0; I < Editor.GetVerbCount(); I++)
					{
						var Item = new TDesignerMenuItem();
						Editor.PrepareItem(I, Item);
						Console.WriteLine("{0}: {1}{2}{3}", I, Editor.GetVerb(I), Item.Checked ? " (checked)" : "", Item.Enabled ? "" : " (disabled)");
					}
					return 0;
				}
				case "verb":
				{
					var Editor = Borland.Vcl.Design.DesignEditors.Unit.GetComponentEditor(C, Designer);
					Editor.ExecuteVerb(int.Parse(Rest[3]));
					var Item = new TDesignerMenuItem();
					Editor.PrepareItem(int.Parse(Rest[3]), Item);
					Console.WriteLine("{0}{1}", Editor.GetVerb(int.Parse(Rest[3])), Item.Checked ? " (checked)" : "");
					break;
				}
				case "edit":
					Borland.Vcl.Design.DesignEditors.Unit.GetComponentEditor(C, Designer).Edit();
					break;
				case "values":
					Property(Designer, C, Rest[3]).GetValues(S => Console.WriteLine(S));
					return 0;
				case "get":
					Console.WriteLine(Property(Designer, C, Rest[3]).GetValue());
					return 0;
				case "set":
					Property(Designer, C, Rest[3]).SetValue(Rest[4]);
					break;
				case "editprop":
					Property(Designer, C, Rest[3]).Edit();
					break;
				case "select":
				{
					var Selection = new TDesignerSelections();
					Selection.Add(C);
					Designer.SetSelections(Selection);
					foreach (var E in Borland.Vcl.Design.DesignIntf.Unit.SelectionEditors.Where(E => E.ComponentClass.IsInstanceOfType(C)))
					{
						var Editor = (ISelectionEditor)Activator.CreateInstance(E.EditorClass, (IDesigner)Designer);
						var Item = new TDesignerMenuItem();
						Editor.PrepareItem(0, Item);
						Console.WriteLine("{0}{1}", Editor.GetVerb(0), Item.Enabled ? "" : " (disabled)");
						if (Item.Enabled) Editor.ExecuteVerb(0, Selection);
					}
					break;
				}
				default:
					Console.WriteLine("Unknown command " + Command);
					return 2;
			}

			Console.WriteLine("designer modified: {0}", Designer.ModifiedCount);
			List<string> After = ViewLines(Root);
			foreach (string L in Before.Except(After)) Console.WriteLine("- " + L);
			foreach (string L in After.Except(Before)) Console.WriteLine("+ " + L);
			if (Out != null)
			{
				var W = new TWriter();
				W.WriteRootComponent(Root);
				File.WriteAllText(Out, W.Text, Borland.Delphi.System.Unit.Ansi);
			}
			return 0;
		}
	}
}
