namespace raltaLia
{
	/// <summary>The raltaLia unit's globals: the tables and helpers that the unit's classes and the other units call.</summary>
	public partial class Unit
	{
	}
}
