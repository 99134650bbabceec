// Stand-in for VCL.NET's Borland.Vcl.FileCtrl unit, written from this project's callers.
namespace Borland.Vcl.FileCtrl
{
	public static partial class Unit
	{
	}
}
