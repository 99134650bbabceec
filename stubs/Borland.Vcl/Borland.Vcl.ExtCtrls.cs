// Stand-in for VCL.NET's Borland.Vcl.ExtCtrls unit, written from this project's callers.
namespace Borland.Vcl.ExtCtrls
{
	public static partial class Unit
	{
	}
}
