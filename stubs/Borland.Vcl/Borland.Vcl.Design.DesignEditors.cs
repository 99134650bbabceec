// Stand-in for the Delphi IDE's design-time unit DesignEditors, written from this project's
// callers: the component editors (Edit runs verb 0; the default editor walks the properties), the
// property editors, which get and set the named published property of the selected components
// through run-time type information, and the functions with which the IDE makes the editors that
// were registered for a component and for its properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Borland.Vcl.Classes;
using Borland.Vcl.Design.DesignIntf;
using Borland.Vcl.Design.DesignMenus;
using Borland.Vcl.TypInfo;

namespace Borland.Vcl.Design.DesignEditors
{
	using TypInfo = Borland.Vcl.TypInfo.Unit;

	public static partial class Unit
	{
		/// <summary>Every type kind (tkAny).</summary>
		public static readonly TTypeKinds tkAny = (TTypeKinds)((1 << Enum.GetValues(typeof(TTypeKind)).Length) - 1);

		static object Create(Type Class, params object[] Args)
		{
			try { return Activator.CreateInstance(Class, Args); }
			catch (TargetInvocationException E) { ExceptionDispatchInfo.Capture(E.InnerException).Throw(); throw; }
		}

		/// <summary>The editor registered for the component's class, else a TDefaultEditor.</summary>
		public static IComponentEditor GetComponentEditor(Component AComponent, IDesigner ADesigner) =>
			(IComponentEditor)Create(DesignIntf.Unit.GetComponentEditorClass(AComponent.GetType()) ?? typeof(TDefaultEditor), AComponent, ADesigner);

		/// <summary>The editor for a property when none is registered, chosen by its type's kind.</summary>
		static Type DefaultEditorClass(Type PropType)
		{
			switch (TTypeInfoHelper.Kind(PropType))
			{
				case TTypeKind.tkString: case TTypeKind.tkLString: case TTypeKind.tkWString: return typeof(TStringProperty);
				case TTypeKind.tkMethod: return typeof(TMethodProperty);
				case TTypeKind.tkClass: return typeof(Component).IsAssignableFrom(PropType) ? typeof(TComponentProperty) : typeof(TClassProperty);
				default: return typeof(TPropertyEditor);
			}
		}

		/// <summary>
		/// Calls Proc with an editor for each published property, of a kind in Filter, of the selected
		/// objects, sorted by name: the registered editor or the default one for the type. With several
		/// objects, only the properties that all of them have (same name and type, same editor) and
		/// whose editor allows paMultiSelect.
		/// </summary>
		public static void GetComponentProperties(IDesignerSelections Components, TTypeKinds Filter, IDesigner Designer, TGetPropProc Proc)
		{
			int Count = Components?.GetCount() ?? 0;
			if (Count == 0) return;
			MarshalByRefObject First = Components.Get(0);
			foreach (MemberInfo P in TypInfo.GetPropList(First.GetType(), Filter, true))
			{
				Type PropType = TPropInfoHelper.PropType(P);
				Type Class = DesignIntf.Unit.GetPropertyEditorClass(PropType, First.GetType(), P.Name) ?? DefaultEditorClass(PropType);
				var Editor = (TPropertyEditor)Create(Class, Designer, Count);
				Editor.SetComponent(0, First, P);
				bool Common = true;
				for (int I = 1; I < Count && Common; I++)
				{
					MarshalByRefObject Item = Components.Get(I);
					MemberInfo Q = TypInfo.GetPropInfo(Item, P.Name);
					Common = Q != null && TPropInfoHelper.PropType(Q) == PropType &&
						(DesignIntf.Unit.GetPropertyEditorClass(PropType, Item.GetType(), P.Name) ?? DefaultEditorClass(PropType)) == Class;
					if (Common) Editor.SetComponent(I, Item, Q);
				}
				if (Common && (Count == 1 || (Editor.GetAttributes() & TPropertyAttributes.paMultiSelect) != 0)) Proc(Editor);
			}
		}
	}

	/// <summary>The selection list the designer fills (GetSelections) and reads (SetSelections).</summary>
	public class TDesignerSelections : IDesignerSelections
	{
		readonly List<MarshalByRefObject> FList = new List<MarshalByRefObject>();

		public TDesignerSelections()
		{
		}

		public int Add(MarshalByRefObject Item)
		{
			FList.Add(Item);
			return FList.Count - 1;
		}

		public MarshalByRefObject Get(int Index) => FList[Index];

		public int GetCount() => FList.Count;
	}

	/// <summary>
	/// A component editor: its verbs make the designer's context menu, and a double-click calls Edit,
	/// which runs verb 0 when there is one.
	/// </summary>
	public class TComponentEditor : TBaseComponentEditor, IComponentEditor
	{
		readonly Component FComponent;
		readonly IDesigner FDesigner;

		public TComponentEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner)
		{
			FComponent = AComponent;
			FDesigner = ADesigner;
		}

		public Component Component => FComponent;

		public IDesigner Designer => FDesigner;

		public Component GetComponent() => FComponent;

		public IDesigner GetDesigner() => FDesigner;

		public virtual void Edit()
		{
			if (GetVerbCount() > 0) ExecuteVerb(0);
		}

		public virtual void ExecuteVerb(int Index)
		{
		}

		public virtual string GetVerb(int Index) => "";

		public virtual int GetVerbCount() => 0;

		/// <summary>Called before the verb's menu item is shown, to check or disable it.</summary>
		public virtual void PrepareItem(int Index, IMenuItem AItem)
		{
		}
	}

	/// <summary>
	/// The editor of a component with no editor of its own. Edit hands each property of the
	/// component, in name order, to EditProperty until one sets Continue to false. When none does,
	/// it edits the event it found best: OnCreate, else OnChange, else OnClick, else the first event.
	/// </summary>
	public class TDefaultEditor : TComponentEditor
	{
		static readonly string[] BestEvents = { "OnCreate", "OnChange", "OnClick" };
		IProperty FFirst, FBest;
		bool FContinue;

		public TDefaultEditor(Component AComponent, IDesigner ADesigner) : base(AComponent, ADesigner)
		{
		}

		public override void Edit()
		{
			FFirst = FBest = null;
			FContinue = true;
			var List = new TDesignerSelections();
			List.Add(Component);
			Unit.GetComponentProperties(List, Unit.tkAny, Designer, CheckEdit);
			if (FContinue) (FBest ?? FFirst)?.Edit();
			FFirst = FBest = null;
		}

		void CheckEdit(IProperty Prop)
		{
			if (FContinue) EditProperty(Prop, ref FContinue);
		}

		static int Rank(IProperty Prop)
		{
			int I = Array.FindIndex(BestEvents, N => string.Equals(N, Prop.GetName(), StringComparison.OrdinalIgnoreCase));
			return I < 0 ? BestEvents.Length : I;
		}

		/// <summary>Notes the events among the properties; an override acts on the one it wants and
		/// sets Continue to false.</summary>
		protected virtual void EditProperty(IProperty Prop, ref bool Continue)
		{
			if (!(Prop is TMethodProperty)) return;
			if (FFirst == null) FFirst = Prop;
			if (Rank(Prop) < BestEvents.Length && (FBest == null || Rank(Prop) < Rank(FBest))) FBest = Prop;
		}
	}

	/// <summary>
	/// A property editor: the property PropInfo of each of PropCount selected objects. This base
	/// shows and sets strings, ordinals, enumerations (with their names as the value list), sets
	/// ("[a,b]") and numbers; Edit steps to the next entry of the value list when there is one.
	/// </summary>
	public class TPropertyEditor : TBasePropertyEditor, IProperty
	{
		readonly IDesigner FDesigner;
		readonly MarshalByRefObject[] FInstances;
		readonly MemberInfo[] FProps;

		public TPropertyEditor(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
		{
			FDesigner = ADesigner;
			FInstances = new MarshalByRefObject[Math.Max(APropCount, 0)];
			FProps = new MemberInfo[FInstances.Length];
		}

		public IDesigner Designer => FDesigner;

		public int PropCount => FInstances.Length;

		/// <summary>Sets the Index-th object and its property (the IDE does so before using the editor).</summary>
		public void SetComponent(int Index, MarshalByRefObject Instance, MemberInfo PropInfo)
		{
			FInstances[Index] = Instance;
			FProps[Index] = PropInfo ?? throw new ArgumentNullException(nameof(PropInfo));
		}

		/// <summary>SetComponent with the published property PropName of Instance.</summary>
		public void SetComponent(int Index, MarshalByRefObject Instance, string PropName) =>
			SetComponent(Index, Instance, TypInfo.GetPropInfo(Instance, PropName) ?? throw new MissingMemberException(Instance?.GetType().Name, PropName));

		public MarshalByRefObject GetComponent(int Index) => FInstances[Index];

		public MemberInfo GetPropInfo() => FProps[0];

		public Type GetPropType() => TPropInfoHelper.PropType(FProps[0]);

		public virtual string GetName() => FProps[0].Name;

		/// <summary>An enumeration (or bool) also gets a value list of its names.</summary>
		public virtual TPropertyAttributes GetAttributes() =>
			TPropertyAttributes.paMultiSelect | TPropertyAttributes.paRevertable |
			(TTypeInfoHelper.Kind(GetPropType()) == TTypeKind.tkEnumeration ? TPropertyAttributes.paValueList | TPropertyAttributes.paSortList : 0);

		public virtual void GetValues(TGetStrProc Proc)
		{
			Type T = GetPropType();
			if (TTypeInfoHelper.Kind(T) != TTypeKind.tkEnumeration) return;
			foreach (string Name in T == typeof(bool) ? new[] { "False", "True" } : Enum.GetNames(T)) Proc(Name);
		}

		/// <summary>Tells the designer that the selection changed.</summary>
		protected void Modified() => FDesigner?.Modified();

		protected object GetObjValue() => TypInfo.GetObjectProp(FInstances[0], FProps[0]);

		protected string GetStrValue() => TypInfo.GetStrProp(FInstances[0], FProps[0]);

		protected int GetOrdValue() => TypInfo.GetOrdProp(FInstances[0], FProps[0]);

		/// <summary>Sets the value on every selected object, then Modified.</summary>
		protected void SetObjValue(object Value)
		{
			for (int I = 0; I < PropCount; I++) TypInfo.SetObjectProp(FInstances[I], FProps[I], Value);
			Modified();
		}

		protected void SetStrValue(string Value)
		{
			for (int I = 0; I < PropCount; I++) TypInfo.SetStrProp(FInstances[I], FProps[I], Value);
			Modified();
		}

		protected void SetOrdValue(int Value)
		{
			for (int I = 0; I < PropCount; I++) TypInfo.SetOrdProp(FInstances[I], FProps[I], Value);
			Modified();
		}

		public virtual string GetValue()
		{
			Type T = GetPropType();
			switch (TTypeInfoHelper.Kind(T))
			{
				case TTypeKind.tkString: case TTypeKind.tkLString: case TTypeKind.tkWString: case TTypeKind.tkChar: case TTypeKind.tkWChar:
					return GetStrValue();
				case TTypeKind.tkEnumeration: return TypInfo.GetEnumName(T, GetOrdValue());
				case TTypeKind.tkInteger: return GetOrdValue().ToString(CultureInfo.InvariantCulture);
				case TTypeKind.tkSet:
					long Bits = Convert.ToInt64(GetObjValue());
					var Names = new List<string>();
					foreach (object V in Enum.GetValues(T))
						if (Convert.ToInt64(V) != 0 && (Bits & Convert.ToInt64(V)) == Convert.ToInt64(V)) Names.Add(V.ToString());
					return "[" + string.Join(",", Names) + "]";
				case TTypeKind.tkClass: return "(" + T.Name + ")";
				default: return Convert.ToString(GetObjValue(), CultureInfo.InvariantCulture) ?? "";
			}
		}

		/// <summary>The value named by S for a non-string property of type T, or null if S names none.</summary>
		static object Parse(Type T, TTypeKind Kind, string S)
		{
			try
			{
				switch (Kind)
				{
					case TTypeKind.tkEnumeration:
						int N = TypInfo.GetEnumValue(T, S);
						return N < 0 ? null : (object)N;
					case TTypeKind.tkInteger: return int.Parse(S, CultureInfo.InvariantCulture);
					case TTypeKind.tkSet:
						long Bits = 0;
						foreach (string Name in S.TrimStart('[').TrimEnd(']').Split(','))
							if (Name.Trim() != "") Bits |= Convert.ToInt64(Enum.Parse(T, Name.Trim(), true));
						return Enum.ToObject(T, Bits);
					case TTypeKind.tkInt64: case TTypeKind.tkFloat: return Convert.ChangeType(S, T, CultureInfo.InvariantCulture);
					default: return null;
				}
			}
			catch (Exception E) when (E is FormatException || E is OverflowException || E is InvalidCastException || E is ArgumentException)
			{
				return null;
			}
		}

		public virtual void SetValue(string Value)
		{
			Type T = GetPropType();
			TTypeKind Kind = TTypeInfoHelper.Kind(T);
			switch (Kind)
			{
				case TTypeKind.tkString: case TTypeKind.tkLString: case TTypeKind.tkWString: case TTypeKind.tkChar: case TTypeKind.tkWChar:
					SetStrValue(Value ?? "");
					return;
			}
			object V = Parse(T, Kind, (Value ?? "").Trim()) ?? throw new ArgumentException("Invalid property value: " + Value);
			if (V is int N) SetOrdValue(N);
			else SetObjValue(V);
		}

		/// <summary>With a value list, sets the entry after the current value (the first after the last).</summary>
		public virtual void Edit()
		{
			if ((GetAttributes() & TPropertyAttributes.paValueList) == 0) return;
			var Values = new List<string>();
			GetValues(S => Values.Add(S));
			if (Values.Count == 0) return;
			int I = Values.FindIndex(S => string.Equals(S, GetValue(), StringComparison.OrdinalIgnoreCase));
			SetValue(Values[(I + 1) % Values.Count]);
		}
	}

	/// <summary>A string property.</summary>
	public class TStringProperty : TPropertyEditor
	{
		public TStringProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
		{
		}

		public override string GetValue() => GetStrValue();

		public override void SetValue(string Value) => SetStrValue(Value);
	}

	/// <summary>An object property: shown as "(ClassName)", edited through its own properties.</summary>
	public class TClassProperty : TPropertyEditor
	{
		public TClassProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
		{
		}

		public override TPropertyAttributes GetAttributes() =>
			TPropertyAttributes.paMultiSelect | TPropertyAttributes.paSubProperties | TPropertyAttributes.paReadOnly;

		/// <summary>
		/// A string list is edited in the IDE's string list editor: a modal dialog with the lines in a
		/// memo named "Memo"; OK sets them as the property's value, through the property's setter,
		/// and marks the form modified.
		/// </summary>
		public override void Edit()
		{
			if (!(GetObjValue() is TStrings Lines)) return;
			var Dialog = new Borland.Vcl.Forms.TForm(null, 0, default(Borland.Vcl.Forms.FormCreateOptions));
			try
			{
				Dialog.Caption = "String List Editor - " + GetName();
				var Memo = new Borland.Vcl.StdCtrls.TMemo(Dialog) { Name = "Memo", Parent = Dialog };
				Memo.Lines.Assign(Lines);
				new Borland.Vcl.StdCtrls.TButton(Dialog) { Name = "OK", Caption = "OK", ModalResult = Borland.Vcl.Controls.Unit.mrOk, Parent = Dialog };
				new Borland.Vcl.StdCtrls.TButton(Dialog) { Name = "Cancel", Caption = "Cancel", ModalResult = Borland.Vcl.Controls.Unit.mrCancel, Parent = Dialog };
				if (Dialog.ShowModal() != Borland.Vcl.Controls.Unit.mrOk) return;
				SetObjValue(Memo.Lines);
			}
			finally
			{
				Dialog.Free();
			}
		}
	}

	/// <summary>A reference to a component of the form: shown and set by the component's name,
	/// chosen from the form's components of the property's class.</summary>
	public class TComponentProperty : TPropertyEditor
	{
		public TComponentProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
		{
		}

		public override TPropertyAttributes GetAttributes() =>
			TPropertyAttributes.paMultiSelect | TPropertyAttributes.paValueList | TPropertyAttributes.paSortList | TPropertyAttributes.paRevertable;

		/// <summary>The component's name; one on another form is named "Form.Component".</summary>
		public override string GetValue()
		{
			if (!(GetObjValue() is Component C)) return "";
			Component Owner = TComponentHelper.get_Owner(C);
			return Owner == null || Owner == Designer?.GetRoot() ? TComponentHelper.get_Name(C) : TComponentHelper.get_Name(Owner) + "." + TComponentHelper.get_Name(C);
		}

		public override void GetValues(TGetStrProc Proc) => Designer?.GetComponentNames(GetPropType(), Proc);

		public override void SetValue(string Value)
		{
			Component C = null;
			if (!string.IsNullOrEmpty(Value))
			{
				C = Designer?.GetComponent(Value);
				if (C == null || !GetPropType().IsInstanceOfType(C)) throw new ArgumentException("Invalid property value: " + Value);
			}
			SetObjValue(C);
		}
	}

	/// <summary>An event: shown and set by the name of the root form's handler method.</summary>
	public class TMethodProperty : TPropertyEditor
	{
		public TMethodProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
		{
		}

		public override TPropertyAttributes GetAttributes() =>
			TPropertyAttributes.paMultiSelect | TPropertyAttributes.paValueList | TPropertyAttributes.paSortList | TPropertyAttributes.paRevertable;

		public override string GetValue() => (GetObjValue() as Delegate)?.Method.Name ?? "";

		Delegate Bind(string Name) =>
			Designer?.GetRoot() is Component Root ? Delegate.CreateDelegate(GetPropType(), Root, Name, false, false) : null;

		/// <summary>The root form's methods that fit the event.</summary>
		public override void GetValues(TGetStrProc Proc)
		{
			Component Root = Designer?.GetRoot();
			if (Root == null) return;
			var Names = new SortedSet<string>();
			foreach (MethodInfo M in Root.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
				if (!M.IsSpecialName && Bind(M.Name) != null) Names.Add(M.Name);
			foreach (string N in Names) Proc(N);
		}

		public override void SetValue(string Value)
		{
			Delegate D = null;
			if (!string.IsNullOrEmpty(Value) && (D = Bind(Value)) == null) throw new ArgumentException("Invalid property value: " + Value);
			SetObjValue(D);
		}

		/// <summary>Shows the handler in the code: the bound one, else the one the IDE would name
		/// (component name and event name without "On").</summary>
		public override void Edit()
		{
			string Name = GetValue();
			if (Name == "")
			{
				string Event = GetName();
				Name = (GetComponent(0) is Component C ? TComponentHelper.get_Name(C) : "") +
					(Event.StartsWith("On", StringComparison.OrdinalIgnoreCase) ? Event.Substring(2) : Event);
			}
			Designer?.ShowMethod(Name);
		}
	}
}
