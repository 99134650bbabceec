// Stand-in for the Delphi IDE's design-time unit DesignIntf, written from this project's callers:
// the designer interfaces, the editor base classes and the registration tables that a package's
// Register fills and the IDE reads back (here a host program and the tests). TDesigner is a plain
// designer for such a host: it holds the root form and the selection and counts Modified() calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.Design.DesignMenus;

namespace Borland.Vcl.Design.DesignIntf
{
	/// <summary>How the Object Inspector shows a property: bit 1 &lt;&lt; ordinal, in VCL's order.</summary>
	[Flags]
	public enum TPropertyAttributes
	{
		paValueList = 1 << 0, paSubProperties = 1 << 1, paDialog = 1 << 2, paMultiSelect = 1 << 3, paAutoUpdate = 1 << 4,
		paSortList = 1 << 5, paReadOnly = 1 << 6, paRevertable = 1 << 7, paFullWidthName = 1 << 8,
		paVolatileSubProperties = 1 << 9, paVCL = 1 << 10, paNotNestable = 1 << 11
	}

	/// <summary>A list of selected objects (TPersistent: components, collection items …).</summary>
	public interface IDesignerSelections
	{
		int Add(MarshalByRefObject Item);
		MarshalByRefObject Get(int Index);
		int GetCount();
	}

	public interface IDesigner60
	{
		/// <summary>Marks the form being designed as changed.</summary>
		void Modified();
		/// <summary>The form (or module) being designed.</summary>
		Component GetRoot();
		/// <summary>The component of the root with that name (the root itself by its own name), or null.</summary>
		Component GetComponent(string Name);
		/// <summary>Calls Proc with the name of each named component of the root of class AClass.</summary>
		void GetComponentNames(Type AClass, TGetStrProc Proc);
		/// <summary>Shows the event handler of that name in the code editor.</summary>
		void ShowMethod(string Name);
	}

	public interface IDesigner : IDesigner60
	{
		/// <summary>Adds the current selection to List.</summary>
		void GetSelections(IDesignerSelections List);
		void SetSelections(IDesignerSelections List);
	}

	/// <summary>One property of the selection, as a property editor shows it.</summary>
	public interface IProperty
	{
		void Edit();
		TPropertyAttributes GetAttributes();
		string GetName();
		string GetValue();
		void GetValues(TGetStrProc Proc);
		void SetValue(string Value);
	}

	public delegate void TGetPropProc(IProperty Prop);

	/// <summary>What the designer calls on a component editor: double-click (Edit) and the context menu verbs.</summary>
	public interface IComponentEditor
	{
		void Edit();
		void ExecuteVerb(int Index);
		string GetVerb(int Index);
		int GetVerbCount();
		void PrepareItem(int Index, IMenuItem AItem);
		Component GetComponent();
		IDesigner GetDesigner();
	}

	/// <summary>Context-menu verbs shown for a selection of components.</summary>
	public interface ISelectionEditor
	{
		void ExecuteVerb(int Index, IDesignerSelections List);
		string GetVerb(int Index);
		int GetVerbCount();
		void PrepareItem(int Index, IMenuItem AItem);
		void RequiresUnits(TGetStrProc Proc);
	}

	public class TBaseComponentEditor
	{
		public TBaseComponentEditor(Component AComponent, IDesigner ADesigner)
		{
		}

		/// <summary>Metaclass of the component editors (class of TBaseComponentEditor).</summary>
		public class BaseComponentEditorRef : ClassReference
		{
		}
	}

	public class TBasePropertyEditor
	{
		public TBasePropertyEditor(IDesigner ADesigner, int APropCount)
		{
		}
	}

	public class TBaseSelectionEditor
	{
		public TBaseSelectionEditor(IDesigner ADesigner)
		{
		}
	}

	/// <summary>A RegisterComponentEditor entry.</summary>
	public sealed class TComponentEditorEntry
	{
		public readonly Type ComponentClass, EditorClass;

		public TComponentEditorEntry(Type ComponentClass, Type EditorClass)
		{
			this.ComponentClass = ComponentClass;
			this.EditorClass = EditorClass;
		}
	}

	/// <summary>A RegisterPropertyEditor entry: a null ComponentClass stands for every class, an empty
	/// PropertyName for every property of that type.</summary>
	public sealed class TPropertyEditorEntry
	{
		public readonly Type PropertyType, ComponentClass, EditorClass;
		public readonly string PropertyName;

		public TPropertyEditorEntry(Type PropertyType, Type ComponentClass, string PropertyName, Type EditorClass)
		{
			this.PropertyType = PropertyType;
			this.ComponentClass = ComponentClass;
			this.PropertyName = PropertyName;
			this.EditorClass = EditorClass;
		}
	}

	public static partial class Unit
	{
		static readonly List<TComponentEditorEntry> ComponentEditorList = new List<TComponentEditorEntry>();
		static readonly List<TPropertyEditorEntry> PropertyEditorList = new List<TPropertyEditorEntry>();

		/// <summary>The component editors registered so far, in registration order.</summary>
		public static IReadOnlyList<TComponentEditorEntry> ComponentEditors => ComponentEditorList.AsReadOnly();

		/// <summary>The property editors registered so far, in registration order.</summary>
		public static IReadOnlyList<TPropertyEditorEntry> PropertyEditors => PropertyEditorList.AsReadOnly();

		static Type Check(Type Class, Type Base, string What)
		{
			if (Class == null || !Base.IsAssignableFrom(Class))
				throw new ArgumentException(What + " must be a class of " + Base.Name + ": " + (Class?.FullName ?? "nil"));
			return Class;
		}

		public static void RegisterComponentEditor(ClassReference ComponentClass, TBaseComponentEditor.BaseComponentEditorRef EditorClass) =>
			RegisterComponentEditor(ComponentClass?.InstanceType, EditorClass?.InstanceType);

		public static void RegisterComponentEditor(ClassReference ComponentClass, Type EditorClass) =>
			RegisterComponentEditor(ComponentClass?.InstanceType, EditorClass);

		public static void RegisterComponentEditor(Type ComponentClass, Type EditorClass)
		{
			Check(ComponentClass, typeof(Component), "ComponentClass");
			Check(EditorClass, typeof(TBaseComponentEditor), "EditorClass");
			lock (ComponentEditorList) ComponentEditorList.Add(new TComponentEditorEntry(ComponentClass, EditorClass));
		}

		static readonly List<TComponentEditorEntry> SelectionEditorList = new List<TComponentEditorEntry>();

		/// <summary>The selection editors, by the component class they serve.</summary>
		public static IReadOnlyList<TComponentEditorEntry> SelectionEditors => SelectionEditorList.AsReadOnly();

		public static void RegisterSelectionEditor(Type ComponentClass, Type EditorClass)
		{
			Check(ComponentClass, typeof(Component), "ComponentClass");
			Check(EditorClass, typeof(TBaseSelectionEditor), "EditorClass");
			lock (SelectionEditorList) SelectionEditorList.Add(new TComponentEditorEntry(ComponentClass, EditorClass));
		}

		public static void RegisterPropertyEditor(Type PropertyType, ClassReference ComponentClass, string PropertyName, ClassReference EditorClass) =>
			RegisterPropertyEditor(PropertyType, ComponentClass?.InstanceType, PropertyName, EditorClass?.InstanceType);

		public static void RegisterPropertyEditor(Type PropertyType, ClassReference ComponentClass, string PropertyName, Type EditorClass) =>
			RegisterPropertyEditor(PropertyType, ComponentClass?.InstanceType, PropertyName, EditorClass);

		/// <summary>Registers EditorClass for the properties of type PropertyType (and its descendants)
		/// named PropertyName ("" for any) of ComponentClass and its descendants (null for any class).</summary>
		public static void RegisterPropertyEditor(Type PropertyType, Type ComponentClass, string PropertyName, Type EditorClass)
		{
			if (PropertyType == null) throw new ArgumentNullException(nameof(PropertyType));
			Check(EditorClass, typeof(TBasePropertyEditor), "EditorClass");
			lock (PropertyEditorList) PropertyEditorList.Add(new TPropertyEditorEntry(PropertyType, ComponentClass, PropertyName ?? "", EditorClass));
		}

		static int Depth(Type T)
		{
			int N = 0;
			for (; T != null; T = T.BaseType) N++;
			return N;
		}

		/// <summary>The editor registered for the closest ancestor class (or the class itself) of
		/// ComponentClass, a later registration winning for the same class; null if none.</summary>
		public static Type GetComponentEditorClass(Type ComponentClass)
		{
			TComponentEditorEntry Best = null;
			lock (ComponentEditorList)
				foreach (TComponentEditorEntry E in ComponentEditorList)
					if (E.ComponentClass.IsAssignableFrom(ComponentClass) && (Best == null || Depth(E.ComponentClass) >= Depth(Best.ComponentClass)))
						Best = E;
			return Best?.EditorClass;
		}

		/// <summary>
		/// The editor registered for a property of type PropertyType named PropertyName of a component
		/// of class ComponentClass, or null. An entry fits when its property type is the type or an
		/// ancestor of it, its component class (if any) is an ancestor of ComponentClass and its name
		/// (if any) is the property's, in any case. The closest property type wins, then an entry with
		/// a name, then the closest component class, then the later registration.
		/// </summary>
		public static Type GetPropertyEditorClass(Type PropertyType, Type ComponentClass, string PropertyName)
		{
			TPropertyEditorEntry Best = null;
			Tuple<int, int, int> BestRank = null;
			lock (PropertyEditorList)
				foreach (TPropertyEditorEntry E in PropertyEditorList)
				{
					if (!E.PropertyType.IsAssignableFrom(PropertyType)) continue;
					if (E.ComponentClass != null && (ComponentClass == null || !E.ComponentClass.IsAssignableFrom(ComponentClass))) continue;
					if (E.PropertyName != "" && !string.Equals(E.PropertyName, PropertyName, StringComparison.OrdinalIgnoreCase)) continue;
					var Rank = Tuple.Create(Depth(E.PropertyType), E.PropertyName != "" ? 1 : 0, E.ComponentClass == null ? 0 : Depth(E.ComponentClass));
					if (Best == null || Comparer<Tuple<int, int, int>>.Default.Compare(Rank, BestRank) >= 0)
					{
						Best = E;
						BestRank = Rank;
					}
				}
			return Best?.EditorClass;
		}
	}

	/// <summary>
	/// A plain designer for a host program: the root form being designed, the current selection,
	/// the count of Modified() calls and the handlers asked for with ShowMethod.
	/// </summary>
	public class TDesigner : IDesigner
	{
		readonly List<MarshalByRefObject> FSelection = new List<MarshalByRefObject>();

		public TDesigner(Component ARoot)
		{
			Root = ARoot;
		}

		public Component Root { get; set; }

		public int ModifiedCount { get; private set; }

		public List<string> ShownMethods { get; } = new List<string>();

		public IReadOnlyList<MarshalByRefObject> Selection => FSelection.AsReadOnly();

		public void Modified() => ModifiedCount++;

		public Component GetRoot() => Root;

		/// <summary>The project's other open forms, whose components a reference may name as "Form.Component".</summary>
		public List<Component> OtherRoots { get; } = new List<Component>();

		public Component GetComponent(string Name)
		{
			if (Root == null || string.IsNullOrEmpty(Name)) return null;
			int Dot = Name.IndexOf('.');
			if (Dot > 0)
			{
				Component Other = OtherRoots.Find(R => string.Equals(TComponentHelper.get_Name(R), Name.Substring(0, Dot), StringComparison.OrdinalIgnoreCase));
				return Other == null ? null : TComponentHelper.FindComponent(Other, Name.Substring(Dot + 1));
			}
			if (string.Equals(TComponentHelper.get_Name(Root), Name, StringComparison.OrdinalIgnoreCase)) return Root;
			return TComponentHelper.FindComponent(Root, Name);
		}

		public void GetComponentNames(Type AClass, TGetStrProc Proc)
		{
			if (Root == null) return;
			var All = new List<Component> { Root };
			for (int I = 0; I < TComponentHelper.get_ComponentCount(Root); I++) All.Add(TComponentHelper.get_Components(Root, I));
			foreach (Component C in All)
				if ((AClass == null || AClass.IsInstanceOfType(C)) && TComponentHelper.get_Name(C) != "") Proc(TComponentHelper.get_Name(C));
			foreach (Component Other in OtherRoots)
				for (int I = 0; I < TComponentHelper.get_ComponentCount(Other); I++)
				{
					Component C = TComponentHelper.get_Components(Other, I);
					if ((AClass == null || AClass.IsInstanceOfType(C)) && TComponentHelper.get_Name(C) != "")
						Proc(TComponentHelper.get_Name(Other) + "." + TComponentHelper.get_Name(C));
				}
		}

		public void ShowMethod(string Name) => ShownMethods.Add(Name);

		public void GetSelections(IDesignerSelections List)
		{
			foreach (MarshalByRefObject Item in FSelection) List.Add(Item);
		}

		public void SetSelections(IDesignerSelections List)
		{
			FSelection.Clear();
			for (int I = 0; List != null && I < List.GetCount(); I++) FSelection.Add(List.Get(I));
		}

		/// <summary>Selects the given objects in place of the current selection.</summary>
		public void Select(params MarshalByRefObject[] Items)
		{
			FSelection.Clear();
			FSelection.AddRange(Items);
		}
	}
}
