namespace LanveVel.Tests
{
	/// <summary>The design-time package as the IDE loads and unloads it around a design-state test.</summary>
	static class DesignPackage
	{
		static bool Registered;

		/// <summary>Loads the package: its registration the first time, its marker atom each time.</summary>
		public static void Load()
		{
			if (Registered)
				_empty.Unit._empty();
			else
			{
				sireg.Unit.Register();
				siDialog_reg.Unit.Register();
				Registered = true;
			}
		}

		/// <summary>Unloads it: its marker atom goes, so the run-time tests run behind the shareware notice.</summary>
		public static void Unload()
		{
			while (Borland.Vcl.Windows.Unit.GlobalFindAtom("@SICHECK") != 0) _empty.Unit.Finalization();
		}
	}
}
