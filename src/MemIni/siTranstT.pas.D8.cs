/*
 * Holds one in-memory INI section as key entries, each carrying its value in a TMemIniValue
 * object. Entries come in through Add, either as a key and a value or as one "key=value" line that
 * divideKeyValue splits. Assign refills the section the same way from any TStrings. The index
 * readers (Keys, get_Values, get_Entries) all use the current sorted order, so an Add can shift
 * the indexes of existing keys. Clear and Dispose free the value objects.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl.Buttons;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Graphics;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Variants;
using Borland.Vcl.Windows;
using raltaLia;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace MemIni
{
	public partial class TMemIniEntry : MarshalByRefObject, IDisposable, ILanguageNotifier
	{
		/// <summary>The section's keys, sorted, each with its TMemIniValue as the object.</summary>
		internal TStringList FKeys;
		protected internal bool Disposed_;
		internal int GetStringCount()
		{
			int result;
			result = ((TStrings) (this.FKeys)).Count;
			return result;
		}
		internal string getKey(int I)
		{
			string result;
			result = ((TStrings) (this.FKeys)).get_Strings(I);
			return result;
		}
		internal string GetValue(int I)
		{
			string result;
			// The object at the index is cast to TMemIniValue, so an entry added straight through
			// StringList without such an object makes this cast fail.
			result = ((TMemIniValue) (((TStrings) (this.FKeys)).get_Objects(I))).Value;
			return result;
		}
		internal void SetValue(int I, string S)
		{
			((TMemIniValue) (((TStrings) (this.FKeys)).get_Objects(I))).Value = S;
		}
		internal string getEntry(int I)
		{
			string result;
			// Rebuilds the line form: key "Size" with value "10" gives "Size=10".
			result = ((getKey(I) + "=") + GetValue(I));
			return result;
		}
		internal void divideKeyValue([In] string S, ref string Key, ref string Value)
		{
			int p;
			// AnsiPos and Copy are 1-based and only the first "=" splits: "a=b=c" gives p = 2, Key
			// "a" and Value "b=c". With no "=", p is 0, so the whole string becomes the key and
			// the value is empty.
			p = Borland.Vcl.SysUtils.Unit.AnsiPos("=", S);
			if (p > 0)
			{
				Key = Borland.Delphi.System.Unit.Copy(S, 1, p - 1);
				Value = Borland.Delphi.System.Unit.Copy(S, p + 1, Int32.MaxValue);
			}
			else
			{
				Key = S;
				Value = "";
			} 
		}
		public TMemIniEntry()
		{
			TPersistentHelper.Create(this);
			FKeys = new TStringList();
			// Sorting keeps each Add in key order and lets Find search the sorted list. dupAccept
			// keeps a second entry for a key that already exists instead of replacing or rejecting
			// it.
			FKeys.Sorted = true;
			FKeys.Duplicates = TDuplicates.dupAccept;
		}
		public virtual void Dispose()
		{
			// The Disposed_ guard makes a repeat call do nothing. Clear runs before Free so each
			// TMemIniValue is released while the list still holds it.
			if (!Disposed_)
			{
				if (FKeys != null) Clear();
				((TStrings) (FKeys)).Free();
				Disposed_ = true;
			}
		}
		public int Add([In] string Key, [In] string Value)
		{
			int result;
			TMemIniValue O;
			O = new TMemIniValue();
			O.Value = Value;
			// The result is the sorted position the key landed at, not the entry count.
			result = FKeys.AddObject(Key, O);
			return result;
		}
		public int Add([In] string KeyValue)
		{
			int result;
			string Key = null;
			string Value = null;
			divideKeyValue(KeyValue, ref Key, ref Value);
			result = Add(Key, Value);
			return result;
		}
		public virtual void Assign(MarshalByRefObject Source)
		{
			// A TStrings source replaces every entry with its lines, each parsed as "key=value".
			// BeginUpdate/EndUpdate hold change notifications until the refill ends. Any other
			// source goes to the generic persistent assign.
			if (Source is TStrings)
			{
				TStringList List = FKeys;
				((TStrings) (List)).BeginUpdate();
				try
				{
					List.Clear();
					int Last = ((TStrings) (Source)).Count - 1;
					for (int I = 0; I <= Last; I++)
						Add(((TStrings) (Source)).get_Strings(I));
				}
				finally
				{
					((TStrings) (List)).EndUpdate();
				}
			}
			else
				TPersistentHelper.Assign(this, Source);
		}
		public void Clear()
		{
			int Last = ((TStrings) (FKeys)).Count - 1;
			// Frees every value object before emptying the list; afterwards Count is 0 and the
			// list itself stays usable.
			for (int I = 0; I <= Last; I++)
				TObjectHelper.Free(((TStrings) (FKeys)).get_Objects(I));
			FKeys.Clear();
		}
		public void Delete(int I)
		{
			FKeys.Delete(I);
		}
		public bool Find([In] string S, ref int Index)
		{
			bool result;
			// On a miss this returns false and Index holds the position where the key would be
			// inserted.
			result = FKeys.Find(S, ref Index);
			return result;
		}
		[Browsable(false)]
		public int Count
		{
			get
			{
				return GetStringCount();
			}
		}
		[IndexerName("Keys")]
		[Browsable(false)]
		public string this[int I]
		{
			get
			{
				return getKey(I);
			}
		}
		public string get_Values(int I)
		{
			return GetValue(I);
		}
		public void set_Values(int I, string S)
		{
			SetValue(I, S);
		}
		public string get_Entries(int I)
		{
			return getEntry(I);
		}
		[Browsable(false)]
		public TStringList StringList
		{
			get
			{
				// Returns the live list itself, so changes made through it act on this section
				// directly.
				return FKeys;
			}
		}
		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			TPersistentHelper.AssignTo(this, Dest);
		}
		/// <summary>
		/// The explicit ILanguageNotifier members forward to the protected virtual ones, so
		/// subclass overrides also apply when the call comes through the interface.
		/// </summary>
		void ILanguageNotifier.AssignTo(MarshalByRefObject Dest)
		{
			this.AssignTo(Dest);
		}
		protected internal virtual void DefineProperties(TFiler Filer)
		{
			TPersistentHelper.DefineProperties(this, Filer);
		}
		void ILanguageNotifier.DefineProperties(TFiler Filer)
		{
			this.DefineProperties(Filer);
		}
		protected internal virtual MarshalByRefObject GetOwner()
		{
			MarshalByRefObject result;
			result = TPersistentHelper.GetOwner(this);
			return result;
		}
		MarshalByRefObject ILanguageNotifier.GetOwner()
		{
			MarshalByRefObject result;
			result = this.GetOwner();
			return result;
		}
		public virtual string GetNamePath()
		{
			string result;
			result = TPersistentHelper.GetNamePath(this);
			return result;
		}
		public virtual IDesignerNotify GetRootDesigner()
		{
			IDesignerNotify result;
			result = TPersistentHelper.GetRootDesigner(this);
			return result;
		}
		public void Free()
		{
			TObjectHelper.Free(this);
		}
		[return: TAliasType(typeof(TClass))]
		public ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
		public static string ClassName(EntryMetaclass Self)
		{
			return TObjectHelper.ClassName(Self);
		}
		public static bool ClassNameIs(EntryMetaclass Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
		[return: TAliasType(typeof(TClass))]
		public static ClassReference ClassParent(EntryMetaclass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
		public static Type ClassInfo(EntryMetaclass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
		public static bool InheritsFrom(EntryMetaclass Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
		public static MemberInfo MethodAddress(EntryMetaclass Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
		public static string MethodName(EntryMetaclass Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}
		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}
		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
		static TMemIniEntry()
		{
			// Running MemIni.Unit's class constructor first sets up that unit's static state
			// before any TMemIniEntry static member is used.
			RuntimeHelpers.RunClassConstructor(typeof(global::MemIni.Unit).TypeHandle);
		}
		[ComVisible(false)]
		[CLSCompliant(false)]
		public partial class EntryMetaclass : ClassReference
		{
			public static EntryMetaclass Instance;
			public EntryMetaclass()
			{
				// Binds this class reference to TMemIniEntry's type; the static helpers such as
				// ClassName take an EntryMetaclass as Self.
				FInstanceTypeHandle = typeof(TMemIniEntry).TypeHandle;
			}
			static EntryMetaclass()
			{
				// The shared Instance is built once, then TMemIniEntry's own static constructor is
				// forced to run.
				Instance = new EntryMetaclass();
				RuntimeHelpers.RunClassConstructor(typeof(TMemIniEntry).TypeHandle);
			}
			public virtual object CreateInstance()
			{
				return new TMemIniEntry();
			}
		}
	}
}
