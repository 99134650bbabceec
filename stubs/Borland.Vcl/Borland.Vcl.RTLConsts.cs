// Stand-in for VCL.NET's Borland.Vcl.RTLConsts unit, written from this project's callers.
namespace Borland.Vcl.RTLConsts
{
	public static partial class Unit
	{
	}
}
