// Stand-in for VCL.NET's Borland.Delphi.System unit, written from this project's callers:
// the Delphi string routines (1-based), TObject's helper and the metaclass base.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Borland.Delphi.System
{
	public static partial class Unit
	{
		/// <summary>The exception being handled (ExceptObject), set and cleared by the callers' handlers.</summary>
		public static object E;

		public static int Length(string S) => S?.Length ?? 0;

		public static bool String_op_Equality(string A, string B) => string.CompareOrdinal(A ?? "", B ?? "") == 0;

		public static bool String_op_Inequality(string A, string B) => !String_op_Equality(A, B);

		/// <summary>Delphi's Copy: Count chars from the 1-based Index, clipped to the string.</summary>
		public static string Copy(string S, int Index, int Count)
		{
			S = S ?? "";
			if (Index < 1) Index = 1;
			if (Index > S.Length || Count <= 0) return "";
			return S.Substring(Index - 1, (int)Math.Min((long)Count, S.Length - Index + 1));
		}

		public static string copy(string S, int Index, int Count) => Copy(S, Index, Count);

		/// <summary>Delphi's Delete: removes Count chars from the 1-based Index; out of range does nothing.</summary>
		public static void Delete(ref string S, int Index, int Count)
		{
			if (S == null || Index < 1 || Index > S.Length || Count <= 0) return;
			S = S.Remove(Index - 1, (int)Math.Min((long)Count, S.Length - Index + 1));
		}

		public static void delete(ref string S, int Index, int Count) => Delete(ref S, Index, Count);

		/// <summary>Delphi's Insert: puts Source before the 1-based Index, clipped to the string's ends.</summary>
		public static void Insert(string Source, ref string S, int Index)
		{
			S = S ?? "";
			Index = Math.Max(1, Math.Min(Index, S.Length + 1));
			S = S.Insert(Index - 1, Source ?? "");
		}

		/// <summary>S[Index] := C, 1-based.</summary>
		public static void SetStringChar(ref string S, int Index, char C)
		{
			char[] A = (S ?? "").ToCharArray();
			A[Index - 1] = C;
			S = new string(A);
		}

		public static string Chr(char C) => C.ToString();

		/// <summary>The object as a TObject, for the TObject helper's calls.</summary>
		public static object as_TObject(object O) => O;

		/// <summary>A string's AnsiString bytes.</summary>
		public static byte[] as_AnsiString(string S) => BytesOf(S);

		public static string Chr(int X) => ((char)X).ToString();

		public static int CompareStr(string A, string B) => string.CompareOrdinal(A ?? "", B ?? "");

		public static int Compare(string A, string B) => CompareStr(A, B);

		/// <summary>ANSI text: one byte a char, as Latin-1 maps them.</summary>
		public static readonly global::System.Text.Encoding Ansi = global::System.Text.Encoding.GetEncoding(28591);

		public static byte[] BytesOf(string S) => Ansi.GetBytes(S ?? "");

		public static byte[] BytesOf(AnsiString S) => S.Data ?? new byte[0];

		public static string StringOf(byte[] B) => B == null ? "" : Ansi.GetString(B);

		/// <summary>A ShortString's bytes: the length byte, then the chars.</summary>
		public static string ShortStrToStr(byte[] Data) => Data == null || Data.Length == 0 ? "" : Ansi.GetString(Data, 1, Math.Min(Data[0], Data.Length - 1));

		/// <summary>Resizes a small set; the bits keep their places.</summary>
		public static ulong SetExpand(ulong S, int DestSize, int DestLow, int SrcSize, int SrcLow) => S;

		/// <summary>
		/// A resourcestring: Id is "Unit:Name", read from the unit class's constant or static
		/// field of that name.
		/// </summary>
		public static string LoadResString(Type UnitType, string Id)
		{
			string Name = Id.Substring(Id.IndexOf(':') + 1);
			FieldInfo F = UnitType.GetField(Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
			return F?.GetValue(null) as string ?? "";
		}

		/// <summary>Delphi's Pos: the 1-based place of Substr in S, 0 when absent or empty.</summary>
		public static int Pos(string Substr, string S)
		{
			if (string.IsNullOrEmpty(Substr) || S == null) return 0;
			return S.IndexOf(Substr, StringComparison.Ordinal) + 1;
		}
	}

	/// <summary>TObject's methods over System.Object (VCL.NET's class helper).</summary>
	public static class TObjectHelper
	{
		static Type TypeOf(object Self) => Self is ClassReference C ? C.InstanceType : Self.GetType();

		/// <summary>
		/// Free calls the destructor, which VCL.NET maps to Dispose: the most derived public
		/// Dispose(), since the callers' classes redeclare it.
		/// </summary>
		public static void Free(object Self)
		{
			if (Self == null) return;
			MethodInfo M = Self.GetType().GetMethod("Dispose", BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
			try
			{
				if (M != null) M.Invoke(Self, null); else (Self as IDisposable)?.Dispose();
			}
			catch (TargetInvocationException E) when (E.InnerException != null)
			{
				global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(E.InnerException).Throw();
			}
		}

		public static ClassReference ClassType(object Self) => ClassReference.Of(Self.GetType());

		public static string ClassName(object Self) => TypeOf(Self).Name;

		public static bool ClassNameIs(object Self, string Name) => string.Equals(ClassName(Self), Name, StringComparison.OrdinalIgnoreCase);

		public static ClassReference ClassParent(object Self)
		{
			Type Parent = TypeOf(Self).BaseType;
			return Parent == null ? null : ClassReference.Of(Parent);
		}

		public static Type ClassInfo(object Self) => TypeOf(Self);

		public static bool InheritsFrom(object Self, ClassReference AClass) => AClass != null && AClass.InstanceType.IsAssignableFrom(TypeOf(Self));

		public static MemberInfo MethodAddress(object Self, string AName) =>
			TypeOf(Self).GetMethod(AName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase);

		public static string MethodName(object Self, MemberInfo ACode) => ACode?.Name ?? "";

		public static object FieldAddress(object Self, string AName) =>
			Self.GetType().GetField(AName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase)?.GetValue(Self);

		/// <summary>No message methods are declared on the callers' classes, so a message goes unhandled.</summary>
		public static void Dispatch(object Self, ref object Message)
		{
		}
	}

	/// <summary>Marks a message method (procedure ...; message Id): the message number it handles.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class MessageMethodAttribute : Attribute
	{
		public MessageMethodAttribute(int AMessage)
		{
			Message = AMessage;
		}

		public int Message { get; }
	}

	/// <summary>A metaclass (class of T): names the instance type and creates instances of it.</summary>
	public class ClassReference
	{
		protected RuntimeTypeHandle FInstanceTypeHandle;
		protected ClassReference FClassParent;

		public Type InstanceType => Type.GetTypeFromHandle(FInstanceTypeHandle);

		public static ClassReference Of(Type T) => new ClassReference { FInstanceTypeHandle = T.TypeHandle };

		public override bool Equals(object obj) => obj is ClassReference C && C.InstanceType == InstanceType;

		public override int GetHashCode() => InstanceType.GetHashCode();
	}

	public class TClass : ClassReference
	{
	}

	/// <summary>Marks a member whose Delphi type is an alias of the given type.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class TAliasTypeAttribute : Attribute
	{
		public TAliasTypeAttribute(Type AType)
		{
		}
	}

	/// <summary>Delphi's TDateTime: days since 1899-12-30, the time as the fraction.</summary>
	public struct TDateTime
	{
		public double Value;

		public TDateTime(double AValue)
		{
			Value = AValue;
		}

		public static implicit operator double(TDateTime D) => D.Value;

		public static implicit operator TDateTime(double D) => new TDateTime(D);

		/// <summary>Trunc on a date: the whole days.</summary>
		public static long op_Trunc(TDateTime D) => (long)Math.Truncate(D.Value);

		public static TDateTime FromDateTime(DateTime D) => new TDateTime(D.ToOADate());

		public DateTime ToDateTime() => DateTime.FromOADate(Value);

		public override string ToString() => Value.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>A single-byte char.</summary>
	public struct AnsiChar
	{
		public byte Value;

		public static explicit operator AnsiChar(int X) => new AnsiChar { Value = (byte)X };

		public static explicit operator AnsiChar(byte X) => new AnsiChar { Value = X };

		public static bool operator ==(AnsiChar A, AnsiChar B) => A.Value == B.Value;

		public static bool operator !=(AnsiChar A, AnsiChar B) => A.Value != B.Value;

		public override bool Equals(object obj) => obj is AnsiChar C && C.Value == Value;

		public override int GetHashCode() => Value;
	}

	/// <summary>A byte string (AnsiString): Data holds its chars.</summary>
	public struct AnsiString
	{
		public byte[] Data;

		public static AnsiString TypeCast(string S) => new AnsiString { Data = Unit.BytesOf(S) };

		public static string TypeCast(AnsiString S) => Unit.StringOf(S.Data);

		public static void Assign(ref AnsiString Dest, AnsiString Source) => Dest.Data = Source.Data == null ? null : (byte[])Source.Data.Clone();

		public static AnsiString operator +(AnsiString A, AnsiChar C)
		{
			byte[] D = new byte[(A.Data?.Length ?? 0) + 1];
			A.Data?.CopyTo(D, 0);
			D[D.Length - 1] = C.Value;
			return new AnsiString { Data = D };
		}

		public static bool operator ==(AnsiString A, string B) => TypeCast(A) == (B ?? "");

		public static bool operator !=(AnsiString A, string B) => !(A == B);

		public static bool operator ==(AnsiString A, AnsiString B) => TypeCast(A) == TypeCast(B);

		public static bool operator !=(AnsiString A, AnsiString B) => !(A == B);

		public static implicit operator string(AnsiString A) => TypeCast(A);

		public override bool Equals(object obj) => obj is AnsiString A && TypeCast(A) == TypeCast(this);

		public override int GetHashCode() => TypeCast(this).GetHashCode();

		public override string ToString() => TypeCast(this);
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class TSetElementTypeAttribute : Attribute
	{
		public TSetElementTypeAttribute(Type AType)
		{
		}
	}

	/// <summary>Base of the types that only give a Delphi type another name.</summary>
	public class TAliasTypeBase
	{
	}

	/// <summary>Base of the types that make a Delphi type distinct (type T = type X).</summary>
	public class TUniqueTypeModifier
	{
	}
}

namespace Borland.Delphi.System
{
	/// <summary>A unit's finalization section.</summary>
	public delegate void _FinalizeHandler();

	/// <summary>Marks a ShortString of the given maximum length.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public class TShortStringAttribute : Attribute
	{
		public TShortStringAttribute(byte MaxLength)
		{
		}
	}

	public static partial class Unit
	{
		static readonly global::System.Collections.Generic.List<_FinalizeHandler> Finalizers = new global::System.Collections.Generic.List<_FinalizeHandler>();

		/// <summary>Runs the units' finalization sections when the program ends, the last registered first.</summary>
		public static void RegisterFinalizer(_FinalizeHandler Handler)
		{
			lock (Finalizers)
			{
				if (Finalizers.Count == 0)
					AppDomain.CurrentDomain.ProcessExit += (Sender, Args) =>
					{
						_FinalizeHandler[] All;
						lock (Finalizers) { All = Finalizers.ToArray(); Finalizers.Clear(); }
						for (int I = All.Length - 1; I >= 0; I--) All[I]();
					};
				Finalizers.Add(Handler);
			}
		}

		/// <summary>S as a ShortString of at most MaxLen chars: the length byte, then the chars.</summary>
		public static void StrToShortStr(ref byte[] Dest, int MaxLen, string S)
		{
			byte[] B = Ansi.GetBytes(S ?? "");
			int N = Math.Min(Math.Min(B.Length, MaxLen), 255);
			if (Dest == null || Dest.Length < N + 1) Dest = new byte[Math.Max(N, MaxLen) + 1];
			Dest[0] = (byte)N;
			Array.Copy(B, 0, Dest, 1, N);
		}

		/// <summary>Copies the ShortString Source into Dest, cut to MaxLen chars.</summary>
		public static void ShortStrCopy(ref byte[] Dest, byte[] Source, int MaxLen) => StrToShortStr(ref Dest, MaxLen, ShortStrToStr(Source));

		/// <summary>A ShortString's text; no format applies to it.</summary>
		public static string FormatShortStr(byte[] Data, string Format, IFormatProvider Provider) => ShortStrToStr(Data);
	}
}
