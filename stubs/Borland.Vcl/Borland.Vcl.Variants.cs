// Stand-in for VCL.NET's Borland.Vcl.Variants unit, written from this project's callers: the
// marker of members typed Variant (System.Object here).
using System;

namespace Borland.Vcl.Variants
{
	public static partial class Unit
	{
	}

	/// <summary>Marks a member, parameter or result typed Variant.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public class VariantAttribute : Attribute
	{
	}
}
