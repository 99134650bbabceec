// Stand-in for VCL.NET's Borland.Vcl.Classes unit, written from this project's callers: string
// lists, streams and TPersistent's helper and hooks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Borland.Delphi.System;

// The callers override the protected internal hooks (GetOwner, Loaded, Notification …) as
// protected internal, which C# allows across assemblies only to a friend.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("LanveVel")]

namespace Borland.Vcl.Classes
{
	public static partial class Unit
	{
	}

	public enum TDuplicates { dupIgnore, dupAccept, dupError }

	public class EListError : Exception
	{
		public EListError(string Msg) : base(Msg)
		{
		}
	}

	public class EResNotFound : Exception
	{
		public EResNotFound(string Msg) : base(Msg)
		{
		}
	}

	public class EStringListError : EListError
	{
		public EStringListError(string Msg) : base(Msg)
		{
		}
	}

	/// <summary>TPersistent's virtual hooks, which the callers' persistent classes implement.</summary>
	public interface ILanguageNotifier
	{
		void AssignTo(MarshalByRefObject Dest);
		void DefineProperties(TFiler Filer);
		MarshalByRefObject GetOwner();
	}

	public interface IDesignerNotify
	{
	}

	/// <summary>Base of the component reader and writer: where the components' own data is defined.</summary>
	public class TFiler
	{
		/// <summary>The inherited instance the writer compares against; none here.</summary>
		public object Ancestor { get; set; }

		/// <summary>
		/// Does nothing in this base class; in VCL, TFiler.DefineBinaryProperty is abstract, and
		/// only the reader and the writer give it a body.
		/// </summary>
		public virtual void DefineBinaryProperty(string Name, TStreamProc ReadData, TStreamProc WriteData, bool HasData)
		{
		}
	}

	/// <summary>TCollectionItemClass, the Delphi name that the callers' aliases point at.</summary>
	public class TCollectionItemClass : TAliasTypeBase
	{
	}

	/// <summary>Marks a string as a component name.</summary>
	[AttributeUsage(AttributeTargets.All)]
	public class TComponentNameAttribute : Attribute
	{
	}

	/// <summary>A help context number.</summary>
	public struct THelpContext
	{
		public int Value;

		public static explicit operator THelpContext(int X) => new THelpContext { Value = X };

		public static implicit operator int(THelpContext H) => H.Value;
	}

	/// <summary>The site a designer gives a component; none here.</summary>
	public class TComponentSite
	{
	}

	/// <summary>TPersistent's methods over MarshalByRefObject (VCL.NET's class helper).</summary>
	public static class TPersistentHelper
	{
		public static void Create(MarshalByRefObject Self)
		{
		}

		/// <summary>Assign asks the source to copy itself into Self; nobody taking it is an error.</summary>
		public static void Assign(MarshalByRefObject Self, MarshalByRefObject Source)
		{
			if (Source is ILanguageNotifier N)
				N.AssignTo(Self);
			else
				AssignTo(Source, Self);
		}

		public static void AssignTo(MarshalByRefObject Self, MarshalByRefObject Dest)
		{
			string Name = Self == null ? "nil" : Self.GetType().Name;
			throw new Borland.Vcl.SysUtils.EConvertError(string.Format("Cannot assign a {0} to a {1}", Name, Dest?.GetType().Name ?? "nil"));
		}

		public static void DefineProperties(MarshalByRefObject Self, TFiler Filer)
		{
		}

		public static MarshalByRefObject GetOwner(MarshalByRefObject Self) => null;

		public static string GetNamePath(MarshalByRefObject Self) => Self.GetType().Name;

		public static IDesignerNotify GetRootDesigner(MarshalByRefObject Self)
		{
			MarshalByRefObject Owner = (Self as ILanguageNotifier)?.GetOwner();
			return Owner == null ? null : GetRootDesigner(Owner);
		}
	}

	/// <summary>A list of strings, each with an object. Lines are joined with CRLF.</summary>
	public class TStrings : MarshalByRefObject, IDisposable
	{
		protected readonly List<string> FStrings = new List<string>();
		protected readonly List<object> FObjects = new List<object>();
		int FUpdateCount;

		/// <summary>
		/// Out-of-range indexes raise EListError here. VCL's TStrings and TStringList raise
		/// EStringListError with the same "List index out of bounds" message, so a handler written
		/// for EStringListError does not catch these.
		/// </summary>
		protected void CheckIndex(int Index, int Max)
		{
			if (Index < 0 || Index > Max)
				throw new EListError(string.Format("List index out of bounds ({0})", Index));
		}

		public int Count => FStrings.Count;

		public virtual string get_Strings(int Index)
		{
			CheckIndex(Index, Count - 1);
			return FStrings[Index];
		}

		public virtual void set_Strings(int Index, string Value)
		{
			CheckIndex(Index, Count - 1);
			FStrings[Index] = Value;
		}

		public string this[int Index]
		{
			get => get_Strings(Index);
			set => set_Strings(Index, value);
		}

		public object get_Objects(int Index)
		{
			CheckIndex(Index, Count - 1);
			return FObjects[Index];
		}

		public void set_Objects(int Index, object Value)
		{
			CheckIndex(Index, Count - 1);
			FObjects[Index] = Value;
		}

		public int Add(string S) => AddObject(S, null);

		public void Append(string S) => Add(S);

		public virtual int AddObject(string S, object O)
		{
			InsertItem(Count, S, O);
			return Count - 1;
		}

		public virtual void Insert(int Index, string S)
		{
			CheckIndex(Index, Count);
			InsertItem(Index, S, null);
		}

		protected virtual void InsertItem(int Index, string S, object O)
		{
			FStrings.Insert(Index, S ?? "");
			FObjects.Insert(Index, O);
		}

		public virtual void Delete(int Index)
		{
			CheckIndex(Index, Count - 1);
			FStrings.RemoveAt(Index);
			FObjects.RemoveAt(Index);
		}

		public virtual void Clear()
		{
			FStrings.Clear();
			FObjects.Clear();
		}

		/// <summary>
		/// The counter is only kept here, and nothing reads it. In VCL the first BeginUpdate and
		/// the last EndUpdate call SetUpdateState, and TStringList holds back its change events
		/// while an update is running.
		/// </summary>
		public void BeginUpdate() => FUpdateCount++;

		public void EndUpdate() => FUpdateCount--;

		/// <summary>
		/// Compares ordinally and case-insensitively. VCL's TStrings uses AnsiCompareText, which
		/// follows the user's locale, so matches and order for non-ASCII text can differ from VCL.
		/// </summary>
		protected virtual int CompareStrings(string S1, string S2) => string.Compare(S1, S2, StringComparison.OrdinalIgnoreCase);

		public virtual void Move(int CurIndex, int NewIndex)
		{
			if (CurIndex == NewIndex) return;
			CheckIndex(CurIndex, Count - 1);
			CheckIndex(NewIndex, Count - 1);
			string S = FStrings[CurIndex];
			object O = FObjects[CurIndex];
			Delete(CurIndex);
			InsertItem(NewIndex, S, O);
		}

		/// <summary>
		/// The lines separated by commas; a line with a space, comma or quote is double-quoted with
		/// its quotes doubled. Setting splits at commas and blanks outside quotes.
		/// </summary>
		public string CommaText
		{
			get
			{
				StringBuilder B = new StringBuilder();
				for (int I = 0; I < Count; I++)
				{
					string S = FStrings[I];
					if (I > 0) B.Append(',');
					if (S.Length == 0 || S.IndexOfAny(new[] { ' ', ',', '"', '\t', '\r', '\n' }) >= 0 || S.Any(C => C < ' '))
						B.Append('"').Append(S.Replace("\"", "\"\"")).Append('"');
					else
						B.Append(S);
				}
				return B.ToString();
			}
			set
			{
				BeginUpdate();
				try
				{
					Clear();
					string T = value ?? "";
					int I = 0;
					while (I < T.Length && T[I] <= ' ') I++;
					while (I < T.Length)
					{
						StringBuilder Item = new StringBuilder();
						if (T[I] == '"')
						{
							I++;
							while (I < T.Length)
							{
								if (T[I] == '"')
								{
									if (I + 1 < T.Length && T[I + 1] == '"') { Item.Append('"'); I += 2; continue; }
									I++;
									break;
								}
								Item.Append(T[I++]);
							}
						}
						else
							while (I < T.Length && T[I] > ' ' && T[I] != ',') Item.Append(T[I++]);
						Add(Item.ToString());
						while (I < T.Length && T[I] <= ' ') I++;
						if (I < T.Length && T[I] == ',')
						{
							I++;
							while (I < T.Length && T[I] <= ' ') I++;
							if (I >= T.Length) Add("");
						}
					}
				}
				finally
				{
					EndUpdate();
				}
			}
		}

		public virtual int IndexOf(string S)
		{
			for (int I = 0; I < Count; I++)
				if (CompareStrings(FStrings[I], S) == 0) return I;
			return -1;
		}

		public int IndexOfObject(object AObject) => FObjects.IndexOf(AObject);

		public virtual void Assign(MarshalByRefObject Source)
		{
			if (Source is TStrings S)
			{
				BeginUpdate();
				try
				{
					Clear();
					for (int I = 0; I < S.Count; I++)
						AddObject(S.FStrings[I], S.FObjects[I]);
				}
				finally
				{
					EndUpdate();
				}
			}
			else
				TPersistentHelper.Assign(this, Source);
		}

		/// <summary>The lines, each ended by CRLF; setting splits at CR, LF or CRLF.</summary>
		public string Text
		{
			get
			{
				StringBuilder B = new StringBuilder();
				foreach (string S in FStrings) B.Append(S).Append("\r\n");
				return B.ToString();
			}
			set
			{
				BeginUpdate();
				try
				{
					Clear();
					string T = value ?? "";
					int Start = 0;
					for (int I = 0; I < T.Length; I++)
					{
						if (T[I] != '\r' && T[I] != '\n') continue;
						Add(T.Substring(Start, I - Start));
						if (T[I] == '\r' && I + 1 < T.Length && T[I + 1] == '\n') I++;
						Start = I + 1;
					}
					if (Start < T.Length) Add(T.Substring(Start));
				}
				finally
				{
					EndUpdate();
				}
			}
		}

		public virtual void LoadFromStream(TStream Stream)
		{
			byte[] Buffer = new byte[Stream.Size - Stream.Position];
			Stream.ReadBuffer(Buffer, Buffer.Length);
			Text = Borland.Delphi.System.Unit.StringOf(Buffer);
		}

		public virtual void SaveToStream(TStream Stream)
		{
			byte[] Buffer = Borland.Delphi.System.Unit.BytesOf(Text);
			Stream.WriteBuffer(Buffer, Buffer.Length);
		}

		public void LoadFromFile(string FileName)
		{
			TFileStream Stream = new TFileStream(FileName, Borland.Vcl.SysUtils.Unit.fmOpenRead);
			try
			{
				LoadFromStream(Stream);
			}
			finally
			{
				Stream.Free();
			}
		}

		public void SaveToFile(string FileName)
		{
			TFileStream Stream = new TFileStream(FileName, Unit.fmCreate);
			try
			{
				SaveToStream(Stream);
			}
			finally
			{
				Stream.Free();
			}
		}

		public virtual void Dispose()
		{
		}

		public void Free() => Dispose();
	}

	/// <summary>TStrings with sorting, duplicate handling and binary search.</summary>
	public class TStringList : TStrings
	{
		bool FSorted;
		bool FCaseSensitive;

		public TDuplicates Duplicates { get; set; } = TDuplicates.dupIgnore;

		public bool CaseSensitive
		{
			get => FCaseSensitive;
			set
			{
				FCaseSensitive = value;
				if (FSorted) Sort();
			}
		}

		public bool Sorted
		{
			get => FSorted;
			set
			{
				if (value && !FSorted) Sort();
				FSorted = value;
			}
		}

		/// <summary>
		/// Both cases compare ordinally. VCL's TStringList uses the locale-aware AnsiCompareStr and
		/// AnsiCompareText, so with CaseSensitive set, "B" sorts before "a" here, while VCL puts
		/// "a" first.
		/// </summary>
		protected override int CompareStrings(string S1, string S2) =>
			FCaseSensitive ? string.CompareOrdinal(S1, S2) : string.Compare(S1, S2, StringComparison.OrdinalIgnoreCase);

		/// <summary>
		/// Binary search of a sorted list: Index is the first match, or where S would go. With
		/// duplicates accepted, any of the equal items may be given.
		/// </summary>
		public bool Find(string S, ref int Index)
		{
			bool Result = false;
			int L = 0, H = Count - 1;
			while (L <= H)
			{
				int I = (L + H) >> 1;
				int C = CompareStrings(FStrings[I], S);
				if (C < 0)
					L = I + 1;
				else
				{
					H = I - 1;
					if (C == 0)
					{
						Result = true;
						if (Duplicates != TDuplicates.dupAccept) L = I;
					}
				}
			}
			Index = L;
			return Result;
		}

		public override int AddObject(string S, object O)
		{
			if (!FSorted) return base.AddObject(S, O);
			int Index = 0;
			if (Find(S, ref Index))
			{
				if (Duplicates == TDuplicates.dupIgnore) return Index;
				if (Duplicates == TDuplicates.dupError) throw new EStringListError("String list does not allow duplicates");
			}
			InsertItem(Index, S, O);
			return Index;
		}

		public override void Insert(int Index, string S)
		{
			if (FSorted) throw new EStringListError("Operation not allowed on sorted list");
			base.Insert(Index, S);
		}

		public override int IndexOf(string S)
		{
			if (!FSorted) return base.IndexOf(S);
			int Index = 0;
			return Find(S, ref Index) ? Index : -1;
		}

		/// <summary>
		/// The index tie-break makes this a stable sort, so equal strings keep their order. VCL's
		/// TStringList sorts with QuickSort, which makes no such promise.
		/// </summary>
		public void Sort()
		{
			int[] Order = new int[Count];
			for (int I = 0; I < Order.Length; I++) Order[I] = I;
			string[] Keys = FStrings.ToArray();
			Array.Sort(Order, (A, B) => { int C = CompareStrings(Keys[A], Keys[B]); return C != 0 ? C : A.CompareTo(B); });
			object[] Objects = FObjects.ToArray();
			for (int I = 0; I < Order.Length; I++)
			{
				FStrings[I] = Keys[Order[I]];
				FObjects[I] = Objects[Order[I]];
			}
		}
	}

	public partial class Unit
	{
		public const ushort fmCreate = 0xFFFF;
	}

	/// <summary>A byte stream with Delphi's Read/Write/Position/Size.</summary>
	public abstract partial class TStream : MarshalByRefObject, IDisposable
	{
		public abstract long Position { get; set; }

		public abstract long Size { get; set; }

		public abstract int Read(byte[] Buffer, int Offset, int Count);

		public abstract int Write(byte[] Buffer, int Offset, int Count);

		public int Read(ref byte[] Buffer, int Count) => Read(Buffer, 0, Count);

		public int Write(byte[] Buffer, int Count) => Write(Buffer, 0, Count);

		public int Read(ref byte[] Buffer, ushort Count) => Read(Buffer, 0, Count);

		public int Read(ref ushort Buffer, int Count)
		{
			byte[] B = new byte[2];
			int N = Read(B, 0, Math.Min(Count, 2));
			Buffer = BitConverter.ToUInt16(B, 0);
			return N;
		}

		public int Read(ref uint Buffer, int Count)
		{
			byte[] B = new byte[4];
			int N = Read(B, 0, Math.Min(Count, 4));
			Buffer = BitConverter.ToUInt32(B, 0);
			return N;
		}

		public int Read(ref AnsiChar Buffer, int Count)
		{
			byte[] B = new byte[1];
			int N = Read(B, 0, Math.Min(Count, 1));
			Buffer = (AnsiChar)B[0];
			return N;
		}

		public int Write(byte[] Buffer, ushort Count) => Write(Buffer, 0, Count);

		public int Write(ushort Buffer, int Count) => Write(BitConverter.GetBytes(Buffer), 0, Math.Min(Count, 2));

		public int Write(uint Buffer, int Count) => Write(BitConverter.GetBytes(Buffer), 0, Math.Min(Count, 4));

		public int Write(AnsiChar Buffer, int Count) => Write(new[] { Buffer.Value }, 0, Math.Min(Count, 1));

		/// <summary>Copies Count bytes from Source's position; 0 copies all of Source from its start.</summary>
		public long CopyFrom(TStream Source, long Count)
		{
			if (Count == 0)
			{
				Source.Position = 0;
				Count = Source.Size;
			}
			byte[] B = new byte[Count];
			Source.ReadBuffer(B, (int)Count);
			WriteBuffer(B, (int)Count);
			return Count;
		}

		public void ReadBuffer(byte[] Buffer, int Count)
		{
			if (Read(Buffer, 0, Count) != Count) throw new EReadError("Stream read error");
		}

		public void WriteBuffer(byte[] Buffer, int Count)
		{
			if (Write(Buffer, 0, Count) != Count) throw new EWriteError("Stream write error");
		}

		public virtual void Dispose()
		{
		}

		public void Free() => Dispose();
	}

	public class EReadError : Exception
	{
		public EReadError(string Msg) : base(Msg)
		{
		}
	}

	public class EWriteError : Exception
	{
		public EWriteError(string Msg) : base(Msg)
		{
		}
	}

	/// <summary>A TStream over a .NET stream.</summary>
	public class THandleStream : TStream
	{
		protected global::System.IO.Stream FStream;

		public override long Position
		{
			get => FStream.Position;
			set => FStream.Position = value;
		}

		public override long Size
		{
			get => FStream.Length;
			set => FStream.SetLength(value);
		}

		public override int Read(byte[] Buffer, int Offset, int Count)
		{
			int Total = 0, N;
			while (Total < Count && (N = FStream.Read(Buffer, Offset + Total, Count - Total)) > 0) Total += N;
			return Total;
		}

		public override int Write(byte[] Buffer, int Offset, int Count)
		{
			FStream.Write(Buffer, Offset, Count);
			return Count;
		}

		public override void Dispose() => FStream?.Dispose();
	}

	/// <summary>
	/// A file opened by Delphi's mode: fmCreate (0xFFFF) creates or empties it; otherwise the low
	/// bits choose read (0), write (1) or read/write (2) access.
	/// </summary>
	public class TFileStream : THandleStream
	{
		public TFileStream(string FileName, int Mode)
		{
			// Every file opens with FileShare.ReadWrite, whatever share bits Mode carries. VCL's
			// TFileStream takes the share mode from Mode's fmShare flags, so fmShareExclusive or
			// fmShareDenyWrite lock nothing here.
			global::System.IO.FileShare Share = global::System.IO.FileShare.ReadWrite;
			try
			{
				if ((Mode & 0xFFFF) == Unit.fmCreate)
					FStream = new global::System.IO.FileStream(FileName, global::System.IO.FileMode.Create, global::System.IO.FileAccess.ReadWrite, Share);
				else
				{
					global::System.IO.FileAccess Access = (Mode & 3) == 0 ? global::System.IO.FileAccess.Read
						: (Mode & 3) == 1 ? global::System.IO.FileAccess.Write : global::System.IO.FileAccess.ReadWrite;
					FStream = new global::System.IO.FileStream(FileName, global::System.IO.FileMode.Open, Access, Share);
				}
			}
			catch (global::System.IO.IOException E)
			{
				// A failed fmCreate also comes out as EFOpenError here; VCL's TFileStream raises
				// EFCreateError ("Cannot create file") in that case.
				throw new EFOpenError(string.Format("Cannot open file \"{0}\". {1}", FileName, E.Message));
			}
			catch (UnauthorizedAccessException E)
			{
				throw new EFOpenError(string.Format("Cannot open file \"{0}\". {1}", FileName, E.Message));
			}
		}

		public TFileStream(string FileName, ushort Mode) : this(FileName, (int)Mode)
		{
		}
	}

	public class EFOpenError : Exception
	{
		public EFOpenError(string Msg) : base(Msg)
		{
		}
	}
}

namespace Borland.Vcl.Classes
{
	using System.ComponentModel;
	using System.Reflection;
	using System.Runtime.CompilerServices;

	public delegate void TNotifyEvent(object Sender);
	public delegate void TGetChildProc(Component Child);
	public delegate void TGetStrProc(string S);
	public delegate void TStreamProc(TStream Stream);

	public enum TOperation { opInsert, opRemove }

	/// <summary>The keys and mouse buttons held: bit 1 &lt;&lt; ordinal, in VCL's order.</summary>
	[Flags]
	public enum TShiftState { ssShift = 1, ssAlt = 2, ssCtrl = 4, ssLeft = 8, ssRight = 16, ssMiddle = 32, ssDouble = 64 }

	/// <summary>TComponentState: bit 1 &lt;&lt; ordinal, in VCL's order.</summary>
	[Flags]
	public enum TComponentState
	{
		csLoading = 1, csReading = 2, csWriting = 4, csDestroying = 8, csDesigning = 16, csAncestor = 32,
		csUpdating = 64, csFixups = 128, csFreeNotification = 256, csInline = 512, csDesignInstance = 1024,
		Loading = csLoading, Designing = csDesigning
	}

	/// <summary>A component that sits in a parent (a control).</summary>
	public interface IComponentParent
	{
		void SetParentComponent(Component Value);
	}

	/// <summary>TComponent's virtual hooks, which the callers' components implement.</summary>
	public interface IComponentHooks
	{
		Component GetChildOwner();
		Component GetChildParent();
		void GetChildren(TGetChildProc Proc, Component Root);
		void Loaded();
		void Notification(Component AComponent, TOperation Operation);
		void PaletteCreated();
		void ReadState(TReader Reader);
		void SetChildOrder(Component Child, int Order);
		void SetName(string NewName);
		void Updated();
		void Updating();
		void ValidateContainer(Component AComponent);
		void ValidateInsert(Component AComponent);
		void ValidateRename(Component AComponent, string CurName, string NewName);
		void WriteState(TWriter Writer);
	}

	public class EComponentError : Exception
	{
		public EComponentError(string Msg) : base(Msg)
		{
		}
	}

	/// <summary>An action; the components' ExecuteAction/UpdateAction take one.</summary>
	public class TBasicAction : Component
	{
		/// <summary>class of TBasicAction: the actions that RegisterActions takes.</summary>
		public class BasicActionRef : ClassReference
		{
		}

		/// <summary>Carries the action out; true when someone did (TCustomAction overrides).</summary>
		public virtual bool Execute() => false;

		/// <summary>Updates the action's state; true when someone did (TCustomAction overrides).</summary>
		public virtual bool Update() => false;
	}

	/// <summary>
	/// TComponent's methods over System.ComponentModel.Component: Owner, Name, Components,
	/// ComponentState and Tag live per instance in a side table; the virtuals run through
	/// IComponentHooks where the component implements it.
	/// </summary>
	public static class TComponentHelper
	{
		class Data
		{
			public Component Owner;
			public string Name = "";
			public object Tag;
			public TComponentState State;
			public readonly List<Component> Components = new List<Component>();
			public readonly List<Component> FreeNotifies = new List<Component>();
		}

		static readonly ConditionalWeakTable<Component, Data> Table = new ConditionalWeakTable<Component, Data>();

		static Data Of(Component Self) => Table.GetValue(Self, C => new Data());

		public static void Create(Component Self, Component AOwner)
		{
			Self.Disposed += (Sender, Args) => HandleDisposed(Self, Sender, Args);
			if (AOwner != null) InsertComponent(AOwner, Self);
		}

		/// <summary>Creates a component of the class with its (Owner) constructor.</summary>
		public static Component Create(ClassReference AClass, Component AOwner) =>
			(Component)Activator.CreateInstance(AClass.InstanceType, AOwner);

		/// <summary>
		/// The end of a component (Component.Dispose raises Disposed): its free notifications get
		/// opRemove, it frees what it owns and leaves its owner.
		/// </summary>
		public static void HandleDisposed(Component Self, object Sender, EventArgs Args)
		{
			Data D = Of(Self);
			Destroying(Self);
			foreach (Component C in D.FreeNotifies.ToArray())
			{
				Of(C).FreeNotifies.Remove(Self);
				Notify(C, Self, TOperation.opRemove);
			}
			D.FreeNotifies.Clear();
			DestroyComponents(Self);
			if (D.Owner != null) RemoveComponent(D.Owner, Self);
		}

		public static Component get_Owner(Component Self) => Self == null ? null : Of(Self).Owner;

		public static string get_Name(Component Self) => Of(Self).Name;

		public static int get_ComponentCount(Component Self) => Of(Self).Components.Count;

		public static Component get_Components(Component Self, int Index)
		{
			List<Component> L = Of(Self).Components;
			if (Index < 0 || Index >= L.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index));
			return L[Index];
		}

		public static TComponentState get_ComponentState(Component Self) => Of(Self).State;

		public static object GetTag(Component Self) => Of(Self).Tag;

		public static void SetTag(Component Self, object Value) => Of(Self).Tag = Value;

		public static Component FindComponent(Component Self, string AName)
		{
			if (string.IsNullOrEmpty(AName)) return null;
			foreach (Component C in Of(Self).Components)
				if (string.Equals(Of(C).Name, AName, StringComparison.OrdinalIgnoreCase)) return C;
			return null;
		}

		/// <summary>Sends a notification to the component's own hook, or to the default when it has none.</summary>
		public static void Notify(Component Target, Component AComponent, TOperation Operation)
		{
			if (Target is IComponentHooks H)
				H.Notification(AComponent, Operation);
			else
				Notification(Target, AComponent, Operation);
		}

		/// <summary>The default: drop a removed component's free notification, and tell every owned component.</summary>
		public static void Notification(Component Self, Component AComponent, TOperation Operation)
		{
			if (Operation == TOperation.opRemove && AComponent != null) Of(Self).FreeNotifies.Remove(AComponent);
			// Owned components are told in list order, first to last; VCL's
			// TComponent.Notification walks its Components from last to first.
			foreach (Component C in Of(Self).Components.ToArray())
				Notify(C, AComponent, Operation);
		}

		public static void InsertComponent(Component Self, Component AComponent)
		{
			// The name clash is checked directly. VCL's InsertComponent calls the owner's virtual
			// ValidateRename instead, so an owner's override of ValidateRename is not consulted
			// when a component joins here.
			CheckUniqueName(AComponent, get_Name(AComponent), Self);
			Data D = Of(AComponent);
			if (D.Owner != null) RemoveComponent(D.Owner, AComponent);
			Of(Self).Components.Add(AComponent);
			D.Owner = Self;
			if ((Of(Self).State & TComponentState.csDesigning) != 0) D.State |= TComponentState.csDesigning;
			Notify(Self, AComponent, TOperation.opInsert);
		}

		public static void RemoveComponent(Component Self, Component AComponent)
		{
			Notify(Self, AComponent, TOperation.opRemove);
			Of(Self).Components.Remove(AComponent);
			Of(AComponent).Owner = null;
		}

		/// <summary>
		/// Links the two components both ways whatever their owners. VCL's FreeNotification adds
		/// the two-way link only when Self has no owner or the two components have different
		/// owners; otherwise it only sets csFreeNotification.
		/// </summary>
		public static void FreeNotification(Component Self, Component AComponent)
		{
			if (AComponent == null || AComponent == Self) return;
			if (!Of(Self).FreeNotifies.Contains(AComponent)) Of(Self).FreeNotifies.Add(AComponent);
			if (!Of(AComponent).FreeNotifies.Contains(Self)) Of(AComponent).FreeNotifies.Add(Self);
			Of(Self).State |= TComponentState.csFreeNotification;
		}

		public static void RemoveFreeNotification(Component Self, Component AComponent)
		{
			Of(Self).FreeNotifies.Remove(AComponent);
			if (AComponent != null) Of(AComponent).FreeNotifies.Remove(Self);
		}

		public static void DestroyComponents(Component Self)
		{
			List<Component> L = Of(Self).Components;
			while (L.Count > 0)
			{
				Component C = L[L.Count - 1];
				// Each owned component leaves through RemoveComponent, which sends opRemove to the
				// owner and to everything it owns. VCL's DestroyComponents does this only for
				// components flagged csFreeNotification (or when the owner is designing inline)
				// and otherwise removes them silently.
				RemoveComponent(Self, C);
				TObjectHelper.Free(C);
			}
		}

		/// <summary>
		/// Flags only this component. VCL's Destroying also calls Destroying on every owned
		/// component, so here an owned component carries csDestroying only once its own Dispose
		/// runs.
		/// </summary>
		public static void Destroying(Component Self) => Of(Self).State |= TComponentState.csDestroying;

		public static void Loaded(Component Self) => Of(Self).State &= ~TComponentState.csLoading;

		public static void SetState(Component Self, TComponentState Flags, bool Value)
		{
			if (Value) Of(Self).State |= Flags; else Of(Self).State &= ~Flags;
		}

		public static void SetDesigning(Component Self, bool Value, bool SetChildren)
		{
			SetState(Self, TComponentState.csDesigning, Value);
			if (SetChildren)
				foreach (Component C in Of(Self).Components) SetDesigning(C, Value, true);
		}

		public static void SetDesignInstance(Component Self, bool Value) => SetState(Self, TComponentState.csDesignInstance, Value);

		public static void SetInline(Component Self, bool Value) => SetState(Self, TComponentState.csInline, Value);

		public static void SetAncestor(Component Self, bool Value) => SetState(Self, TComponentState.csAncestor, Value);

		/// <summary>
		/// Does nothing; VCL's SetSubComponent adds or removes csSubComponent in ComponentStyle.
		/// </summary>
		public static void SetSubComponent(Component Self, bool IsSubComponent)
		{
		}

		public static void Updating(Component Self) => Of(Self).State |= TComponentState.csUpdating;

		public static void Updated(Component Self) => Of(Self).State &= ~TComponentState.csUpdating;

		/// <summary>
		/// Accepts any Unicode letter or digit through char.IsLetter and char.IsLetterOrDigit.
		/// Delphi's IsValidIdent accepts only ASCII letters, digits and underscores, so a name such
		/// as "Größe" passes here but is rejected in VCL.
		/// </summary>
		static bool IsValidIdent(string S)
		{
			if (string.IsNullOrEmpty(S) || !(char.IsLetter(S[0]) || S[0] == '_')) return false;
			foreach (char C in S)
				if (!(char.IsLetterOrDigit(C) || C == '_')) return false;
			return true;
		}

		/// <summary>A new name must be unique among the owner's components.</summary>
		static void CheckUniqueName(Component Self, string NewName, Component Owner)
		{
			if (string.IsNullOrEmpty(NewName) || Owner == null) return;
			Component Found = FindComponent(Owner, NewName);
			if (Found != null && Found != Self)
				throw new EComponentError(string.Format("A component named {0} already exists", NewName));
		}

		/// <summary>The default check of a new name: it must be unique among the owner's components.</summary>
		public static void ValidateRename(Component Self, Component AComponent, string CurName, string NewName)
		{
			if (AComponent != null && !string.Equals(CurName, NewName, StringComparison.OrdinalIgnoreCase))
				CheckUniqueName(AComponent, NewName, Self);
		}

		public static void ValidateInsert(Component Self, Component AComponent)
		{
		}

		public static void ValidateContainer(Component Self, Component AComponent)
		{
		}

		/// <summary>Renames the component: checks the identifier and asks the owner to validate it.</summary>
		public static void SetName(Component Self, string NewName)
		{
			if (get_Name(Self) == NewName) return;
			if (!string.IsNullOrEmpty(NewName) && !IsValidIdent(NewName))
				throw new EComponentError(string.Format("'{0}' is not a valid component name", NewName));
			Component Owner = get_Owner(Self);
			if (Owner is IComponentHooks H)
				H.ValidateRename(Self, get_Name(Self), NewName);
			else if (Owner != null)
				ValidateRename(Owner, Self, get_Name(Self), NewName);
			ChangeName(Self, NewName);
		}

		public static void ChangeName(Component Self, string NewName) => Of(Self).Name = NewName ?? "";

		public static void ChangeComponentName(Component Instance, string NewName) => ChangeName(Instance, NewName);

		public static string GetName(Component Self) => get_Name(Self);

		public static string GetNamePath(Component Self) => get_Name(Self);

		public static MarshalByRefObject GetOwner(Component Self) => get_Owner(Self);

		public static bool stored_Name(Component Self) => true;

		public static void DefineProperties(Component Self, TFiler Filer)
		{
		}

		public static void GetChildren(Component Self, TGetChildProc Proc, Component Root)
		{
		}

		public static Component GetChildOwner(Component Self) => null;

		/// <summary>
		/// Gives null; VCL's TComponent.GetChildParent returns the component itself.
		/// </summary>
		public static Component GetChildParent(Component Self) => null;

		public static Component GetParentComponent(Component Self) => null;

		public static bool HasParent(Component Self) => false;

		public static void SetParentComponent(Component Self, Component Value)
		{
		}

		/// <summary>Sets the parent of a component that has one (a control); others have none.</summary>
		public static void SetComponentParent(Component Instance, Component Parent)
		{
			if (Instance is IComponentParent C) C.SetParentComponent(Parent);
		}

		public static void SetChildOrder(Component Self, Component Child, int Order)
		{
		}

		public static void PaletteCreated(Component Self)
		{
		}

		/// <summary>
		/// Does nothing. VCL's TComponent.ReadState reads the component's properties and children
		/// through Reader.ReadData(Self); here, TReader.ReadComponent does that reading itself.
		/// </summary>
		public static void ReadState(Component Self, TReader Reader)
		{
		}

		/// <summary>
		/// Does nothing; VCL's TComponent.WriteState calls Writer.WriteData(Self).
		/// </summary>
		public static void WriteState(Component Self, TWriter Writer)
		{
		}

		/// <summary>
		/// Always false. VCL's TComponent.ExecuteAction calls Action.ExecuteTarget(Self) and
		/// returns true when Action.HandlesTarget(Self) holds.
		/// </summary>
		public static bool ExecuteAction(Component Self, TBasicAction Action) => false;

		/// <summary>
		/// Always false as well, where VCL calls UpdateTarget on an action that handles the
		/// component and returns true.
		/// </summary>
		public static bool UpdateAction(Component Self, TBasicAction Action) => false;

		public static bool IsImplementorOf(Component Self, object I) => false;

		public static bool ReferenceInterface(Component Self, object I, TOperation Operation) => false;

		public static TComponentSite GetSiteObject(Component Self) => null;

		/// <summary>COM registration: nothing is registered here.</summary>
		public static void UpdateRegistry(ClassReference Self, bool Register, string ClassID, string ProgID)
		{
		}
	}

	/// <summary>A list of object references.</summary>
	public class TList : IDisposable
	{
		readonly List<object> FItems = new List<object>();

		public int Count => FItems.Count;

		void CheckIndex(int Index)
		{
			if (Index < 0 || Index >= FItems.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index));
		}

		public object get_Items(int Index)
		{
			CheckIndex(Index);
			return FItems[Index];
		}

		public void set_Items(int Index, object Value)
		{
			CheckIndex(Index);
			FItems[Index] = Value;
		}

		public object this[int Index]
		{
			get => get_Items(Index);
			set => set_Items(Index, value);
		}

		public int Add(object Item)
		{
			FItems.Add(Item);
			return FItems.Count - 1;
		}

		public void Insert(int Index, object Item)
		{
			if (Index < 0 || Index > FItems.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index));
			FItems.Insert(Index, Item);
		}

		public void Delete(int Index)
		{
			CheckIndex(Index);
			FItems.RemoveAt(Index);
		}

		public int IndexOf(object Item) => FItems.IndexOf(Item);

		public void Move(int CurIndex, int NewIndex)
		{
			CheckIndex(CurIndex);
			CheckIndex(NewIndex);
			object Item = FItems[CurIndex];
			FItems.RemoveAt(CurIndex);
			FItems.Insert(NewIndex, Item);
		}

		public int Remove(object Item)
		{
			int Index = FItems.IndexOf(Item);
			if (Index >= 0) FItems.RemoveAt(Index);
			return Index;
		}

		public virtual void Clear() => FItems.Clear();

		public virtual void Dispose() => Clear();

		/// <summary>Reaches the most derived Dispose, which descendants redeclare.</summary>
		public void Free() => TObjectHelper.Free(this);
	}

	/// <summary>An item of a TCollection; setting Index moves it.</summary>
	public class TCollectionItem : MarshalByRefObject, IDisposable
	{
		TCollection FCollection;

		public TCollectionItem(TCollection Collection)
		{
			this.Collection = Collection;
		}

		[Browsable(false)]
		public TCollection Collection
		{
			get => FCollection;
			set
			{
				if (FCollection == value) return;
				FCollection?.RemoveItem(this);
				value?.InsertItem(this);
			}
		}

		internal void SetCollection(TCollection Value) => FCollection = Value;

		[Browsable(false)]
		public int Index
		{
			get => FCollection == null ? -1 : FCollection.IndexOfItem(this);
			set => FCollection?.MoveItem(this, value);
		}

		protected virtual string GetDisplayName() => GetType().Name;

		[Browsable(false)]
		public virtual string DisplayName => GetDisplayName();

		protected virtual void AssignTo(MarshalByRefObject Dest) => TPersistentHelper.AssignTo(this, Dest);

		protected virtual void DefineProperties(TFiler Filer)
		{
		}

		/// <summary>Lets the reader and writer reach the item's own data.</summary>
		internal void DefinePropertiesOf(TFiler Filer) => DefineProperties(Filer);

		public virtual void Assign(MarshalByRefObject Source)
		{
			if (Source is TCollectionItem I)
				I.AssignTo(this);
			else
				TPersistentHelper.Assign(this, Source);
		}

		/// <summary>The destructor: the item leaves its collection.</summary>
		public virtual void Destroy() => Collection = null;

		public void Dispose() => Destroy();

		public void Free() => Destroy();

		/// <summary>The class method ClassName on an item class.</summary>
		public static string ClassName(CollectionItemClass Self) => Self.InstanceType.Name;

		/// <summary>class of TCollectionItem: creates an item in a collection.</summary>
		public class CollectionItemClass : ClassReference
		{
			public CollectionItemClass()
			{
				FInstanceTypeHandle = typeof(TCollectionItem).TypeHandle;
			}

			public virtual object CreateInstance(TCollection Collection) =>
				Activator.CreateInstance(InstanceType, Collection);
		}
	}

	/// <summary>A list of TCollectionItem of one item class.</summary>
	public class TCollection : MarshalByRefObject, IDisposable
	{
		readonly List<TCollectionItem> FItems = new List<TCollectionItem>();
		readonly TCollectionItem.CollectionItemClass FItemClass;
		int FUpdateCount;

		public TCollection(TCollectionItem.CollectionItemClass ItemClass)
		{
			FItemClass = ItemClass;
		}

		[Browsable(false)]
		public TCollectionItem.CollectionItemClass ItemClass => FItemClass;

		public int Count => FItems.Count;

		internal int IndexOfItem(TCollectionItem Item) => FItems.IndexOf(Item);

		internal void InsertItem(TCollectionItem Item)
		{
			FItems.Add(Item);
			Item.SetCollection(this);
			Changed();
		}

		internal void RemoveItem(TCollectionItem Item)
		{
			FItems.Remove(Item);
			Item.SetCollection(null);
			Changed();
		}

		internal void MoveItem(TCollectionItem Item, int NewIndex)
		{
			int Old = FItems.IndexOf(Item);
			if (Old < 0 || Old == NewIndex) return;
			if (NewIndex < 0 || NewIndex >= FItems.Count) throw new EListError(string.Format("List index out of bounds ({0})", NewIndex));
			FItems.RemoveAt(Old);
			FItems.Insert(NewIndex, Item);
			Changed();
		}

		public TCollectionItem Add() => (TCollectionItem)FItemClass.CreateInstance(this);

		public TCollectionItem get_Items(int Index)
		{
			if (Index < 0 || Index >= FItems.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index));
			return FItems[Index];
		}

		public void set_Items(int Index, TCollectionItem Value) => get_Items(Index).Assign(Value);

		public TCollectionItem this[int Index]
		{
			get => get_Items(Index);
			set => set_Items(Index, value);
		}

		public void Delete(int Index) => get_Items(Index).Free();

		public void Clear()
		{
			BeginUpdate();
			try
			{
				while (FItems.Count > 0) FItems[FItems.Count - 1].Free();
			}
			finally
			{
				EndUpdate();
			}
		}

		public void BeginUpdate() => FUpdateCount++;

		public void EndUpdate()
		{
			FUpdateCount--;
			Changed();
		}

		protected virtual void Update(TCollectionItem Item)
		{
		}

		void Changed()
		{
			if (FUpdateCount == 0) Update(null);
		}

		protected internal virtual MarshalByRefObject GetOwner() => null;

		public virtual void Assign(MarshalByRefObject Source)
		{
			if (!(Source is TCollection S))
			{
				TPersistentHelper.Assign(this, Source);
				return;
			}
			BeginUpdate();
			try
			{
				Clear();
				for (int I = 0; I < S.Count; I++) Add().Assign(S[I]);
			}
			finally
			{
				EndUpdate();
			}
		}

		public virtual void Dispose() => Clear();

		public void Free() => Dispose();

		/// <summary>class of TCollection: creates a collection of an item class.</summary>
		public class CollectionClass : ClassReference
		{
			public static CollectionClass Instance = new CollectionClass();

			public CollectionClass()
			{
				FInstanceTypeHandle = typeof(TCollection).TypeHandle;
			}

			public virtual object CreateInstance(TCollectionItem.CollectionItemClass ItemClass) =>
				Activator.CreateInstance(InstanceType, ItemClass);
		}
	}

	/// <summary>A stream in memory.</summary>
	public class TMemoryStream : THandleStream
	{
		public TMemoryStream()
		{
			FStream = new global::System.IO.MemoryStream();
		}

		public void Clear() => FStream.SetLength(0);

		public byte[] ToArray() => ((global::System.IO.MemoryStream)FStream).ToArray();
	}

	public partial class Unit
	{
		static readonly Dictionary<string, ClassReference> Classes = new Dictionary<string, ClassReference>(StringComparer.OrdinalIgnoreCase);

		public static void RegisterClass(ClassReference AClass) => Classes[AClass.InstanceType.Name] = AClass;

		/// <summary>A registered class, else a component class of that name in the loaded assemblies.</summary>
		public static ClassReference GetClass(string AClassName)
		{
			ClassReference Result;
			if (AClassName == null) return null;
			if (Classes.TryGetValue(AClassName, out Result)) return Result;
			// Falls back to scanning every loaded assembly, in load order, for a
			// MarshalByRefObject type of that name, ignoring case, and takes the first one found.
			// VCL's GetClass finds only classes given to RegisterClass and returns nil for any
			// other.
			foreach (Assembly A in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] Types;
				try
				{
					Types = A.GetTypes();
				}
				catch (ReflectionTypeLoadException E)
				{
					Types = E.Types;
				}
				foreach (Type T in Types)
					if (T != null && string.Equals(T.Name, AClassName, StringComparison.OrdinalIgnoreCase) && typeof(MarshalByRefObject).IsAssignableFrom(T))
						return ClassReference.Of(T);
			}
			return null;
		}

		public static ClassReference FindClass(string AClassName) =>
			GetClass(AClassName) ?? throw new EClassNotFound(string.Format("Class {0} not found", AClassName));

		/// <summary>The palette the design package fills: each page's component classes, in the order registered.</summary>
		public static readonly Dictionary<string, List<ClassReference>> RegisteredComponents = new Dictionary<string, List<ClassReference>>();

		/// <summary>The class groups: each class set by GroupDescendentsWith and the group class it joined.</summary>
		public static readonly Dictionary<ClassReference, ClassReference> ClassGroups = new Dictionary<ClassReference, ClassReference>();

		public static void RegisterComponents(string Page, Type[] Classes) =>
			RegisterComponents(Page, global::System.Array.ConvertAll(Classes, ClassReference.Of));

		public static void RegisterComponents(string Page, ClassReference[] Classes)
		{
			if (!RegisteredComponents.TryGetValue(Page, out List<ClassReference> L)) RegisteredComponents[Page] = L = new List<ClassReference>();
			foreach (ClassReference C in Classes)
				if (!L.Contains(C)) L.Add(C);
		}

		public static void GroupDescendentsWith(ClassReference AClass, ClassReference AClassGroup) => ClassGroups[AClass] = AClassGroup;
	}

	public class EClassNotFound : Exception
	{
		public EClassNotFound(string Msg) : base(Msg)
		{
		}
	}
}

namespace Borland.Vcl.Classes
{
	using System.ComponentModel;
	using System.Globalization;
	using System.Linq;
	using System.Reflection;
	using System.Text;

	/// <summary>
	/// The published properties of a class, as streaming sees them: public instance properties
	/// that are not [Browsable(false)] and either can be set or hold a persistent object (a list,
	/// a collection or a sub-object), base class first.
	/// </summary>
	public static class TPublished
	{
		public static List<PropertyInfo> Properties(Type T)
		{
			List<Type> Chain = new List<Type>();
			for (Type B = T; B != null && B != typeof(Component) && B != typeof(MarshalByRefObject) && B != typeof(object); B = B.BaseType) Chain.Insert(0, B);
			List<PropertyInfo> Result = new List<PropertyInfo>();
			foreach (Type B in Chain)
				foreach (PropertyInfo P in B.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).OrderBy(P => P.MetadataToken))
				{
					if (P.GetIndexParameters().Length > 0 || P.GetGetMethod() == null) continue;
					BrowsableAttribute Br = (BrowsableAttribute)Attribute.GetCustomAttribute(P, typeof(BrowsableAttribute));
					if (Br != null && !Br.Browsable) continue;
					if (P.GetSetMethod() == null && !IsPersistent(P.PropertyType)) continue;
					int Old = Result.FindIndex(R => R.Name == P.Name);
					if (Old >= 0) Result[Old] = T.GetProperty(P.Name, BindingFlags.Public | BindingFlags.Instance, null, P.PropertyType, Type.EmptyTypes, null) ?? P;
					else Result.Add(P);
				}
			return Result;
		}

		/// <summary>An object that is streamed inside its owner: not a component, not a value.</summary>
		public static bool IsPersistent(Type T) => typeof(MarshalByRefObject).IsAssignableFrom(T) && !typeof(Component).IsAssignableFrom(T);

		public static PropertyInfo Find(Type T, string Name) => Properties(T).FirstOrDefault(P => string.Equals(P.Name, Name, StringComparison.OrdinalIgnoreCase));

		public static bool IsStored(object Instance, PropertyInfo P)
		{
			MethodInfo M = Instance.GetType().GetMethod("stored_" + P.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
			return M == null || M.ReturnType != typeof(bool) || (bool)M.Invoke(Instance, null);
		}

		/// <summary>A value type that converts to and from int (colours, charsets, help contexts).</summary>
		public static MethodInfo Conversion(Type From, Type To) =>
			From.GetMethods(BindingFlags.Public | BindingFlags.Static).Concat(To.GetMethods(BindingFlags.Public | BindingFlags.Static))
				.FirstOrDefault(M => (M.Name == "op_Implicit" || M.Name == "op_Explicit") && M.ReturnType == To && M.GetParameters().Length == 1 && M.GetParameters()[0].ParameterType == From);
	}

	/// <summary>Writes components in the text form format: object Name: TClass, Prop = value, end.</summary>
	public class TWriter : TFiler
	{
		readonly StringBuilder FText = new StringBuilder();
		string FIndent = "";
		Component FRoot;
		readonly List<object> FWriting = new List<object>();

		public string Text => FText.ToString();

		void Line(string S) => FText.Append(FIndent).Append(S).Append("\r\n");

		public static string QuoteString(string S)
		{
			if (string.IsNullOrEmpty(S)) return "''";
			StringBuilder B = new StringBuilder();
			bool InQuote = false;
			foreach (char C in S)
			{
				if (C >= ' ' && C < 127)
				{
					if (!InQuote) { B.Append('\''); InQuote = true; }
					B.Append(C == '\'' ? "''" : C.ToString());
				}
				else
				{
					if (InQuote) { B.Append('\''); InQuote = false; }
					B.Append('#').Append(((int)C).ToString(CultureInfo.InvariantCulture));
				}
			}
			if (InQuote) B.Append('\'');
			return B.ToString();
		}

		public void WriteRootComponent(Component Root)
		{
			FRoot = Root;
			WriteComponent(Root);
		}

		void WriteComponent(Component C)
		{
			string Name = TComponentHelper.get_Name(C);
			Line("object " + (Name != "" ? Name + ": " : "") + C.GetType().Name);
			FIndent += "  ";
			TComponentHelper.SetState(C, TComponentState.csWriting, true);
			try
			{
				WriteProperties(C, "");
				(C as ILanguageNotifier)?.DefineProperties(this);
			}
			finally
			{
				TComponentHelper.SetState(C, TComponentState.csWriting, false);
			}
			// Owned components are written only one level deep, flat under the root in ownership
			// order. VCL's writer walks GetChildren instead, which nests controls under their
			// parents.
			if (C == FRoot)
				for (int I = 0; I < TComponentHelper.get_ComponentCount(C); I++) WriteComponent(TComponentHelper.get_Components(C, I));
			FIndent = FIndent.Substring(2);
			Line("end");
		}

		void WriteProperties(object Instance, string Prefix)
		{
			foreach (PropertyInfo P in TPublished.Properties(Instance.GetType()))
			{
				object Value;
				try
				{
					if (!TPublished.IsStored(Instance, P)) continue;
					Value = P.GetValue(Instance, null);
				}
				catch (Exception)
				{
					continue;
				}
				if (Value == null) continue;
				DefaultValueAttribute D = (DefaultValueAttribute)Attribute.GetCustomAttribute(P, typeof(DefaultValueAttribute));
				if (D != null && D.Value != null && ValueText(D.Value, P.PropertyType) == ValueText(Value, P.PropertyType)) continue;
				string Name = Prefix + P.Name;
				if (Value is TStrings S)
				{
					if (S.Count == 0) continue;
					Line(Name + ".Strings = (");
					for (int I = 0; I < S.Count; I++) Line("  " + QuoteString(S[I]) + (I == S.Count - 1 ? ")" : ""));
				}
				else if (Value is TCollection Col)
				{
					if (Col.Count == 0) { Line(Name + " = <>"); continue; }
					Line(Name + " = <");
					FIndent += "  ";
					for (int I = 0; I < Col.Count; I++)
					{
						Line("item");
						FIndent += "  ";
						WriteProperties(Col[I], "");
						Col[I].DefinePropertiesOf(this);
						FIndent = FIndent.Substring(2);
						Line(I == Col.Count - 1 ? "end>" : "end");
					}
					FIndent = FIndent.Substring(2);
				}
				else if (Value is Delegate Dl)
				{
					// Only the root's own handlers are bound by name: the framework's internal
					// handlers (a control's font watching its changes) are not.
					if (Dl.Target == FRoot && FRoot != null && Dl.Method.DeclaringType.Assembly != typeof(TWriter).Assembly) Line(Name + " = " + Dl.Method.Name);
				}
				else if (Value is Component Ref)
				{
					string RefName = TComponentHelper.get_Name(Ref);
					Component RefOwner = TComponentHelper.get_Owner(Ref);
					if (RefName != "" && (RefOwner == FRoot || Ref == FRoot)) Line(Name + " = " + RefName);
					// A component of another form is named through that form.
					else if (RefName != "" && RefOwner != null && TComponentHelper.get_Name(RefOwner) != "") Line(Name + " = " + TComponentHelper.get_Name(RefOwner) + "." + RefName);
				}
				else if (TPublished.IsPersistent(P.PropertyType) || TPublished.IsPersistent(Value.GetType()))
				{
					if (FWriting.Contains(Value)) continue;
					FWriting.Add(Value);
					WriteProperties(Value, Name + ".");
					FWriting.Remove(Value);
				}
				else
				{
					string Text = ValueText(Value, P.PropertyType);
					if (Text != null) Line(Name + " = " + Text);
				}
			}
		}

		static string ValueText(object Value, Type T)
		{
			if (Value is string S) return QuoteString(S);
			if (Value is bool B) return B ? "True" : "False";
			if (Value is char C) return QuoteString(C.ToString());
			if (Value is Enum E)
			{
				Type ET = E.GetType();
				if (!Attribute.IsDefined(ET, typeof(FlagsAttribute))) return Enum.GetName(ET, E) ?? Convert.ToInt64(E).ToString(CultureInfo.InvariantCulture);
				long Bits = Convert.ToInt64(E);
				List<string> Names = new List<string>();
				foreach (FieldInfo F in ET.GetFields(BindingFlags.Public | BindingFlags.Static).OrderBy(F => F.MetadataToken))
				{
					long Bit = Convert.ToInt64(F.GetValue(null));
					if (Bit != 0 && (Bit & (Bit - 1)) == 0 && (Bits & Bit) != 0)
					{
						Names.Add(F.Name);
						Bits &= ~Bit;
					}
				}
				return "[" + string.Join(", ", Names) + "]";
			}
			if (Value is double || Value is float || Value is decimal) return Convert.ToDouble(Value).ToString("R", CultureInfo.InvariantCulture);
			if (Value is IConvertible && Value.GetType().IsPrimitive) return Convert.ToInt64(Value).ToString(CultureInfo.InvariantCulture);
			if (Value.GetType().IsValueType)
			{
				MethodInfo M = TPublished.Conversion(Value.GetType(), typeof(int));
				if (M != null) return ((int)M.Invoke(null, new[] { Value })).ToString(CultureInfo.InvariantCulture);
			}
			return null;
		}

		/// <summary>A component's own data: written as hex bytes when it has any.</summary>
		public override void DefineBinaryProperty(string Name, TStreamProc ReadData, TStreamProc WriteData, bool HasData)
		{
			if (!HasData || WriteData == null) return;
			TMemoryStream M = new TMemoryStream();
			WriteData(M);
			byte[] Bytes = M.ToArray();
			Line(Name + " = {");
			for (int I = 0; I < Bytes.Length; I += 32)
				Line("  " + BitConverter.ToString(Bytes, I, Math.Min(32, Bytes.Length - I)).Replace("-", "") + (I + 32 >= Bytes.Length ? "}" : ""));
			if (Bytes.Length == 0) Line("  }");
		}
	}

	/// <summary>Reads the text form format back: creates the components, sets the properties, binds the events.</summary>
	public class TReader : TFiler
	{
		readonly string FText;
		int FPos;
		Component FRoot;
		Component FOwner;
		string FPropName;
		bool FHandled;
		byte[] FBinary;
		readonly List<Component> FLoaded = new List<Component>();
		readonly List<Action> FFixups = new List<Action>();

		/// <summary>References to a component of another form ("Form.Component") whose form is not
		/// there yet: tried again after each form is read, dropped once set.</summary>
		static readonly List<Func<bool>> GlobalFixups = new List<Func<bool>>();

		/// <summary>
		/// Parses text form data held in a string. VCL's TReader reads the binary form from a
		/// stream, whereas TStream.ReadComponent here hands the reader text.
		/// </summary>
		public TReader(string Text)
		{
			FText = Text ?? "";
		}

		EReadError Error(string Msg) => new EReadError(Msg);

		void SkipBlanks()
		{
			while (FPos < FText.Length && char.IsWhiteSpace(FText[FPos])) FPos++;
		}

		char Peek()
		{
			SkipBlanks();
			return FPos < FText.Length ? FText[FPos] : '\0';
		}

		void Expect(char C)
		{
			if (Peek() != C) throw Error(string.Format("'{0}' expected at {1}", C, FPos));
			FPos++;
		}

		string Ident()
		{
			SkipBlanks();
			int Start = FPos;
			while (FPos < FText.Length && (char.IsLetterOrDigit(FText[FPos]) || FText[FPos] == '_' || FText[FPos] == '.')) FPos++;
			if (FPos == Start) throw Error(string.Format("Identifier expected at {0}", Start));
			return FText.Substring(Start, FPos - Start);
		}

		bool IsIdent(string Word)
		{
			SkipBlanks();
			return string.Compare(FText, FPos, Word, 0, Word.Length, StringComparison.OrdinalIgnoreCase) == 0
				&& (FPos + Word.Length >= FText.Length || !char.IsLetterOrDigit(FText[FPos + Word.Length]));
		}

		/// <summary>'text' and #nn pieces: touching ('a'#13'b') or joined by + across lines.</summary>
		string StringValue()
		{
			StringBuilder B = new StringBuilder();
			Peek();
			do
				while (FPos < FText.Length && (FText[FPos] == '\'' || FText[FPos] == '#')) ReadPiece(B);
			while (JoinedByPlus());
			return B.ToString();
		}

		void ReadPiece(StringBuilder B)
		{
			if (FText[FPos++] == '#')
			{
				int Start = FPos;
				while (FPos < FText.Length && char.IsDigit(FText[FPos])) FPos++;
				B.Append((char)int.Parse(FText.Substring(Start, FPos - Start), CultureInfo.InvariantCulture));
				return;
			}
			while (true)
			{
				if (FPos >= FText.Length) throw Error("Unterminated string");
				if (FText[FPos] == '\'')
				{
					if (FPos + 1 < FText.Length && FText[FPos + 1] == '\'') { B.Append('\''); FPos += 2; continue; }
					FPos++;
					return;
				}
				B.Append(FText[FPos++]);
			}
		}

		/// <summary>Moves past a + when a string piece follows it.</summary>
		bool JoinedByPlus()
		{
			int Save = FPos;
			if (Peek() == '+')
			{
				FPos++;
				char N = Peek();
				if (N == '\'' || N == '#') return true;
			}
			FPos = Save;
			return false;
		}

		/// <summary>A parsed value: string, long, double, bool, identifier, set, list, collection or bytes.</summary>
		class Ident_ { public string Name; }
		class Set_ { public List<string> Names = new List<string>(); }
		class Collection_ { public List<List<KeyValuePair<string, object>>> Items = new List<List<KeyValuePair<string, object>>>(); }

		object Value()
		{
			char C = Peek();
			if (C == '\'' || C == '#') return StringValue();
			if (C == '-' || C == '$' || char.IsDigit(C))
			{
				int Start = FPos;
				FPos++;
				while (FPos < FText.Length && (char.IsLetterOrDigit(FText[FPos]) || FText[FPos] == '.' || ((FText[FPos] == '-' || FText[FPos] == '+') && char.ToUpperInvariant(FText[FPos - 1]) == 'E'))) FPos++;
				string N = FText.Substring(Start, FPos - Start);
				if (N.StartsWith("$")) return long.Parse(N.Substring(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
				if (N.IndexOfAny(new[] { '.', 'E', 'e' }) >= 0) return double.Parse(N, CultureInfo.InvariantCulture);
				return long.Parse(N, CultureInfo.InvariantCulture);
			}
			if (C == '[')
			{
				FPos++;
				Set_ S = new Set_();
				while (Peek() != ']')
				{
					S.Names.Add(Ident());
					if (Peek() == ',') FPos++;
				}
				FPos++;
				return S;
			}
			if (C == '(')
			{
				FPos++;
				List<object> L = new List<object>();
				while (Peek() != ')') L.Add(Value());
				FPos++;
				return L;
			}
			if (C == '{')
			{
				FPos++;
				StringBuilder H = new StringBuilder();
				while (FPos < FText.Length && FText[FPos] != '}')
				{
					if (!char.IsWhiteSpace(FText[FPos])) H.Append(FText[FPos]);
					FPos++;
				}
				FPos++;
				byte[] Bytes = new byte[H.Length / 2];
				for (int I = 0; I < Bytes.Length; I++) Bytes[I] = byte.Parse(H.ToString(I * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
				return Bytes;
			}
			if (C == '<')
			{
				FPos++;
				Collection_ Col = new Collection_();
				while (Peek() != '>')
				{
					if (!IsIdent("item")) throw Error("'item' expected");
					Ident();
					List<KeyValuePair<string, object>> Props = new List<KeyValuePair<string, object>>();
					while (!IsIdent("end"))
					{
						string Name = Ident();
						Expect('=');
						Props.Add(new KeyValuePair<string, object>(Name, Value()));
					}
					Ident();
					Col.Items.Add(Props);
				}
				FPos++;
				return Col;
			}
			string Id = Ident();
			if (string.Equals(Id, "True", StringComparison.OrdinalIgnoreCase)) return true;
			if (string.Equals(Id, "False", StringComparison.OrdinalIgnoreCase)) return false;
			return new Ident_ { Name = Id };
		}

		/// <summary>
		/// Reads one component: into Instance when one is given (the root), else into a new object
		/// of the named class. Loaded runs on each component read once the whole tree is in.
		/// </summary>
		public Component ReadRootComponent(Component Instance)
		{
			FRoot = Instance;
			FOwner = Instance == null ? null : TComponentHelper.get_Owner(Instance);
			Component Result = ReadComponent(Instance, null);
			foreach (Action F in FFixups) F();
			foreach (Component C in FLoaded)
				if (C is IComponentHooks H) H.Loaded(); else TComponentHelper.Loaded(C);
			GlobalFixups.RemoveAll(F => F());
			return Result;
		}

		/// <summary>"Form.Component": the component of that name on the first existing form of that name.</summary>
		static Component FindGlobalComponent(string Name)
		{
			int Dot = Name.IndexOf('.');
			for (int I = 0; Dot > 0 && I < Forms.Unit.Screen.FormCount; I++)
				if (Forms.Unit.Screen.get_Forms(I) is Component Form && string.Equals(TComponentHelper.get_Name(Form), Name.Substring(0, Dot), StringComparison.OrdinalIgnoreCase))
					return TComponentHelper.FindComponent(Form, Name.Substring(Dot + 1));
			return null;
		}

		Component ReadComponent(Component Instance, Component Parent)
		{
			// "inherited" and "inline" are read like "object", so a new component is created.
			// VCL's reader finds the existing component of that name, made by the ancestor, and
			// updates it.
			if (IsIdent("object") || IsIdent("inherited") || IsIdent("inline")) Ident();
			else throw Error("'object' expected");
			string Name = Ident(), ClassName = Name;
			if (Peek() == ':') { FPos++; ClassName = Ident(); }
			else Name = "";
			if (Instance == null)
			{
				ClassReference Class = Unit.GetClass(ClassName);
				if (Class == null) throw new EClassNotFound(string.Format("Class {0} not found", ClassName));
				Component Owner = FRoot ?? FOwner;
				Instance = (Component)(Class.InstanceType.GetConstructor(new[] { typeof(Component) }) != null
					? Activator.CreateInstance(Class.InstanceType, Owner) : Activator.CreateInstance(Class.InstanceType));
				if (FRoot == null) FRoot = Instance;
				if (Name != "")
				{
					TComponentHelper.ChangeName(Instance, Name);
					FieldInfo F = FRoot == Instance ? null : FRoot.GetType().GetField(Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
					if (F != null && F.FieldType.IsInstanceOfType(Instance)) F.SetValue(FRoot, Instance);
				}
				if (Parent != null && Instance is IComponentParent CP)
					CP.SetParentComponent(Parent);
				else if (Parent != null)
				{
					PropertyInfo P = Instance.GetType().GetProperty("Parent", BindingFlags.Public | BindingFlags.Instance);
					if (P != null && P.CanWrite && P.PropertyType.IsInstanceOfType(Parent)) P.SetValue(Instance, Parent, null);
				}
			}
			else if (Name != "" && TComponentHelper.get_Name(Instance) == "")
				TComponentHelper.ChangeName(Instance, Name);
			TComponentHelper.SetState(Instance, TComponentState.csLoading | TComponentState.csReading, true);
			FLoaded.Add(Instance);
			try
			{
				while (!IsIdent("end"))
				{
					if (IsIdent("object") || IsIdent("inherited") || IsIdent("inline"))
					{
						ReadComponent(null, Instance);
						continue;
					}
					string Prop = Ident();
					Expect('=');
					ReadProperty(Instance, Prop, Value());
				}
				Ident();
			}
			finally
			{
				TComponentHelper.SetState(Instance, TComponentState.csReading, false);
			}
			return Instance;
		}

		void ReadProperty(object Instance, string Path, object Value)
		{
			string Context = TObjectHelper.ClassName(Instance) + "." + Path;
			if (Value is byte[] Bytes && (Instance is ILanguageNotifier || Instance is TCollectionItem))
			{
				FPropName = Path;
				FHandled = false;
				FBinary = Bytes;
				if (Instance is TCollectionItem Item) Item.DefinePropertiesOf(this); else ((ILanguageNotifier)Instance).DefineProperties(this);
				if (FHandled) return;
			}
			string[] Parts = Path.Split('.');
			object Target = Instance;
			for (int I = 0; I < Parts.Length - 1; I++)
			{
				if (Target is TStrings && string.Equals(Parts[I + 1], "Strings", StringComparison.OrdinalIgnoreCase)) break;
				PropertyInfo Sub = TPublished.Find(Target.GetType(), Parts[I]);
				Target = Sub?.GetValue(Target, null) ?? throw Error(string.Format("Error reading {0}: Property {1} does not exist", Context, Parts[I]));
			}
			string Last = Parts[Parts.Length - 1];
			if (string.Equals(Last, "Strings", StringComparison.OrdinalIgnoreCase) && Parts.Length > 1)
			{
				PropertyInfo LP = TPublished.Find(Target.GetType(), Parts[Parts.Length - 2]);
				if (Target is TStrings || (LP != null && typeof(TStrings).IsAssignableFrom(LP.PropertyType)))
				{
					TStrings S = Target as TStrings ?? (TStrings)LP.GetValue(Target, null);
					S.Clear();
					foreach (object Item in (List<object>)Value) S.Add(Item as string ?? System.Convert.ToString(Item, CultureInfo.InvariantCulture));
					return;
				}
			}
			PropertyInfo P = TPublished.Find(Target.GetType(), Last);
			EventInfo Ev = P == null && Value is Ident_ Handler ? Target.GetType().GetEvent(Last, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) : null;
			if (Ev != null)
			{
				Ev.AddEventHandler(Target, MethodOfRoot(Ev.EventHandlerType, ((Ident_)Value).Name));
				return;
			}
			if (P == null) throw Error(string.Format("Error reading {0}: Property {1} does not exist", Context, Last));
			try
			{
				SetValue(Target, P, Value);
			}
			catch (Exception E) when (!(E is EReadError))
			{
				throw Error(string.Format("Error reading {0}: {1}", Context, (E is TargetInvocationException && E.InnerException != null ? E.InnerException : E).Message));
			}
		}

		void SetValue(object Target, PropertyInfo P, object Value)
		{
			Type T = P.PropertyType;
			if (Value is Collection_ Col)
			{
				TCollection C = (TCollection)P.GetValue(Target, null);
				C.Clear();
				foreach (List<KeyValuePair<string, object>> Item in Col.Items)
				{
					TCollectionItem New = C.Add();
					foreach (KeyValuePair<string, object> KV in Item) ReadProperty(New, KV.Key, KV.Value);
				}
				return;
			}
			if (typeof(Delegate).IsAssignableFrom(T))
			{
				P.SetValue(Target, MethodOfRoot(T, ((Ident_)Value).Name), null);
				return;
			}
			if (typeof(Component).IsAssignableFrom(T))
			{
				string RefName = ((Ident_)Value).Name;
				FFixups.Add(() =>
				{
					Component Ref = string.Equals(TComponentHelper.get_Name(FRoot), RefName, StringComparison.OrdinalIgnoreCase) ? FRoot : TComponentHelper.FindComponent(FRoot, RefName);
					// A component of another form is set when that form is there, else once it is read.
					if (Ref == null && (Ref = FindGlobalComponent(RefName)) == null && RefName.IndexOf('.') > 0)
					{
						GlobalFixups.Add(() =>
						{
							Component Other = FindGlobalComponent(RefName);
							if (Other != null) P.SetValue(Target, Other, null);
							return Other != null;
						});
						return;
					}
					if (Ref == null) throw Error(string.Format("Invalid property value: component {0} not found", RefName));
					P.SetValue(Target, Ref, null);
				});
				return;
			}
			P.SetValue(Target, Convert(Value, T), null);
		}

		/// <summary>An event binding: the root's method of that name.</summary>
		Delegate MethodOfRoot(Type T, string Method)
		{
			MethodInfo M = FRoot.GetType().GetMethod(Method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
			if (M == null) throw Error(string.Format("Method '{0}' not found in {1}", Method, FRoot.GetType().Name));
			return Delegate.CreateDelegate(T, FRoot, M);
		}

		object Convert(object Value, Type T)
		{
			if (T == typeof(string)) return Value as string ?? throw Error("Invalid property value");
			if (T == typeof(char)) return Value is string S && S.Length == 1 ? S[0] : throw Error("Invalid property value");
			if (T == typeof(bool)) return Value is bool B ? B : throw Error("Invalid property value");
			if (T == typeof(object)) return Value is long LV ? (object)(int)LV : Value is string || Value is bool ? Value : throw Error("Invalid property value");
			if (T.IsEnum)
			{
				if (Value is Set_ Set)
				{
					long Bits = 0;
					foreach (string Name in Set.Names) Bits |= System.Convert.ToInt64(Enum.Parse(T, Name, true));
					return Enum.ToObject(T, Bits);
				}
				if (Value is Ident_ Id) return Enum.Parse(T, Id.Name, true);
				if (Value is long L) return Enum.ToObject(T, L);
				throw Error("Invalid property value");
			}
			if (T == typeof(double) || T == typeof(float) || T == typeof(decimal)) return System.Convert.ChangeType(Value is long L2 ? (double)L2 : Value, T, CultureInfo.InvariantCulture);
			if (T.IsPrimitive) return System.Convert.ChangeType(Value is long L3 ? L3 : throw Error("Invalid property value"), T, CultureInfo.InvariantCulture);
			if (T.IsValueType && Value is long L4)
			{
				MethodInfo M = TPublished.Conversion(typeof(int), T);
				if (M != null) return M.Invoke(null, new object[] { (int)L4 });
			}
			throw Error("Invalid property value");
		}

		/// <summary>When the property being read is the one defined, hands its bytes to ReadData.</summary>
		public override void DefineBinaryProperty(string Name, TStreamProc ReadData, TStreamProc WriteData, bool HasData)
		{
			if (FHandled || !string.Equals(Name, FPropName, StringComparison.OrdinalIgnoreCase) || ReadData == null) return;
			TMemoryStream M = new TMemoryStream();
			M.Write(FBinary, FBinary.Length);
			M.Position = 0;
			ReadData(M);
			FHandled = true;
		}
	}

	public abstract partial class TStream
	{
		/// <summary>Writes the component, with what it owns when it is a root, as text form data.</summary>
		public void WriteComponent(Component Instance)
		{
			// Writes the text form. VCL's TStream.WriteComponent writes the binary form, which
			// starts with the TPF0 signature.
			TWriter Writer = new TWriter();
			Writer.WriteRootComponent(Instance);
			byte[] Bytes = Borland.Delphi.System.Unit.BytesOf(Writer.Text);
			WriteBuffer(Bytes, Bytes.Length);
		}

		/// <summary>Reads one component written by WriteComponent, into Instance or a new object.</summary>
		public Component ReadComponent(Component Instance)
		{
			// Reads the rest of the stream as text, then sets Position just past the first object
			// ... end block and its line breaks, so components written one after another can be
			// read back in turn. VCL reads a single binary component instead.
			long Start = Position;
			byte[] Bytes = new byte[Size - Start];
			Read(Bytes, 0, Bytes.Length);
			string Text = Borland.Delphi.System.Unit.StringOf(Bytes);
			int End = ComponentEnd(Text);
			Position = Start + End;
			return new TReader(Text.Substring(0, End)).ReadRootComponent(Instance);
		}

		/// <summary>Where the first object ... end block of the text ends (strings and data skipped).</summary>
		static int ComponentEnd(string Text)
		{
			int Depth = 0;
			for (int I = 0; I < Text.Length; I++)
			{
				char C = Text[I];
				if (C == '\'') { I = Text.IndexOf('\'', I + 1); if (I < 0) break; continue; }
				if (C == '{') { I = Text.IndexOf('}', I); if (I < 0) break; continue; }
				if (!char.IsLetter(C) || (I > 0 && (char.IsLetterOrDigit(Text[I - 1]) || Text[I - 1] == '_' || Text[I - 1] == '.'))) continue;
				int J = I;
				while (J < Text.Length && (char.IsLetterOrDigit(Text[J]) || Text[J] == '_')) J++;
				string Word = Text.Substring(I, J - I).ToLowerInvariant();
				if (Word == "object" || Word == "inherited" || Word == "inline" || Word == "item") Depth++;
				else if (Word == "end" && --Depth == 0)
				{
					while (J < Text.Length && (Text[J] == '\r' || Text[J] == '\n')) J++;
					return J;
				}
				I = J - 1;
			}
			return Text.Length;
		}
	}

	public partial class Unit
	{
		/// <summary>
		/// Reads a class's view, the text form data embedded as the resource "ClassName.dfm" of
		/// its assembly, into Instance; false when the class has none.
		/// </summary>
		public static bool InitInheritedComponent(Component Instance, Type RootAncestor)
		{
			// Reads only the resource of the instance's own class and ignores RootAncestor. VCL's
			// InitInheritedComponent reads each class's resource, ancestors first, from the class
			// just below RootAncestor down to the instance's class, and returns true if it found
			// any of them.
			Type T = Instance.GetType();
			global::System.IO.Stream S = T.Assembly.GetManifestResourceStream(T.Name + ".dfm");
			if (S == null) return false;
			using (global::System.IO.StreamReader R = new global::System.IO.StreamReader(S, Borland.Delphi.System.Unit.Ansi))
				new TReader(R.ReadToEnd()).ReadRootComponent(Instance);
			return true;
		}
	}
}
