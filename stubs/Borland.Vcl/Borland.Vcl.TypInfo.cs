// Stand-in for VCL.NET's Borland.Vcl.TypInfo unit, written from this project's callers: run-time
// type information over .NET reflection. A property (PPropInfo) is a public instance
// System.Reflection.PropertyInfo, a type (PTypeInfo) a System.Type; events are delegate-typed
// properties. The roots that stand for TObject/TPersistent/TComponent publish nothing of their own,
// nor do the runtime's own classes (System.Type and the like).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Borland.Delphi.System;

namespace Borland.Vcl.TypInfo
{
	/// <summary>Kinds of types, in VCL.NET's order: the ordinals are stored and tested as set bits.</summary>
	public enum TTypeKind : byte
	{
		tkUnknown, tkInteger, tkChar, tkEnumeration, tkFloat, tkString, tkSet, tkClass, tkMethod, tkWChar,
		tkLString, tkWString, tkVariant, tkArray, tkRecord, tkInterface, tkInt64, tkDynArray
	}

	/// <summary>Set of TTypeKind: each member is the bit 1 &lt;&lt; its ordinal.</summary>
	[Flags]
	public enum TTypeKinds
	{
		tkUnknown = 1 << 0, tkInteger = 1 << 1, tkChar = 1 << 2, tkEnumeration = 1 << 3, tkFloat = 1 << 4,
		tkString = 1 << 5, tkSet = 1 << 6, tkClass = 1 << 7, tkMethod = 1 << 8, tkWChar = 1 << 9,
		tkLString = 1 << 10, tkWString = 1 << 11, tkVariant = 1 << 12, tkArray = 1 << 13, tkRecord = 1 << 14,
		tkInterface = 1 << 15, tkInt64 = 1 << 16, tkDynArray = 1 << 17
	}

	public static partial class Unit
	{
		static readonly Dictionary<Type, PropertyInfo[]> Published = new Dictionary<Type, PropertyInfo[]>();

		/// <summary>The published properties of T: public, readable, not indexed; one per name (the most
		/// derived declaration), in declaration order from the base class down.</summary>
		static PropertyInfo[] PropsOf(Type T)
		{
			lock (Published)
			{
				if (Published.TryGetValue(T, out PropertyInfo[] Cached)) return Cached;
				var Levels = new List<Type>();
				for (Type L = T; L != null && L != typeof(object) && L != typeof(MarshalByRefObject) && L != typeof(Component) && L.Assembly != typeof(object).Assembly; L = L.BaseType)
					Levels.Insert(0, L);
				var List = new List<PropertyInfo>();
				var Index = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
				foreach (Type L in Levels)
					foreach (PropertyInfo P in L.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					{
						if (P.GetIndexParameters().Length > 0 || P.GetGetMethod() == null) continue;
						// The stand-in marks its public, unpublished members (an item's Collection) [Browsable(false)].
						if (L.Assembly == typeof(Unit).Assembly && Attribute.GetCustomAttribute(P, typeof(BrowsableAttribute)) is BrowsableAttribute Br && !Br.Browsable) continue;
						if (Index.TryGetValue(P.Name, out int At)) List[At] = P;
						else { Index[P.Name] = List.Count; List.Add(P); }
					}
				return Published[T] = List.ToArray();
			}
		}

		static Type TypeOf(object ObjOrClass) =>
			ObjOrClass is Type T ? T : ObjOrClass is ClassReference C ? C.InstanceType : ObjOrClass?.GetType();

		static bool InKinds(PropertyInfo P, TTypeKinds Kinds) => ((int)Kinds & 1 << (int)TTypeInfoHelper.Kind(P.PropertyType)) != 0;

		/// <summary>The published property PropName (any case) of the class, or null; an empty Kinds
		/// accepts every kind, else the property's kind must be in it.</summary>
		public static MemberInfo GetPropInfo(Type AClass, string PropName, TTypeKinds AKinds = 0)
		{
			if (AClass == null || PropName == null) return null;
			foreach (PropertyInfo P in PropsOf(AClass))
				if (string.Equals(P.Name, PropName, StringComparison.OrdinalIgnoreCase))
					return AKinds == 0 || InKinds(P, AKinds) ? P : null;
			return null;
		}

		/// <summary>GetPropInfo on the class of Instance (a Type or metaclass stands for itself).</summary>
		public static MemberInfo GetPropInfo(object Instance, string PropName, TTypeKinds AKinds = 0) =>
			GetPropInfo(TypeOf(Instance), PropName, AKinds);

		/// <summary>The published properties of the class whose kind is in TypeKinds, sorted by name
		/// if SortList, else in declaration order.</summary>
		public static MemberInfo[] GetPropList(Type TypeInfo, TTypeKinds TypeKinds, bool SortList = true)
		{
			if (TypeInfo == null) return new MemberInfo[0];
			var List = new List<MemberInfo>();
			foreach (PropertyInfo P in PropsOf(TypeInfo))
				if (InKinds(P, TypeKinds)) List.Add(P);
			if (SortList) List.Sort((A, B) => StringComparer.OrdinalIgnoreCase.Compare(A.Name, B.Name));
			return List.ToArray();
		}

		/// <summary>The method kind: event properties.</summary>
		public const TTypeKinds tkMethods = TTypeKinds.tkMethod;

		/// <summary>The kinds that are properties (tkAny less methods, tkUnknown, tkArray, tkRecord and tkInterface).</summary>
		public const TTypeKinds tkProperties = TTypeKinds.tkInteger | TTypeKinds.tkChar | TTypeKinds.tkEnumeration |
			TTypeKinds.tkFloat | TTypeKinds.tkString | TTypeKinds.tkSet | TTypeKinds.tkClass | TTypeKinds.tkWChar |
			TTypeKinds.tkLString | TTypeKinds.tkWString | TTypeKinds.tkVariant | TTypeKinds.tkInt64 | TTypeKinds.tkDynArray;

		/// <summary>Whether the class of Instance publishes PropName.</summary>
		public static bool IsPublishedProp(object Instance, string PropName) => GetPropInfo(Instance, PropName) != null;

		static PropertyInfo Prop(object Instance, string PropName) =>
			GetPropInfo(Instance, PropName) as PropertyInfo ?? throw new MissingMemberException(TypeOf(Instance)?.Name, PropName);

		static object GetValue(object Instance, MemberInfo PropInfo)
		{
			try { return ((PropertyInfo)PropInfo).GetValue(Instance, null); }
			catch (TargetInvocationException E) { ExceptionDispatchInfo.Capture(E.InnerException).Throw(); throw; }
		}

		static void SetValue(object Instance, MemberInfo PropInfo, object Value)
		{
			var P = (PropertyInfo)PropInfo;
			// An override may declare the getter alone; the setter is then the base declaration's.
			for (Type B = P.DeclaringType.BaseType; !P.CanWrite && B != null; B = B.BaseType)
				P = B.GetProperty(P.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) is PropertyInfo Q && Q.PropertyType == P.PropertyType && Q.CanWrite ? Q : P;
			if (!P.CanWrite) throw new MemberAccessException("Property " + P.Name + " is read-only");
			try { P.SetValue(Instance, Convert(Value, P.PropertyType), null); }
			catch (TargetInvocationException E) { ExceptionDispatchInfo.Capture(E.InnerException).Throw(); }
		}

		/// <summary>A user-defined conversion (op_Implicit/op_Explicit) of From into To, declared on either.</summary>
		static MethodInfo Operator(Type From, Type To, Func<Type, bool> ParamFits)
		{
			foreach (Type Owner in new[] { To, From })
				foreach (MethodInfo M in Owner.GetMethods(BindingFlags.Public | BindingFlags.Static))
					if ((M.Name == "op_Implicit" || M.Name == "op_Explicit") && M.ReturnType == To && ParamFits(M.GetParameters()[0].ParameterType))
						return M;
			return null;
		}

		static bool IsIntegral(Type T) => !T.IsEnum && Type.GetTypeCode(T) >= TypeCode.SByte && Type.GetTypeCode(T) <= TypeCode.UInt64;

		static bool IsOrdinal(object V) => V is char || V is bool || V is Enum || IsIntegral(V.GetType());

		/// <summary>The ordinal of a char, bool, enum or integer, as a 64-bit number.</summary>
		static long Ord(object V)
		{
			if (V is char C) return C;
			if (V is bool B) return B ? 1 : 0;
			Type U = V is Enum ? Enum.GetUnderlyingType(V.GetType()) : V.GetType();
			return U == typeof(ulong) ? unchecked((long)System.Convert.ToUInt64(V)) : System.Convert.ToInt64(V);
		}

		/// <summary>Converts a value given by a caller (an ordinal, a string, an object) into the property's type.</summary>
		static object Convert(object Value, Type T)
		{
			if (Value == null) return T.IsValueType ? Activator.CreateInstance(T) : null;
			if (T.IsInstanceOfType(Value)) return Value;
			bool Ordinal = IsOrdinal(Value);
			if (Ordinal)
			{
				long N = Ord(Value);
				if (T.IsEnum) return Enum.ToObject(T, N);
				if (T == typeof(bool)) return N != 0;
				if (T == typeof(char)) return unchecked((char)N);
				switch (Type.GetTypeCode(T))
				{
					case TypeCode.SByte: return unchecked((sbyte)N);
					case TypeCode.Byte: return unchecked((byte)N);
					case TypeCode.Int16: return unchecked((short)N);
					case TypeCode.UInt16: return unchecked((ushort)N);
					case TypeCode.Int32: return unchecked((int)N);
					case TypeCode.UInt32: return unchecked((uint)N);
					case TypeCode.Int64: return N;
					case TypeCode.UInt64: return unchecked((ulong)N);
				}
			}
			MethodInfo Op = Operator(Value.GetType(), T, P => P.IsInstanceOfType(Value) || Ordinal && IsIntegral(P));
			if (Op != null) return Op.Invoke(null, new[] { Convert(Value, Op.GetParameters()[0].ParameterType) });
			if (Value is string S && T.IsEnum) return Enum.Parse(T, S, true);
			return System.Convert.ChangeType(Value, T);
		}

		/// <summary>The ordinal value of an ordinal-kind value (enum, set, bool, char, integer, or a value
		/// type that converts to an integer).</summary>
		static int OrdinalOf(object Value)
		{
			if (Value == null) return 0;
			if (IsOrdinal(Value)) return unchecked((int)Ord(Value));
			foreach (Type To in new[] { typeof(int), typeof(uint), typeof(long), typeof(ushort), typeof(short), typeof(byte), typeof(sbyte) })
			{
				MethodInfo Op = Operator(Value.GetType(), To, P => P.IsInstanceOfType(Value));
				if (Op != null) return unchecked((int)Ord(Op.Invoke(null, new[] { Value })));
			}
			return System.Convert.ToInt32(Value);
		}

		public static int GetOrdProp(object Instance, MemberInfo PropInfo) => OrdinalOf(GetValue(Instance, PropInfo));

		public static void SetOrdProp(object Instance, MemberInfo PropInfo, int Value) => SetValue(Instance, PropInfo, Value);

		public static void SetOrdProp(object Instance, string PropName, int Value) => SetOrdProp(Instance, Prop(Instance, PropName), Value);

		/// <summary>The property's value as a string ("" for null).</summary>
		public static string GetStrProp(object Instance, MemberInfo PropInfo)
		{
			object V = GetValue(Instance, PropInfo);
			if (V == null || V is string) return (string)V ?? "";
			MethodInfo Op = Operator(V.GetType(), typeof(string), P => P.IsInstanceOfType(V));
			return Op != null ? (string)Op.Invoke(null, new[] { V }) ?? "" : V.ToString();
		}

		public static void SetStrProp(object Instance, MemberInfo PropInfo, string Value) => SetValue(Instance, PropInfo, Value ?? "");

		public static void SetStrProp(object Instance, string PropName, string Value) => SetStrProp(Instance, Prop(Instance, PropName), Value);

		public static void SetWideStrProp(object Instance, MemberInfo PropInfo, string Value) => SetStrProp(Instance, PropInfo, Value);

		public static void SetWideStrProp(object Instance, string PropName, string Value) => SetStrProp(Instance, Prop(Instance, PropName), Value);

		public static string GetWideStrProp(object Instance, MemberInfo PropInfo) => GetStrProp(Instance, PropInfo);

		/// <summary>A set-kind property as the names of its members, comma separated (in brackets when Brackets).</summary>
		public static string GetSetProp(object Instance, MemberInfo PropInfo, bool Brackets)
		{
			object V = GetValue(Instance, PropInfo);
			string S = V == null ? "" : V.ToString().Replace(" ", "");
			if (S == "0") S = "";
			return Brackets ? "[" + S + "]" : S;
		}

		public static void SetSetProp(object Instance, string PropName, string Value)
		{
			PropertyInfo P = Prop(Instance, PropName);
			string S = (Value ?? "").Trim('[', ']');
			SetValue(Instance, P, S == "" ? Enum.ToObject(P.PropertyType, 0) : Enum.Parse(P.PropertyType, S));
		}

		/// <summary>The handler a method-kind (event) property holds.</summary>
		public static Delegate GetMethodProp(object Instance, MemberInfo PropInfo) => GetValue(Instance, PropInfo) as Delegate;

		public static void SetMethodProp(object Instance, string PropName, Delegate Value) => SetValue(Instance, Prop(Instance, PropName), Value);

		/// <summary>The object held by a class-kind property; null when it is not of MinClass (a Type or
		/// metaclass; null accepts any).</summary>
		public static object GetObjectProp(object Instance, MemberInfo PropInfo, object MinClass = null)
		{
			object V = GetValue(Instance, PropInfo);
			Type Min = TypeOf(MinClass);
			return V != null && Min != null && !Min.IsInstanceOfType(V) ? null : V;
		}

		/// <summary>Sets a class-kind property; a value not of the property's class is ignored.</summary>
		public static void SetObjectProp(object Instance, MemberInfo PropInfo, object Value)
		{
			if (Value == null || TPropInfoHelper.PropType(PropInfo).IsInstanceOfType(Value)) SetValue(Instance, PropInfo, Value);
		}

		public static void SetObjectProp(object Instance, string PropName, object Value) => SetObjectProp(Instance, Prop(Instance, PropName), Value);

		/// <summary>The name of the enumeration property's value.</summary>
		public static string GetEnumProp(object Instance, MemberInfo PropInfo) =>
			GetEnumName(TPropInfoHelper.PropType(PropInfo), GetOrdProp(Instance, PropInfo));

		/// <summary>Sets an enumeration property from the name of a value; an unknown name is an error.</summary>
		public static void SetEnumProp(object Instance, MemberInfo PropInfo, string Value)
		{
			int N = GetEnumValue(TPropInfoHelper.PropType(PropInfo), Value);
			if (N < 0) throw new ArgumentException("Invalid property element: " + Value);
			SetOrdProp(Instance, PropInfo, N);
		}

		public static void SetEnumProp(object Instance, string PropName, string Value) => SetEnumProp(Instance, Prop(Instance, PropName), Value);

		/// <summary>The name of the enumeration value with the given ordinal (False/True for bool); the
		/// number itself when no value has it.</summary>
		public static string GetEnumName(Type TypeInfo, int Value)
		{
			if (TypeInfo == typeof(bool)) return Value == 0 ? "False" : "True";
			string Name = TypeInfo != null && TypeInfo.IsEnum ? Enum.GetName(TypeInfo, Enum.ToObject(TypeInfo, Value)) : null;
			return Name ?? Value.ToString();
		}

		/// <summary>The ordinal of the enumeration value named Name (any case), or -1.</summary>
		public static int GetEnumValue(Type TypeInfo, string Name)
		{
			if (TypeInfo == typeof(bool))
				return string.Equals(Name, "False", StringComparison.OrdinalIgnoreCase) ? 0 : string.Equals(Name, "True", StringComparison.OrdinalIgnoreCase) ? 1 : -1;
			if (TypeInfo != null && TypeInfo.IsEnum)
				foreach (string N in Enum.GetNames(TypeInfo))
					if (string.Equals(N, Name, StringComparison.OrdinalIgnoreCase)) return OrdinalOf(Enum.Parse(TypeInfo, N));
			return -1;
		}
	}

	/// <summary>PPropInfo's fields: a property is a MemberInfo.</summary>
	public static class TPropInfoHelper
	{
		/// <summary>The property's type (PropType^).</summary>
		public static Type PropType(MemberInfo PropInfo)
		{
			switch (PropInfo)
			{
				case PropertyInfo P: return P.PropertyType;
				case FieldInfo F: return F.FieldType;
				case EventInfo E: return E.EventHandlerType;
				default: return null;
			}
		}

		public static TTypeKind TypeKind(MemberInfo PropInfo) => TTypeInfoHelper.Kind(PropType(PropInfo));
	}

	/// <summary>PTypeInfo's fields: a type is a System.Type.</summary>
	public static class TTypeInfoHelper
	{
		/// <summary>The kind of a .NET type: string is a wide string (VCL.NET's string), AnsiString
		/// a long string, char a wide char, bool and enums enumerations, [Flags] enums sets,
		/// delegates methods, object a variant, arrays dynamic arrays, structs that convert to an
		/// integer (colours, cursors, …) integers, other structs records, other classes
		/// classes.</summary>
		public static TTypeKind Kind(Type T)
		{
			if (T == null) return TTypeKind.tkUnknown;
			if (T.IsByRef) T = T.GetElementType();
			if (T == typeof(string)) return TTypeKind.tkWString;
			if (T == typeof(char)) return TTypeKind.tkWChar;
			if (T == typeof(bool)) return TTypeKind.tkEnumeration;
			// A colour is an integer type in Delphi; the stand-in holds it as an enum.
			if (T == typeof(Graphics.TColor)) return TTypeKind.tkInteger;
			if (T.IsEnum) return T.IsDefined(typeof(FlagsAttribute), false) ? TTypeKind.tkSet : TTypeKind.tkEnumeration;
			switch (Type.GetTypeCode(T))
			{
				case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32:
					return TTypeKind.tkInteger;
				case TypeCode.Int64: case TypeCode.UInt64: return TTypeKind.tkInt64;
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal: case TypeCode.DateTime: return TTypeKind.tkFloat;
			}
			if (T == typeof(object)) return TTypeKind.tkVariant;
			if (typeof(Delegate).IsAssignableFrom(T)) return TTypeKind.tkMethod;
			if (T.IsInterface) return TTypeKind.tkInterface;
			if (T.IsArray) return TTypeKind.tkDynArray;
			if (!T.IsValueType) return TTypeKind.tkClass;
			switch (T.FullName)
			{
				case "Borland.Delphi.System.AnsiChar": return TTypeKind.tkChar;
				case "Borland.Delphi.System.AnsiString": return TTypeKind.tkLString;
				case "Borland.Delphi.System.TDateTime": return TTypeKind.tkFloat;
			}
			foreach (MethodInfo M in T.GetMethods(BindingFlags.Public | BindingFlags.Static))
				if ((M.Name == "op_Implicit" || M.Name == "op_Explicit") && M.ReturnType == typeof(int) && M.GetParameters()[0].ParameterType == T)
					return TTypeKind.tkInteger;
			return TTypeKind.tkRecord;
		}
	}
}
