// Stand-in for VCL.NET's Borland.Vcl.Menus unit, written from this project's callers: a menu item
// holding its texts, its action and sub-items; a pop-up menu holding its items; the translator
// finds items by their class name TMenuItem.
using System.Collections.Generic;
using System.ComponentModel;
using Borland.Vcl.Classes;

namespace Borland.Vcl.Menus
{
	public static partial class Unit
	{
		/// <summary>The caption without its hotkey marks: "&amp;&amp;" stays one "&amp;", a single "&amp;" goes.</summary>
		public static string StripHotkey(string Text)
		{
			System.Text.StringBuilder B = new System.Text.StringBuilder();
			string S = Text ?? "";
			for (int I = 0; I < S.Length; I++)
			{
				if (S[I] == '&' && I + 1 < S.Length) I++;
				else if (S[I] == '&') continue;
				B.Append(S[I]);
			}
			return B.ToString();
		}
	}

	public enum TMenuAutoFlag { maAutomatic, maManual, maParent }

	/// <summary>A pop-up menu: its Items (a menu item holding the entries) and the control it popped up on.</summary>
	public class TPopupMenu : Component
	{
		public TPopupMenu(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
			Items = new TMenuItem(this);
		}

		public string Name { get => TComponentHelper.get_Name(this); set => TComponentHelper.SetName(this, value); }

		public TMenuItem Items { get; }

		public TMenuAutoFlag AutoHotkeys { get; set; }

		public Component PopupComponent { get; set; }

		public TNotifyEvent OnPopup { get; set; }

		/// <summary>The user opens the menu on PopupComponent: OnPopup runs.</summary>
		public void Popup(int X, int Y) => OnPopup?.Invoke(this);
	}

	public class TMenuItem : Component, IComponentParent
	{
		readonly List<TMenuItem> FItems = new List<TMenuItem>();

		public TMenuItem(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
		}

		public string Name { get => TComponentHelper.get_Name(this); set => TComponentHelper.SetName(this, value); }

		public string Caption { get; set; } = "";

		public string Hint { get; set; } = "";

		public bool Enabled { get; set; } = true;

		public bool Visible { get; set; } = true;

		public bool Checked { get; set; }

		public bool Default { get; set; }

		public bool RadioItem { get; set; }

		/// <summary>VCL.NET's Tag: any value (a TObject).</summary>
		public object Tag { get => TComponentHelper.GetTag(this); set => TComponentHelper.SetTag(this, value); }

		/// <summary>The action the item shows: setting it copies the action's caption and states.</summary>
		public TBasicAction Action
		{
			get => FAction;
			set
			{
				FAction = value;
				if (value is ActnList.TCustomAction A) { Caption = A.Caption; Enabled = A.Enabled; Checked = A.Checked; }
			}
		}

		TBasicAction FAction;

		public TNotifyEvent OnClick { get; set; }

		public TMenuItem Parent { get; private set; }

		public int Count => FItems.Count;

		public TMenuItem get_Items(int Index)
		{
			if (Index < 0 || Index >= FItems.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index));
			return FItems[Index];
		}

		public void Add(TMenuItem Item)
		{
			Item.Parent?.FItems.Remove(Item);
			FItems.Add(Item);
			Item.Parent = this;
		}

		/// <summary>Removes item Index (it is not freed).</summary>
		public void Delete(int Index)
		{
			TMenuItem Item = get_Items(Index);
			FItems.RemoveAt(Index);
			Item.Parent = null;
		}

		/// <summary>Read from a view inside a menu (TPopupMenu, TMainMenu) or another item: becomes its last entry.</summary>
		public void SetParentComponent(Component Value)
		{
			if (Value is TPopupMenu M) M.Items.Add(this);
			else if (Value is TMainMenu MM) MM.Items.Add(this);
			else if (Value is TMenuItem I) I.Add(this);
		}

		/// <summary>Leaves its parent item, then is freed.</summary>
		public void Free()
		{
			Parent?.FItems.Remove(this);
			Parent = null;
			Borland.Delphi.System.TObjectHelper.Free(this);
		}

		/// <summary>Runs OnClick, else the action's Execute.</summary>
		public virtual void Click()
		{
			if (!Enabled) return;
			if (OnClick != null) OnClick(this);
			else FAction?.Execute();
		}
	}

	/// <summary>A form's menu bar: its Items hold the top-level entries.</summary>
	public class TMainMenu : Component
	{
		public TMainMenu(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
			Items = new TMenuItem(this);
		}

		public string Name { get => TComponentHelper.get_Name(this); set => TComponentHelper.SetName(this, value); }

		public TMenuItem Items { get; }
	}
}
