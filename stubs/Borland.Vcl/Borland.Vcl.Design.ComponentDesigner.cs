// Stand-in for the Delphi IDE's design-time unit ComponentDesigner, written from this project's
// callers: they only run its initialization.
namespace Borland.Vcl.Design.ComponentDesigner
{
	public static partial class Unit
	{
	}
}
