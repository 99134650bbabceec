// Stand-in for VCL.NET's Borland.Vcl.Buttons unit, written from this project's callers: a speed
// button as a value holder.
using System.ComponentModel;
using Borland.Vcl.Controls;

namespace Borland.Vcl.Buttons
{
	public static partial class Unit
	{
	}

	public class TSpeedButton : TControl
	{
		public TSpeedButton(Component AOwner) : base(AOwner)
		{
		}

		public new string Caption { get => base.Caption; set => base.Caption = value; }
	}
}
