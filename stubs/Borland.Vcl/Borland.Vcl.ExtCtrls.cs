// Stand-in for VCL.NET's Borland.Vcl.ExtCtrls unit, written from this project's callers: an image
// control holding a picture.
using System.ComponentModel;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;

namespace Borland.Vcl.ExtCtrls
{
	public static partial class Unit
	{
	}

	public class TImage : TControl
	{
		public TImage(Component AOwner) : base(AOwner)
		{
		}

		public TPicture Picture { get; } = new TPicture();
	}
}
