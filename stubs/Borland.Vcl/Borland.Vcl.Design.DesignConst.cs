// Stand-in for the Delphi IDE's design-time unit DesignConst, written from this project's callers:
// they only name it in a using directive.
namespace Borland.Vcl.Design.DesignConst
{
	public static partial class Unit
	{
	}
}
