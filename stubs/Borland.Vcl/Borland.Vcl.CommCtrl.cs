// Stand-in for VCL.NET's Borland.Vcl.CommCtrl unit, written from this project's callers (only its
// unit initialization is named).
namespace Borland.Vcl.CommCtrl
{
	public static partial class Unit
	{
	}
}
