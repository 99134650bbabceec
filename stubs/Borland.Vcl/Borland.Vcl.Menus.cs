// Stand-in for VCL.NET's Borland.Vcl.Menus unit, written from this project's callers: a menu item
// holding its texts and sub-items; the translator finds items by their class name TMenuItem.
using System.Collections.Generic;
using System.ComponentModel;
using Borland.Vcl.Classes;

namespace Borland.Vcl.Menus
{
	public static partial class Unit
	{
	}

	/// <summary>A pop-up menu as a value holder.</summary>
	public class TPopupMenu : Component
	{
		public TPopupMenu(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
		}
	}

	public class TMenuItem : Component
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

		public virtual void Click()
		{
			if (Enabled) OnClick?.Invoke(this);
		}
	}
}
