// Stand-in for the Delphi IDE's design-time unit DesignMenus, written from this project's callers:
// the menu item an editor's PrepareItem gets, and a plain one that a host passes in.
namespace Borland.Vcl.Design.DesignMenus
{
	public static partial class Unit
	{
	}

	/// <summary>An item of the designer's context menu, as PrepareItem sees it.</summary>
	public interface IMenuItem
	{
		string GetCaption();
		void SetCaption(string V);
		bool GetChecked();
		void SetChecked(bool V);
		bool GetEnabled();
		void SetEnabled(bool V);
		bool GetVisible();
		void SetVisible(bool V);
	}

	/// <summary>A context-menu item that only holds its state, for a host to pass to PrepareItem.</summary>
	public class TDesignerMenuItem : IMenuItem
	{
		public string Caption = "";
		public bool Checked;
		public bool Enabled = true;
		public bool Visible = true;

		public TDesignerMenuItem(string ACaption = "")
		{
			Caption = ACaption ?? "";
		}

		public string GetCaption() => Caption;
		public void SetCaption(string V) => Caption = V ?? "";
		public bool GetChecked() => Checked;
		public void SetChecked(bool V) => Checked = V;
		public bool GetEnabled() => Enabled;
		public void SetEnabled(bool V) => Enabled = V;
		public bool GetVisible() => Visible;
		public void SetVisible(bool V) => Visible = V;
	}
}
