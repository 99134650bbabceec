// Stand-in for VCL.NET's Borland.Vcl.Classes unit, written from this project's callers: string
// lists, streams and TPersistent's helper and hooks.
using System;
using System.Collections.Generic;
using System.Text;
using Borland.Delphi.System;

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

	/// <summary>Base of the component reader and writer.</summary>
	public class TFiler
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

		protected void InsertItem(int Index, string S, object O)
		{
			FStrings.Insert(Index, S ?? "");
			FObjects.Insert(Index, O);
		}

		public void Delete(int Index)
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

		public void BeginUpdate() => FUpdateCount++;

		public void EndUpdate() => FUpdateCount--;

		protected virtual int CompareStrings(string S1, string S2) => string.Compare(S1, S2, StringComparison.OrdinalIgnoreCase);

		public virtual int IndexOf(string S)
		{
			for (int I = 0; I < Count; I++)
				if (CompareStrings(FStrings[I], S) == 0) return I;
			return -1;
		}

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

		/// <summary>Files hold ANSI text: one byte a char, as Latin-1 maps them.</summary>
		protected static readonly Encoding Ansi = Encoding.GetEncoding(28591);

		public virtual void LoadFromStream(TStream Stream)
		{
			byte[] Buffer = new byte[Stream.Size - Stream.Position];
			Stream.ReadBuffer(Buffer, Buffer.Length);
			Text = Ansi.GetString(Buffer);
		}

		public virtual void SaveToStream(TStream Stream)
		{
			byte[] Buffer = Ansi.GetBytes(Text);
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
	public abstract class TStream : MarshalByRefObject, IDisposable
	{
		public abstract long Position { get; set; }

		public abstract long Size { get; set; }

		public abstract int Read(byte[] Buffer, int Offset, int Count);

		public abstract int Write(byte[] Buffer, int Offset, int Count);

		public int Read(ref byte[] Buffer, int Count) => Read(Buffer, 0, Count);

		public int Write(byte[] Buffer, int Count) => Write(Buffer, 0, Count);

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
