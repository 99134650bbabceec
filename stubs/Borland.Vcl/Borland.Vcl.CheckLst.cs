// Stand-in for VCL.NET's Borland.Vcl.CheckLst unit, written from this project's callers: a list
// box whose items each have a check mark.
using System.Collections.Generic;
using System.ComponentModel;
using Borland.Vcl.StdCtrls;

namespace Borland.Vcl.CheckLst
{
	public static partial class Unit
	{
	}

	public class TCheckListBox : TListBox
	{
		readonly Dictionary<int, bool> FChecked = new Dictionary<int, bool>();

		public TCheckListBox(Component AOwner) : base(AOwner)
		{
		}

		public bool get_Checked(int Index) => FChecked.TryGetValue(Index, out bool C) && C;

		public void set_Checked(int Index, bool Value) => FChecked[Index] = Value;
	}
}
