/*
 * Supplies several VCL support types. A collection item owns a string list and an ID. A list holds
 * a class's property infos and can be searched by name, shortened, and intersected with another
 * list. An exception type forwards its class helpers, and a label paints its caption with raised,
 * recessed or shadowed 3D effects. The label's setters invalidate only on a real change, and Paint
 * passes all text drawing to Draw3DText.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.SysUtils;
using Borland.Vcl.TypInfo;
using Borland.Vcl.Types;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.Graphics;
namespace raltaLia
{
	public partial class TsiStringsCollectionItem: TCollectionItem
	{
		internal TStrings FValues;
		internal string FID;
		/// <summary>
		/// Copies the contents of Value into the list this item owns instead of replacing the
		/// reference, so FValues stays the one object freed in Destroy.
		/// </summary>
		internal void SetValues([In] TStrings Value)
		{
			FValues.Assign(Value);
		}
		
		public TsiStringsCollectionItem(TCollection Collection) : base(Collection)
		{
			FID = "";
			// Each item creates its own list here and releases it in Destroy.
			FValues = new TStringList();
		}
		
		public override void  Destroy()
		{
			// Disposed_ keeps a repeated Destroy call from freeing FValues a second time.
			if (!Disposed_)
			{
				FValues.Free();
				base.Destroy();
				Disposed_ = true;
			}
		}
		
		[Browsable(false)]
		public TStrings Values
		{
			get
			{
				return FValues;
			}
			
			[param:In]
			set
			{
				SetValues(value);
			}
			
		}
		
		[Browsable(false)]
		public string ID
		{
			get
			{
				return FID;
			}
			
			set
			{
				FID = value;
			}
			
		}
		/// <summary>
		/// Runs the class constructor of Unit before this type is first used; the other types below
		/// do the same.
		/// </summary>
		static TsiStringsCollectionItem()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
	public class TsiStringsCollectionClass : TAliasTypeBase
	{
		public TsiStringsCollectionClass()
		{
		}
		public Type GetOriginalType()
		{
			return typeof(TsiStringsCollectionItem.StringsCollectionItemFactory);
		}
	}
	public partial class TsiPropInfoList : object, IDisposable
	{
		internal System.Reflection.MemberInfo[] FList;
		internal int FCount;
		protected internal bool Disposed_;
		internal System.Reflection.MemberInfo Get(int Index)
		{
			return FList[Index];
		}
		
		/// <summary>
		/// Builds the list from the property infos of AObject's runtime class, limited to the kinds
		/// in Filter; a null result leaves FCount at 0.
		/// </summary>
		public TsiPropInfoList(object AObject, TTypeKinds Filter)
		{
			FList = Borland.Vcl.TypInfo.Unit.GetPropList(TObjectHelper.ClassInfo(TObjectHelper.ClassType(AObject)), Filter, true);
			FCount = ((FList == null) ? (0) : (FList.Length));
		}
		
		public virtual void  Dispose()
		{
			if (!Disposed_) Disposed_ = true;
		}
		
		/// <summary>
		/// A match needs the same property type and a name equal under CompareText, which ignores
		/// case.
		/// </summary>
		public bool Contains(System.Reflection.MemberInfo P)
		{
			int _temp_contains_1 = 0;
			for (int I = _temp_contains_1; I <= FCount - 1; I ++)
			{
				System.Reflection.MemberInfo PTemp = FList[I];
				if (object.Equals(TPropInfoHelper.PropType(PTemp), TPropInfoHelper.PropType(P)) && Borland.Vcl.SysUtils.Unit.CompareText(PTemp.Name, P.Name) == 0) return true;
			}
			return false;
		}
		
		/// <summary>
		/// Unlike Contains, this matches on name alone, ignoring case, and returns the first hit or
		/// null.
		/// </summary>
		public System.Reflection.MemberInfo Find([In] string AName)
		{
			int _temp_find_2 = 0;
			for (int I = _temp_find_2; I <= FCount - 1; I ++)
			{
				System.Reflection.MemberInfo P = FList[I];
				if (Borland.Vcl.SysUtils.Unit.CompareText(P.Name, AName) == 0) return FList[I];
			}
			return null;
		}
		
		/// <summary>
		/// Shifts later entries down one slot, then copies the first FCount into a new, shorter
		/// array. For example, with four entries, Delete(1) sets FCount to 3, moves entries 2 and 3
		/// into slots 1 and 2, and keeps three entries.
		/// </summary>
		public void  Delete(int Index)
		{
			-- FCount;
			for (int I = Index; I <= FCount - 1; I ++) FList[I] = FList[I + 1];
			System.Reflection.MemberInfo[] NewList = new System.Reflection.MemberInfo[(FCount < 0) ? (0) : (FCount)];
			if (FCount > 0 && FList != null) System.Array.Copy(FList, NewList, System.Math.Min(FList.Length, FCount));
			FList = NewList;
		}
		
		public void  Intersect(TsiPropInfoList List)
		{
			for (int I = FCount - 1; I >= 0; -- I) if (!List.Contains(FList[I])) Delete(I);
		}
		
		[Browsable(false)]
		public int Count
		{
			get
			{
				return FCount;
			}
			
		}
		
		[IndexerName("Items")]
		[Browsable(false)]
		public System.Reflection.MemberInfo this[int Index]
		{
			get
			{
				return Get(Index);
			}
			
		}
		
		public void  Free()
		{
			TObjectHelper.Free(this);
		}
		
		[return:TAliasType(typeof(TClass))]
		public ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		
		/// <summary>
		/// These statics cast the factory passed as Self to ClassReference and forward to
		/// TObjectHelper.
		/// </summary>
		public static string ClassName(PropInfoListFactory Self)
		{
			return TObjectHelper.ClassName((ClassReference)Self);
		}
		
		public static bool ClassNameIs(PropInfoListFactory Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs((ClassReference)Self, Name);
		}
		
		[return:TAliasType(typeof(TClass))]
		public static ClassReference ClassParent(PropInfoListFactory Self)
		{
			return TObjectHelper.ClassParent((ClassReference)Self);
		}
		
		public static Type ClassInfo(PropInfoListFactory Self)
		{
			return TObjectHelper.ClassInfo((ClassReference)Self);
		}
		
		public static bool InheritsFrom(PropInfoListFactory Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom((ClassReference)Self, AClass);
		}
		
		public static System.Reflection.MemberInfo MethodAddress(PropInfoListFactory Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress((ClassReference)Self, AName);
		}
		
		public static string MethodName(PropInfoListFactory Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName((ClassReference)Self, ACode);
		}
		
		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}
		
		public void  Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
		static TsiPropInfoList()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
	public partial class ELanguageError : Exception
	{
		/// <summary>
		/// Each factory method casts Self to ClassReference and forwards to the matching
		/// ExceptionHelper call.
		/// </summary>
		public static Exception CreateFmt(LanguageErrorFactory Self, [In] string Msg, [In] params object[] Args)
		{
			return ExceptionHelper.CreateFmt((ClassReference)Self, Msg, Args);
		}
		
		public static Exception CreateHelp(LanguageErrorFactory Self, [In] string Msg, int AHelpContext)
		{
			return ExceptionHelper.CreateHelp((ClassReference)Self, Msg, AHelpContext);
		}
		
		public static Exception CreateFmtHelp(LanguageErrorFactory Self, [In] string Msg, [In] object[] Args, int AHelpContext)
		{
			return ExceptionHelper.CreateFmtHelp((ClassReference)Self, Msg, Args, AHelpContext);
		}
		
		public new int HResult()
		{
			return ExceptionHelper.HResult(this);
		}
		
		public void  Free()
		{
			TObjectHelper.Free(this);
		}
		
		[return:TAliasType(typeof(TClass))]
		public ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		
		public static string ClassName(LanguageErrorFactory Self)
		{
			return TObjectHelper.ClassName((ClassReference)Self);
		}
		
		public static bool ClassNameIs(LanguageErrorFactory Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs((ClassReference)Self, Name);
		}
		
		[return:TAliasType(typeof(TClass))]
		public static ClassReference ClassParent(LanguageErrorFactory Self)
		{
			return TObjectHelper.ClassParent((ClassReference)Self);
		}
		
		public static Type ClassInfo(LanguageErrorFactory Self)
		{
			return TObjectHelper.ClassInfo((ClassReference)Self);
		}
		
		public static bool InheritsFrom(LanguageErrorFactory Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom((ClassReference)Self, AClass);
		}
		
		public static System.Reflection.MemberInfo MethodAddress(LanguageErrorFactory Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress((ClassReference)Self, AName);
		}
		
		public static string MethodName(LanguageErrorFactory Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName((ClassReference)Self, ACode);
		}
		
		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}
		
		public void  Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
		static ELanguageError()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
		public ELanguageError() : base ()
		{
		}
		public ELanguageError(string message) : base (message)
		{
		}
		
		public ELanguageError(string message, Exception innerException) : base (message, innerException)
		{
		}
	}
	public partial class TsiLabel : TLabel
	{
		/// <summary>
		/// Drawing settings read by Draw3DText; each one is changed only through its setter so the
		/// label repaints.
		/// </summary>
		internal TTextStyle FTextStyle;
		internal TColor FShadowColor;
		internal TColor FThreeDColor;
		internal int FShadowDepth;
		internal int FWidthDepth;
		internal bool FShadowUp;
		internal bool FThreeDLeft;
		/// <summary>
		/// Each setter stores the value and calls Invalidate only when it differs, so assigning the
		/// current value causes no repaint.
		/// </summary>
		internal void SetTextStyle(TTextStyle Value)
		{
			if (Value != FTextStyle)
			{
				FTextStyle = Value;
				this.Invalidate();
			}
			
		}
		
		internal void SetShadowColor(TColor Value)
		{
			if (Value != FShadowColor)
			{
				FShadowColor = Value;
				this.Invalidate();
			}
			
		}
		
		internal void SetShadowDepth(int Value)
		{
			if (Value != FShadowDepth)
			{
				FShadowDepth = Value;
				this.Invalidate();
			}
			
		}
		
		internal void SetWidthDepth(int Value)
		{
			if (Value != FWidthDepth)
			{
				FWidthDepth = Value;
				this.Invalidate();
			}
			
		}
		
		internal void SetShadowUp(bool Value)
		{
			if (Value != FShadowUp)
			{
				FShadowUp = Value;
				this.Invalidate();
			}
			
		}
		
		internal void SetThreeDLeft(bool Value)
		{
			if (Value != FThreeDLeft)
			{
				FThreeDLeft = Value;
				this.Invalidate();
			}
			
		}
		
		internal void SetThreeDColor(TColor Value)
		{
			if (Value != FThreeDColor)
			{
				FThreeDColor = Value;
				this.Invalidate();
			}
			
		}
		
		/// <summary>
		/// Draws the caption up to three times. Raised or recessed style draws a copy offset by
		/// FShadowDepth and another offset by FWidthDepth. Shadow style draws one copy offset by
		/// FShadowDepth. The caption itself is drawn last at R, so it sits on top.
		/// </summary>
		internal void Draw3DText(TRect R, ushort Flags)
		{
			TColor HighlightColor = new TColor();
			TColor ShadowColor = new TColor();
			TRect CurRect;
			TCanvas lCanvas = Canvas;
			// Adds fixed flag bits when WordWrap is on or when accelerator characters are not
			// shown.
			if (WordWrap) Flags = (ushort)(Flags | 16);
			if (!ShowAccelChar) Flags = (ushort)(Flags | 2048);
			lCanvas.Font = Font;
			if (FTextStyle == TTextStyle.tsRaised || FTextStyle == TTextStyle.tsRecessed)
			{
				// Raised and recessed styles swap which colour is used for each of the two offset
				// copies.
				if (FTextStyle == TTextStyle.tsRaised)
				{
					HighlightColor = FShadowColor;
					ShadowColor = FThreeDColor;
				}
				else
				{
					HighlightColor = FThreeDColor;
					ShadowColor = FShadowColor;
				}
				
				CurRect = R;
				// With the defaults, ShadowDepth 2 and ShadowUp false move the first copy by (2,
				// 2).
				if (FShadowUp) Borland.Vcl.Types.Unit.OffsetRect(ref CurRect, FShadowDepth, FShadowDepth * -1); else Borland.Vcl.Types.Unit.OffsetRect(ref CurRect, FShadowDepth, FShadowDepth);
				Canvas.Font.Color = HighlightColor;
				Borland.Vcl.Windows.Unit.DrawText(lCanvas.Handle, Caption, ((Caption == null) ? (0) : (Caption.Length)), ref CurRect, Flags);
				CurRect = R;
				// The horizontal offset is negated unless ThreeDLeft is set, so the default
				// WidthDepth of -1 moves this copy by (1, -1).
				if (!FThreeDLeft) Borland.Vcl.Types.Unit.OffsetRect(ref CurRect, -1 * FWidthDepth, FWidthDepth); else Borland.Vcl.Types.Unit.OffsetRect(ref CurRect, FWidthDepth, FWidthDepth);
				lCanvas.Font.Color = ShadowColor;
				Borland.Vcl.Windows.Unit.DrawText(lCanvas.Handle, Caption, ((Caption == null) ? (0) : (Caption.Length)), ref CurRect, Flags);
			}
			else if (FTextStyle == TTextStyle.tsShadow)
			{
				CurRect = R;
				// Here the copy moves up when FShadowUp is false, the reverse of the raised and
				// recessed branch.
				if (!FShadowUp) Borland.Vcl.Types.Unit.OffsetRect(ref CurRect, FShadowDepth, -1 * FShadowDepth); else Borland.Vcl.Types.Unit.OffsetRect(ref CurRect, FShadowDepth, FShadowDepth);
				lCanvas.Font.Color = FShadowColor;
				Borland.Vcl.Windows.Unit.DrawText(lCanvas.Handle, Caption, ((Caption == null) ? (0) : (Caption.Length)), ref CurRect, Flags);
			}
			// Restores the label's own font colour, or a fixed colour when the label is disabled,
			// for the final draw at the unshifted R.
			lCanvas.Font.Color = Font.Color;
			if (!Enabled) lCanvas.Font.Color = unchecked((TColor)(-16777199));
			Borland.Vcl.Windows.Unit.DrawText(lCanvas.Handle, Caption, ((Caption == null) ? (0) : (Caption.Length)), ref R, Flags);
		}
		
		protected internal override void  Paint()
		{
			TCanvas lCanvas = Canvas;
			// The background is filled only when the label is opaque.
			if (!Transparent)
			{
				lCanvas.Brush.Color = Color;
				lCanvas.Brush.Style = TBrushStyle.bsSolid;
				lCanvas.FillRect(ClientRect);
			}
			
			// The clear brush lets every DrawText pass leave the background untouched.
			lCanvas.Brush.Style = TBrushStyle.bsClear;
			// The flags combine 64 with the Unit.TextAlignments entry for the current Alignment.
			Draw3DText(ClientRect, (ushort)(64u | Unit.TextAlignments[(int)Alignment]));
		}
		
		public TsiLabel(System.ComponentModel.Component AOwner) : base(AOwner)
		{
			// These starting values match the DefaultValue attributes on ShadowColor, ThreeDColor,
			// ShadowDepth and WidthDepth below.
			FTextStyle = TTextStyle.tsRecessed;
			FShadowDepth = 2;
			FShadowColor = unchecked((TColor)(-16777200));
			FWidthDepth = -1;
			FThreeDColor = unchecked((TColor)(-16777196));
		}
		
		public override void  Destroy()
		{
			if (!Disposed_)
			{
				base.Destroy();
				Disposed_ = true;
			}
		}
		
		/// <summary>
		/// This designer default must stay equal to the value set in the constructor.
		/// </summary>
		[DefaultValue(-16777200)]
		[Browsable(true)]
		public TColor ShadowColor
		{
			get
			{
				return FShadowColor;
			}
			
			set
			{
				SetShadowColor(value);
			}
			
		}
		
		[DefaultValue(-16777196)]
		[Browsable(true)]
		public TColor ThreeDColor
		{
			get
			{
				return FThreeDColor;
			}
			
			set
			{
				SetThreeDColor(value);
			}
			
		}
		
		[DefaultValue(2)]
		[Browsable(true)]
		public int ShadowDepth
		{
			get
			{
				return FShadowDepth;
			}
			
			set
			{
				SetShadowDepth(value);
			}
			
		}
		
		/// <summary>
		/// A negative depth is allowed, and its sign decides the direction of the second copy in
		/// Draw3DText.
		/// </summary>
		[DefaultValue(-1)]
		[Browsable(true)]
		public int WidthDepth
		{
			get
			{
				return FWidthDepth;
			}
			
			set
			{
				SetWidthDepth(value);
			}
			
		}
		
		[DefaultValue((short)(0))]
		[Browsable(true)]
		public bool ShadowUp
		{
			get
			{
				return FShadowUp;
			}
			
			set
			{
				SetShadowUp(value);
			}
			
		}
		
		[DefaultValue((short)(0))]
		[Browsable(true)]
		public bool ThreeDLeft
		{
			get
			{
				return FThreeDLeft;
			}
			
			set
			{
				SetThreeDLeft(value);
			}
			
		}
		
		[Browsable(true)]
		[DefaultValue((short)(2))]
		public TTextStyle TextStyle
		{
			get
			{
				return FTextStyle;
			}
			
			set
			{
				SetTextStyle(value);
			}
			
		}
		static TsiLabel()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}
	}
	public class UniqueTypeModifier : TUniqueTypeModifier
	{
		public UniqueTypeModifier()
		{
		}
	}
}
