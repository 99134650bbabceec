// Stand-in for VCL.NET's Borland.Vcl.Messages unit, written from this project's callers.
namespace Borland.Vcl.Messages
{
	public static partial class Unit
	{
	}
}
