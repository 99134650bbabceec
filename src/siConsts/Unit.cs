namespace siConsts
{
	/// <summary>
	/// The siConsts unit: the constants unit that the runtime and editor units use and initialize
	/// first. No caller names a member of it, so it holds only the unit itself.
	/// </summary>
	public class Unit
	{
	}
}
