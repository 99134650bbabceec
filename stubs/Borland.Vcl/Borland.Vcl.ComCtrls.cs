// Stand-in for VCL.NET's Borland.Vcl.ComCtrls unit, written from this project's callers: a tree
// view's nodes (a tree, listed in display order) and a list view's items, each holding its text;
// a page control's tab sheets; tool bars as value holders.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;

namespace Borland.Vcl.ComCtrls
{
	public static partial class Unit
	{
	}

	public class TTreeNode : MarshalByRefObject
	{
		public string Text { get; set; } = "";

		internal TTreeNodes FOwner;
		internal readonly List<TTreeNode> FChildren = new List<TTreeNode>();

		public TTreeNodes Owner => FOwner;

		public TTreeNode Parent { get; internal set; }

		public object Data { get; set; }

		public int ImageIndex { get; set; }

		public int SelectedIndex { get; set; }

		public int StateIndex { get; set; } = -1;

		public bool Expanded { get; set; }

		public int Count => FChildren.Count;

		public bool HasChildren => FChildren.Count > 0;

		/// <summary>The child nodes.</summary>
		public TTreeNode this[int Index]
		{
			get
			{
				if (Index < 0 || Index >= FChildren.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index));
				return FChildren[Index];
			}
		}

		/// <summary>The node after this one in display order (first child, else next sibling up the chain), or nil.</summary>
		public TTreeNode GetNext()
		{
			int I = FOwner.FItems.IndexOf(this);
			return I >= 0 && I + 1 < FOwner.FItems.Count ? FOwner.FItems[I + 1] : null;
		}

		/// <summary>Sorts the children by text (case-insensitive), their children too when ARecurse.</summary>
		public bool AlphaSort(bool ARecurse)
		{
			FChildren.Sort((A, B) => string.Compare(A.Text, B.Text, StringComparison.CurrentCultureIgnoreCase));
			if (ARecurse) foreach (TTreeNode N in FChildren) N.AlphaSort(true);
			FOwner?.Reorder();
			return true;
		}

		public void Expand(bool Recurse)
		{
			Expanded = true;
			if (Recurse) foreach (TTreeNode N in FChildren) N.Expand(true);
		}

		/// <summary>Deletes the node with its children.</summary>
		public void Free() => FOwner?.Remove(this);

		/// <summary>Expands the node's parents so that it shows.</summary>
		public void MakeVisible()
		{
			for (TTreeNode N = Parent; N != null; N = N.Parent) N.Expanded = true;
		}

		public void Delete() => Free();
	}

	/// <summary>A tree's nodes in display order.</summary>
	public class TTreeNodes : MarshalByRefObject
	{
		internal readonly List<TTreeNode> FItems = new List<TTreeNode>();

		public int Count => FItems.Count;

		public TTreeNode this[int Index]
		{
			get
			{
				if (Index < 0 || Index >= FItems.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index));
				return FItems[Index];
			}
		}

		/// <summary>Adds a node with the text after the last node (Sibling is not looked at: the node becomes the last root).</summary>
		public TTreeNode Add(TTreeNode Sibling, string S)
		{
			TTreeNode N = new TTreeNode { Text = S ?? "", FOwner = this };
			FItems.Add(N);
			return N;
		}

		internal TTreeView FView;

		public TTreeNode AddChild(TTreeNode Parent, string S) => AddChildObject(Parent, S, null);

		/// <summary>Adds a node as Parent's last child (a root when Parent is nil), holding Data.</summary>
		public TTreeNode AddChildObject(TTreeNode Parent, string S, object Data)
		{
			TTreeNode N = new TTreeNode { Text = S ?? "", Data = Data, FOwner = this, Parent = Parent };
			if (Parent == null) { FItems.Add(N); return N; }
			TTreeNode Last = Parent;
			while (Last.FChildren.Count > 0) Last = Last.FChildren[Last.FChildren.Count - 1];
			Parent.FChildren.Add(N);
			FItems.Insert(FItems.IndexOf(Last) + 1, N);
			return N;
		}

		/// <summary>Deletes every node; the tree has no selection then.</summary>
		public void Clear()
		{
			FItems.Clear();
			if (FView != null) FView.FSelected = null;
		}

		internal void Remove(TTreeNode Node)
		{
			foreach (TTreeNode C in Node.FChildren.ToArray()) Remove(C);
			Node.Parent?.FChildren.Remove(Node);
			FItems.Remove(Node);
			Node.FOwner = null;
			if (FView != null && FView.FSelected == Node) FView.FSelected = null;
		}

		/// <summary>Puts the nodes back in display order after children were sorted.</summary>
		internal void Reorder()
		{
			List<TTreeNode> Order = new List<TTreeNode>();
			void Walk(TTreeNode N) { Order.Add(N); foreach (TTreeNode C in N.FChildren) Walk(C); }
			foreach (TTreeNode N in FItems) if (N.Parent == null) Walk(N);
			FItems.Clear();
			FItems.AddRange(Order);
		}
	}

	public delegate void TTVChangedEvent(object Sender, TTreeNode Node);

	public delegate void TTVCollapsingEvent(object Sender, TTreeNode Node, ref bool AllowCollapse);

	/// <summary>A tree view's drawing state: bit 1 &lt;&lt; ordinal, in VCL's order.</summary>
	[Flags]
	public enum TCustomDrawState { cdsSelected = 1, cdsGrayed = 2, cdsDisabled = 4, cdsChecked = 8, cdsFocused = 16, cdsDefault = 32, cdsHot = 64, cdsMarked = 128, cdsIndeterminate = 256 }

	public delegate void TTVCustomDrawItemEvent(TCustomTreeView Sender, TTreeNode Node, TCustomDrawState State, ref bool DefaultDraw);

	public delegate void TTVChangingEvent(object Sender, TTreeNode Node, ref bool AllowChange);

	/// <summary>The tree view's ancestor, as the custom-draw events name it.</summary>
	public class TCustomTreeView : TWinControl
	{
		public TCustomTreeView(Component AOwner) : base(AOwner)
		{
		}
	}

	public class TTreeView : TCustomTreeView
	{
		internal TTreeNode FSelected;

		public TTreeView(Component AOwner) : base(AOwner)
		{
			Items.FView = this;
		}

		public TTreeNodes Items { get; } = new TTreeNodes();

		/// <summary>The selected node; selecting another node asks OnChanging, then fires OnChange.</summary>
		public TTreeNode Selected
		{
			get => FSelected;
			set
			{
				if (FSelected == value) return;
				bool AllowChange = true;
				OnChanging?.Invoke(this, value, ref AllowChange);
				if (!AllowChange) return;
				FSelected = value;
				OnChange?.Invoke(this, value);
			}
		}

		public TTVChangingEvent OnChanging { get; set; }

		public TTVCustomDrawItemEvent OnCustomDrawItem { get; set; }

		public Menus.TPopupMenu PopupMenu { get; set; }

		/// <summary>Sorts the root nodes by text, their children too when ARecurse.</summary>
		public bool AlphaSort(bool ARecurse)
		{
			List<TTreeNode> Roots = Items.FItems.FindAll(N => N.Parent == null);
			Roots.Sort((A, B) => string.Compare(A.Text, B.Text, StringComparison.CurrentCultureIgnoreCase));
			if (ARecurse) foreach (TTreeNode N in Roots) N.AlphaSort(true);
			Items.FItems.RemoveAll(N => N.Parent == null);
			Items.FItems.InsertRange(0, Roots);
			Items.Reorder();
			return true;
		}

		public TTVChangedEvent OnChange { get; set; }

		public TTVCollapsingEvent OnCollapsing { get; set; }

		public TNotifyEvent OnDblClick { get; set; }

		/// <summary>The user double-clicks the selected node: OnDblClick runs.</summary>
		public void DblClick() => OnDblClick?.Invoke(this);
	}

	public class TListItem : MarshalByRefObject
	{
		public string Caption { get; set; } = "";

		internal TListItems FOwner;
		bool FSelected;

		/// <summary>The texts of the columns after the first.</summary>
		public TStrings SubItems { get; } = new TStringList();

		/// <summary>Selecting an item fires the list view's OnChange (ctState); without MultiSelect the other items are unselected first.</summary>
		public bool Selected
		{
			get => FSelected;
			set
			{
				if (FSelected == value) return;
				TListView View = FOwner?.FOwner;
				if (value && View != null && !View.MultiSelect)
					for (int I = 0; I < FOwner.Count; I++)
						if (FOwner[I] != this) FOwner[I].Selected = false;
				FSelected = value;
				View?.Change(this, TItemChange.ctState);
			}
		}
	}

	public class TListItems : MarshalByRefObject
	{
		readonly List<TListItem> FItems = new List<TListItem>();

		public int Count => FItems.Count;

		public TListItem this[int Index]
		{
			get
			{
				if (Index < 0 || Index >= FItems.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index));
				return FItems[Index];
			}
		}

		public TListItem Add()
		{
			TListItem I = new TListItem();
			I.FOwner = this;
			FItems.Add(I);
			return I;
		}

		internal TListView FOwner;

		public void Delete(int Index)
		{
			TListItem I = this[Index];
			FItems.RemoveAt(Index);
			I.FOwner = null;
		}

		public void Clear()
		{
			while (FItems.Count > 0) Delete(FItems.Count - 1);
		}

		/// <summary>Nothing is repainted here, so updates need no bracketing.</summary>
		public void BeginUpdate()
		{
		}

		public void EndUpdate()
		{
		}
	}

	public class TListView : TWinControl
	{
		public TListView(Component AOwner) : base(AOwner)
		{
			Items.FOwner = this;
			Columns = new TListColumns();
		}

		public TListItems Items { get; } = new TListItems();

		public TListColumns Columns { get; }

		public TViewStyle ViewStyle { get; set; }

		public bool RowSelect { get; set; }

		public bool MultiSelect { get; set; }

		public bool ReadOnly { get; set; }

		/// <summary>The first selected item, or nil.</summary>
		public TListItem Selected
		{
			get
			{
				for (int I = 0; I < Items.Count; I++)
					if (Items[I].Selected) return Items[I];
				return null;
			}
		}

		public int SelCount
		{
			get
			{
				int N = 0;
				for (int I = 0; I < Items.Count; I++)
					if (Items[I].Selected) N++;
				return N;
			}
		}

		public TLVChangeEvent OnChange { get; set; }

		internal void Change(TListItem Item, TItemChange Change) => OnChange?.Invoke(this, Item, Change);
	}

	public enum TViewStyle { vsIcon, vsSmallIcon, vsList, vsReport }

	public enum TItemChange { ctText, ctImage, ctState }

	public delegate void TLVChangeEvent(object Sender, TListItem Item, TItemChange Change);

	/// <summary>A list view's column: its header text and width.</summary>
	public class TListColumn : TCollectionItem
	{
		public TListColumn(TCollection Collection) : base(Collection)
		{
		}

		public string Caption { get; set; } = "";

		public int Width { get; set; } = 50;

		public class ListColumnClass : CollectionItemClass
		{
			public static readonly ListColumnClass Instance = new ListColumnClass();

			public ListColumnClass()
			{
				FInstanceTypeHandle = typeof(TListColumn).TypeHandle;
			}
		}
	}

	public class TListColumns : TCollection
	{
		public TListColumns() : base(TListColumn.ListColumnClass.Instance)
		{
		}
	}

	/// <summary>A progress bar: its range and position (Position is kept within Min..Max).</summary>
	public class TProgressBar : TWinControl
	{
		int FMin, FMax = 100, FPosition;

		public TProgressBar(Component AOwner) : base(AOwner)
		{
		}

		public int Min { get => FMin; set { FMin = value; Position = FPosition; } }

		public int Max { get => FMax; set { FMax = value; Position = FPosition; } }

		public int Position { get => FPosition; set => FPosition = Math.Max(FMin, Math.Min(FMax, value)); }
	}

	/// <summary>A page of a page control: its parent is the page control.</summary>
	public class TTabSheet : TWinControl
	{
		public TTabSheet(Component AOwner) : base(AOwner)
		{
			ControlStyle |= TControlStyle.csAcceptsControls;
		}

		public new string Caption { get => base.Caption; set => base.Caption = value; }

		public TPageControl PageControl { get => Parent as TPageControl; set => Parent = value; }
	}

	/// <summary>A page control: its pages are the tab sheets it holds; setting ActivePage fires nothing, as in VCL.</summary>
	public class TPageControl : TWinControl
	{
		public TPageControl(Component AOwner) : base(AOwner)
		{
		}

		public int PageCount => FControls.FindAll(C => C is TTabSheet).Count;

		public TTabSheet get_Pages(int Index)
		{
			List<TControl> Pages = FControls.FindAll(C => C is TTabSheet);
			if (Index < 0 || Index >= Pages.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index));
			return (TTabSheet)Pages[Index];
		}

		public TTabSheet ActivePage { get; set; }

		public TNotifyEvent OnChange { get; set; }

		/// <summary>The user clicks the tab of page Index: it becomes ActivePage, then OnChange runs.</summary>
		public void SelectPage(int Index)
		{
			ActivePage = get_Pages(Index);
			OnChange?.Invoke(this);
		}
	}

	/// <summary>A tool bar and its buttons: value holders.</summary>
	public class TToolBar : TWinControl
	{
		public TToolBar(Component AOwner) : base(AOwner)
		{
			ControlStyle |= TControlStyle.csAcceptsControls;
		}
	}

	public class TToolButton : TControl
	{
		public TToolButton(Component AOwner) : base(AOwner)
		{
		}
	}

	/// <summary>A status bar's panel: its text.</summary>
	public class TStatusPanel : TCollectionItem
	{
		public TStatusPanel(TCollection Collection) : base(Collection)
		{
		}

		public string Text { get; set; } = "";

		public int Width { get; set; } = 50;

		public class StatusPanelClass : CollectionItemClass
		{
			public static readonly StatusPanelClass Instance = new StatusPanelClass();

			public StatusPanelClass()
			{
				FInstanceTypeHandle = typeof(TStatusPanel).TypeHandle;
			}
		}
	}

	public class TStatusPanels : TCollection
	{
		public TStatusPanels() : base(TStatusPanel.StatusPanelClass.Instance)
		{
		}

		public TStatusPanel get_Items(int Index) => (TStatusPanel)base[Index];
	}

	/// <summary>A status bar: its panels' texts.</summary>
	public class TStatusBar : TWinControl
	{
		public TStatusBar(Component AOwner) : base(AOwner)
		{
		}

		public TStatusPanels Panels { get; } = new TStatusPanels();
	}

	/// <summary>A row of tabs: TabIndex is the tab shown; the user's click on a tab sets it, then OnChange runs.</summary>
	public class TTabControl : TWinControl
	{
		readonly TStringList FTabs = new TStringList();

		public TTabControl(Component AOwner) : base(AOwner)
		{
		}

		public TStrings Tabs { get => FTabs; set => FTabs.Assign(value); }

		public int TabIndex { get; set; }

		public TNotifyEvent OnChange { get; set; }

		/// <summary>The user clicks tab Index.</summary>
		public void SelectTab(int Index)
		{
			TabIndex = Index;
			OnChange?.Invoke(this);
		}
	}
}
