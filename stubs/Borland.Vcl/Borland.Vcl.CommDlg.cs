// Stand-in for VCL.NET's Borland.Vcl.CommDlg unit, written from this project's callers (no member is called yet).
namespace Borland.Vcl.CommDlg
{
	public static partial class Unit
	{
	}
}
