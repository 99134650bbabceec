// Stand-in for VCL.NET's Borland.Vcl.Windows unit, written from this project's callers.
namespace Borland.Vcl.Windows
{
	public static partial class Unit
	{
	}
}
