// Stand-in for VCL.NET's Borland.Vcl.Controls unit, written from this project's callers: TControl
// and TWinControl as value holders (bounds, texts, font, parent/child links, ownership through
// TComponentHelper), cursors and modal results.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;
using Borland.Vcl.Types;

namespace Borland.Vcl.Controls
{
	public static partial class Unit
	{
		public const TCursor crDefault = TCursor.crDefault;
		public const TCursor crNone = TCursor.crNone;
		public const TCursor crHourGlass = TCursor.crHourGlass;

		public const int mrNone = 0, mrOk = 1, mrCancel = 2, mrAbort = 3, mrRetry = 4, mrIgnore = 5, mrYes = 6, mrNo = 7,
			mrAll = 8, mrNoToAll = 9, mrYesToAll = 10;
	}

	/// <summary>A cursor number; the named ones are those the callers use.</summary>
	public enum TCursor : short
	{
		crDefault = 0, crNone = -1, crArrow = -2, crHourGlass = -11
	}

	public enum TBiDiMode { bdLeftToRight, bdRightToLeft, bdRightToLeftNoAlign, bdRightToLeftReadingOnly }

	/// <summary>A size limit in pixels; 0 is none.</summary>
	public struct TConstraintSize
	{
		public int Value;

		public static explicit operator TConstraintSize(int X) => new TConstraintSize { Value = X };

		public static implicit operator int(TConstraintSize C) => C.Value;
	}

	public class TSizeConstraints : MarshalByRefObject
	{
		public TConstraintSize MaxWidth { get; set; }
	}

	public class EInvalidOperation : Exception
	{
		public EInvalidOperation(string Msg) : base(Msg)
		{
		}
	}

	/// <summary>
	/// A control: a component with bounds, texts, a font and a parent. Caption, Text, Font,
	/// ParentFont and Color are protected here and made public by the classes that publish them,
	/// so that the property lists the translator reads match VCL's.
	/// </summary>
	public class TControl : Component, IComponentHooks
	{
		string FText = "";
		readonly TFont FFont = new TFont();
		bool FParentFont = true, FFollowingParent, FDestroyed;
		TWinControl FParent;
		TBasicAction FAction;
		TCanvas FCanvas;
		bool FVisible = true;

		public TControl(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
			FFont.OnChange = FontChange;
		}

		public string Name { get => TComponentHelper.get_Name(this); set => SetName(value); }

		public int Left { get; set; }

		public int Top { get; set; }

		public virtual int Width { get; set; }

		public virtual int Height { get; set; }

		public void SetBounds(int ALeft, int ATop, int AWidth, int AHeight)
		{
			Left = ALeft; Top = ATop; Width = AWidth; Height = AHeight;
		}

		public TRect BoundsRect
		{
			get => Types.Unit.Rect(Left, Top, Left + Width, Top + Height);
			set => SetBounds(value.Left, value.Top, value.Right - value.Left, value.Bottom - value.Top);
		}

		/// <summary>No frames are drawn, so the client area is the whole control.</summary>
		public int ClientWidth { get => Width; set => Width = value; }

		public int ClientHeight { get => Height; set => Height = value; }

		public TRect ClientRect => Types.Unit.Rect(0, 0, ClientWidth, ClientHeight);

		public string Hint { get; set; } = "";

		public bool Enabled { get; set; } = true;

		public bool Visible
		{
			get => FVisible;
			set { if (FVisible != value) { FVisible = value; VisibleChanged(); } }
		}

		protected virtual void VisibleChanged()
		{
		}

		public void Show() => Visible = true;

		/// <summary>VCL.NET's Tag: any value (a TObject).</summary>
		public object Tag { get => TComponentHelper.GetTag(this); set => TComponentHelper.SetTag(this, value); }

		public TAlign Align { get; set; }

		public TAnchors Anchors { get; set; } = TAnchors.akLeft | TAnchors.akTop;

		/// <summary>Client and screen coordinates: each control's client area starts at its Left, Top inside its parent's.</summary>
		public Borland.Vcl.Types.TPoint ClientToScreen(Borland.Vcl.Types.TPoint Point)
		{
			for (TControl C = this; C != null; C = C.Parent) { Point.X += C.Left; Point.Y += C.Top; }
			return Point;
		}

		public Borland.Vcl.Types.TPoint ScreenToClient(Borland.Vcl.Types.TPoint Point)
		{
			for (TControl C = this; C != null; C = C.Parent) { Point.X -= C.Left; Point.Y -= C.Top; }
			return Point;
		}

		public void Hide() => Visible = false;

		public THelpContext HelpContext { get; set; }

		/// <summary>What the control does; controls that hold others (panels, group boxes, pages) have csAcceptsControls.</summary>
		public TControlStyle ControlStyle { get; set; }

		public TBiDiMode BiDiMode { get; set; }

		public TSizeConstraints Constraints { get; set; } = new TSizeConstraints();

		public TBasicAction Action
		{
			get => FAction;
			set
			{
				FAction = value;
				if (value != null) TComponentHelper.FreeNotification(value, this);
			}
		}

		public TWinControl Parent
		{
			get => FParent;
			set
			{
				if (FParent == value) return;
				if (value == this) throw new EInvalidOperation("A control cannot have itself as its parent");
				FParent?.FControls.Remove(this);
				FParent = value;
				if (value != null)
				{
					value.FControls.Add(this);
					if (FParentFont) FollowParentFont();
				}
			}
		}

		protected string Caption { get => FText; set => SetText(value); }

		protected string Text { get => FText; set => SetText(value); }

		protected virtual void SetText(string Value)
		{
			FText = Value ?? "";
			TextChanged();
		}

		protected virtual void TextChanged()
		{
		}

		protected TFont Font { get => FFont; set => FFont.Assign(value); }

		/// <summary>While set, the font follows the parent's; changing the font clears it.</summary>
		protected bool ParentFont
		{
			get => FParentFont;
			set { FParentFont = value; if (value) FollowParentFont(); }
		}

		protected TColor Color { get; set; } = Graphics.Unit.clBtnFace;

		void FollowParentFont()
		{
			if (FParent == null) return;
			FFollowingParent = true;
			try { FFont.Assign(FParent.FFont); } finally { FFollowingParent = false; }
		}

		void FontChange(object Sender)
		{
			if (!FFollowingParent) FParentFont = false;
			FontChanged();
			if (this is TWinControl W)
				foreach (TControl C in W.FControls.ToArray())
					if (C.FParentFont) C.FollowParentFont();
		}

		protected virtual void FontChanged()
		{
		}

		/// <summary>A canvas that draws nothing, with the control's font.</summary>
		public TCanvas Canvas
		{
			get
			{
				if (FCanvas == null) { FCanvas = new TControlCanvas(); FCanvas.Font = FFont; }
				return FCanvas;
			}
		}

		public bool UseRightToLeftAlignment() => BiDiMode == TBiDiMode.bdRightToLeft;

		/// <summary>DT_RTLREADING when the text reads right to left.</summary>
		public int DrawTextBiDiModeFlagsReadingOnly() => BiDiMode != TBiDiMode.bdLeftToRight ? 0x20000 : 0;

		/// <summary>There is no message queue: nothing waits to be painted.</summary>
		public void Invalidate()
		{
		}

		public void Repaint() => Paint();

		/// <summary>Paints what waits to be painted: nothing waits here.</summary>
		public void Update()
		{
		}

		/// <summary>Sends a message to the control; no window handles it, so the result is 0.</summary>
		public int Perform(uint Msg, int WParam, int LParam) => 0;

		public int Perform(uint Msg, int WParam, string LParam) => 0;

		protected internal virtual void Paint()
		{
		}

		public void Free() => TObjectHelper.Free(this);

		/// <summary>The destructor: leaves the parent. Free and Dispose run it once, then the component's end.</summary>
		public virtual void Destroy()
		{
			TComponentHelper.Destroying(this);
			Parent = null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && !FDestroyed)
			{
				FDestroyed = true;
				Destroy();
			}
			base.Dispose(disposing);
		}

		protected internal virtual void Loaded() => TComponentHelper.Loaded(this);

		protected internal virtual void Notification(Component AComponent, TOperation Operation)
		{
			TComponentHelper.Notification(this, AComponent, Operation);
			if (Operation == TOperation.opRemove && AComponent == FAction) FAction = null;
		}

		protected internal virtual void SetName(string NewName) => TComponentHelper.SetName(this, NewName);

		void IComponentHooks.Loaded() => Loaded();
		void IComponentHooks.Notification(Component AComponent, TOperation Operation) => Notification(AComponent, Operation);
		void IComponentHooks.SetName(string NewName) => SetName(NewName);
		Component IComponentHooks.GetChildOwner() => TComponentHelper.GetChildOwner(this);
		Component IComponentHooks.GetChildParent() => TComponentHelper.GetChildParent(this);
		void IComponentHooks.GetChildren(TGetChildProc Proc, Component Root) => TComponentHelper.GetChildren(this, Proc, Root);
		void IComponentHooks.PaletteCreated() => TComponentHelper.PaletteCreated(this);
		void IComponentHooks.ReadState(TReader Reader) => TComponentHelper.ReadState(this, Reader);
		void IComponentHooks.SetChildOrder(Component Child, int Order) => TComponentHelper.SetChildOrder(this, Child, Order);
		void IComponentHooks.Updated() => TComponentHelper.Updated(this);
		void IComponentHooks.Updating() => TComponentHelper.Updating(this);
		void IComponentHooks.ValidateContainer(Component AComponent) => TComponentHelper.ValidateContainer(this, AComponent);
		void IComponentHooks.ValidateInsert(Component AComponent) => TComponentHelper.ValidateInsert(this, AComponent);
		void IComponentHooks.ValidateRename(Component AComponent, string CurName, string NewName) => TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
		void IComponentHooks.WriteState(TWriter Writer) => TComponentHelper.WriteState(this, Writer);
	}

	/// <summary>A control that holds child controls; freeing it frees them.</summary>
	public class TWinControl : TControl
	{
		internal readonly List<TControl> FControls = new List<TControl>();

		public TWinControl(Component AOwner) : base(AOwner)
		{
		}

		public int ControlCount => FControls.Count;

		/// <summary>A visible, enabled control on visible, enabled parents can take the focus.</summary>
		public bool CanFocus()
		{
			for (TControl C = this; C != null; C = C.Parent)
				if (!C.Visible && !(C is Forms.TCustomForm) || !C.Enabled) return false;
			return true;
		}

		public TTabOrder TabOrder { get; set; } = -1;

		public bool TabStop { get; set; }

		/// <summary>The window handle: a plain value, one per control.</summary>
		public IntPtr Handle => new IntPtr(0x5000 + (System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this) & 0xFFF) * 4);

		/// <summary>Gives the control the input focus: it becomes its form's ActiveControl.</summary>
		public void SetFocus()
		{
			Forms.TCustomForm Form = Forms.Unit.GetParentForm(this);
			if (Form != null && Form != this) Form.ActiveControl = this;
		}

		public TControl get_Controls(int Index)
		{
			if (Index < 0 || Index >= FControls.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index));
			return FControls[Index];
		}

		public override void Destroy()
		{
			base.Destroy();
			while (FControls.Count > 0)
			{
				TControl C = FControls[FControls.Count - 1];
				C.Parent = null;
				C.Free();
			}
		}
	}

	/// <summary>A control's canvas.</summary>
	public class TControlCanvas : TCanvas
	{
		/// <summary>Text is drawn left to right here: no flag to update.</summary>
		public void UpdateTextFlags()
		{
		}
	}

	[Flags]
	public enum TAnchors { akLeft = 1, akTop = 2, akRight = 4, akBottom = 8 }

	[Flags]
	public enum TBevelEdges { beLeft = 1, beTop = 2, beRight = 4, beBottom = 8 }

	public enum TBevelCut { bvNone, bvLowered, bvRaised, bvSpace }

	public enum TBevelKind { bkNone, bkTile, bkSoft, bkFlat }

	public enum TDragKind { dkDrag, dkDock }

	public enum TDragMode { dmManual, dmAutomatic }

	public enum TImeMode { imDisable, imClose, imOpen, imDontCare, imSAlpha, imAlpha, imHira, imSKata, imKata, imChinese, imSHanguel, imHanguel }

	/// <summary>Marks a string that names an input method editor.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public class TImeNameAttribute : Attribute
	{
	}

	/// <summary>A tab order, -1..32767.</summary>
	public struct TTabOrder
	{
		public short Value;

		public static implicit operator TTabOrder(int X) => new TTabOrder { Value = (short)X };

		public static implicit operator int(TTabOrder T) => T.Value;
	}

	public delegate void TContextPopupEvent(object Sender, Borland.Vcl.Types.TPoint MousePos, ref bool Handled);

	public delegate void TDragDropEvent(object Sender, object Source, int X, int Y);

	public delegate void TDragOverEvent(object Sender, object Source, int X, int Y, TDragState State, ref bool Accept);

	public enum TDragState { dsDragEnter, dsDragLeave, dsDragMove }

	public delegate void TEndDragEvent(object Sender, object Target, int X, int Y);

	public delegate void TStartDragEvent(object Sender, ref object DragObject);

	public delegate void TStartDockEvent(object Sender, ref object DragObject);

	public delegate void TKeyEvent(object Sender, ref ushort Key, TShiftState Shift);

	public delegate void TKeyPressEvent(object Sender, ref char Key);

	/// <summary>A list control; the selected item's index is a plain value.</summary>
	public class TCustomListControl : TWinControl
	{
		public TCustomListControl(Component AOwner) : base(AOwner)
		{
		}

		public virtual int ItemIndex { get; set; } = -1;
	}

	/// <summary>A control's style: a set of TControlStyle members, bit 1 &lt;&lt; ordinal; the named ones are those the callers use.</summary>
	[Flags]
	public enum TControlStyle { csAcceptsControls = 1 }

	/// <summary>
	/// An image list: images of Width x Height, counted but not drawn. AddMasked cuts a bitmap
	/// into as many images as it holds side by side; GetBitmap gives an image's size to a bitmap.
	/// </summary>
	public class TImageList : Component
	{
		public TImageList(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
		}

		public string Name { get => TComponentHelper.get_Name(this); set => TComponentHelper.SetName(this, value); }

		public int Width { get; set; } = 16;

		public int Height { get; set; } = 16;

		public int Count { get; private set; }

		public ImgList.TDrawingStyle DrawingStyle { get; set; } = ImgList.TDrawingStyle.dsNormal;

		public void Clear() => Count = 0;

		/// <summary>Adds the bitmap's images (MaskColor is transparent); returns the first one's index, -1 when none.</summary>
		public int AddMasked(TBitmap Image, TColor MaskColor)
		{
			int N = Width > 0 ? Image.Width / Width : 0;
			if (N == 0) return -1;
			Count += N;
			return Count - N;
		}

		public void GetBitmap(int Index, TBitmap Image)
		{
			if (Index < 0 || Index >= Count || Image == null) return;
			Image.Width = Width;
			Image.Height = Height;
		}

		public void Draw(TCanvas Canvas, int X, int Y, int Index, bool Enabled)
		{
		}

		public void Free() => TObjectHelper.Free(this);
	}

	/// <summary>A modal result, as the callers name its values.</summary>
	public enum TModalResult { mrNone, mrOk, mrCancel, mrAbort, mrRetry, mrIgnore, mrYes, mrNo, mrAll, mrNoToAll, mrYesToAll }

	public enum TMouseButton { mbLeft, mbRight, mbMiddle }

	public delegate void TMouseEvent(object Sender, TMouseButton Button, TShiftState Shift, int X, int Y);

	public enum TAlign { alNone, alTop, alBottom, alLeft, alRight, alClient, alCustom }
}
