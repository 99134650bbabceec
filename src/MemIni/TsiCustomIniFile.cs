/*
 * Provides INI-style storage: an abstract base declares the string and section operations and
 * builds integer, boolean, date, time and float access on top of ReadString and WriteString, while
 * TsiMemIniFile keeps every section in memory. Its sorted FSections list maps each section name to
 * a TMemIniEntry holding lines of the form "Ident=Value". Content arrives from a file, stream or
 * string list through SetStrings. It reaches disk only when UpdateFile is called, and each method
 * that changes content sets FChanged along the way.
 */
using System;
using System.IO;
using System.ComponentModel;
using Borland.Vcl.FileCtrl;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl.Messages;
using Borland.Vcl.Variants;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;
using Borland.Vcl.Controls;
using Borland.Vcl.Forms;
using Borland.Vcl.Types;


namespace MemIni
{
	public abstract class TsiCustomIniFile
	{
		internal String FFileName;
		[Browsable(false)]
		public String FileName
		{
			get
			{
				return FFileName;
			}
		}
		public abstract String ReadString(String Section, String Ident, String Default);
		public abstract void WriteString(String Section, String Ident, String Value);
		public abstract void ReadSection(String Section, TStrings Strings);
		public abstract void ReadSections(TStrings Strings);
		public abstract void ReadSectionValues(String Section, TStrings Strings);
		public abstract void EraseSection(String Section);
		public abstract void DeleteKey(String Section, String Ident);
		public abstract void UpdateFile();
		public TsiCustomIniFile(String FileName)
		{
			FFileName = FileName;
		}
		/// <summary>
		/// True only when ReadSection yields at least one item, so a section header with no entries
		/// counts as absent.
		/// </summary>
		public bool SectionExists(String Section)
		{
			TStringList Strings = new TStringList();
			Strings.Sorted = true;
			Strings.Duplicates = TDuplicates.dupAccept;
			try
			{
				ReadSection(Section, Strings);
				return Strings.Count > 0;
			}
            finally
            {
				 Strings.Free();
			}
		}
		public virtual int ReadInteger(String Section, String Ident, int Default)
		{
			String IntStr = ReadString(Section, Ident, "");
			// Accepts C-style hex by rewriting the prefix to '$', which StrToIntDef parses as hex:
			// "0x1F" becomes "$1F" and gives 31. A missing key reads as "" and, like any
			// unparsable text, returns Default.
			if (IntStr.Length > 2 && IntStr[0] == '0' && (IntStr[1] == 'X' || IntStr[1] == 'x'))
				IntStr = "$" + IntStr.Substring(2);
			return Borland.Vcl.SysUtils.Unit.StrToIntDef(IntStr, Default);
		}
		public virtual void WriteInteger(String Section, String Ident, int Value)
		{
			WriteString(Section, Ident, Borland.Vcl.SysUtils.Unit.IntToStr(Value));
		}
		public virtual bool ReadBool(String Section, String Ident, bool Default)
		{
			// Default travels as 1 or 0, so a missing or non-numeric value returns it unchanged;
			// any nonzero integer, such as "2", reads as true.
			return ReadInteger(Section, Ident, (Default)?1:0) != 0;
		}
		public virtual void WriteBool(String Section, String Ident, bool Value)
		{
			WriteString(Section, Ident, (Value) ? "1" : "0");
		}
		public virtual TDateTime ReadDate(String Section, String Name, TDateTime Default)
		{
			// An empty or missing value, or text that StrToDate rejects with EConvertError, leaves
			// Default as the result; the date-time, float and time readers below follow the same
			// pattern.
			String DateStr = ReadString(Section, Name, "");
			TDateTime Result = Default;
			if (DateStr != "")
			{
				try
				{
					Result = Borland.Vcl.SysUtils.Unit.StrToDate(DateStr);
				}
				catch (EConvertError)
				{
				}
			}
			return Result;
		}
		public virtual TDateTime ReadDateTime(String Section, String Name, TDateTime Default)
		{
			String DateStr = ReadString(Section, Name, "");
			TDateTime Result = Default;
			if (DateStr != "")
			{
				try
				{
					Result = Borland.Vcl.SysUtils.Unit.StrToDateTime(DateStr);
				}
				catch (EConvertError)
				{
				}
			}
			return Result;
		}
		public virtual double ReadFloat(String Section, String Name, double Default)
		{
			String FloatStr = ReadString(Section, Name, "");
			double Result = Default;
			if (FloatStr != "")
			{
				try
				{
					Result = Borland.Vcl.SysUtils.Unit.StrToFloat(FloatStr);
				}
				catch (EConvertError)
				{
				}
			}
			return Result;
		}
		public virtual TDateTime ReadTime(String Section, String Name, TDateTime Default)
		{
			String TimeStr = ReadString(Section, Name, "");
			TDateTime Result = Default;
			if (TimeStr != "")
			{
				try
				{
					Result = Borland.Vcl.SysUtils.Unit.StrToTime(TimeStr);
				}
				catch (EConvertError)
				{
				}
			}
			return Result;
		}
		/// <summary>
		/// Each writer formats with the SysUtils routine paired with its reader above.
		/// </summary>
		public virtual void WriteDate(String Section, String Name, TDateTime Value)
		{
			WriteString(Section, Name, Borland.Vcl.SysUtils.Unit.DateToStr(Value));
		}
		public virtual void WriteDateTime(String Section, String Name, TDateTime Value)
		{
			WriteString(Section, Name, Borland.Vcl.SysUtils.Unit.DateTimeToStr(Value));
		}
		public virtual void WriteFloat(String Section, String Name, double Value)
		{
			WriteString(Section, Name, Borland.Vcl.SysUtils.Unit.FloatToStr(Value));
		}
		public virtual void WriteTime(String Section, String Name, TDateTime Value)
		{
			WriteString(Section, Name, Borland.Vcl.SysUtils.Unit.TimeToStr(Value));
		}
		public bool ValueExists(String Section, String Ident)
		{
			TStringList Strings = new TStringList();
			Strings.Sorted = true;
			Strings.Duplicates = TDuplicates.dupAccept;
			int Index = 0;
			try
			{
				ReadSection(Section, Strings);
				// Find does a binary search, which needs the list Sorted; it reports whether
				// ReadSection produced an item equal to Ident.
				return Strings.Find(Ident, ref Index);
			}
            finally
            {
				 Strings.Free();
			}
		}
	}
	public class TsiMemIniFile : TsiCustomIniFile, IDisposable
	{
		/// <summary>
		/// Sorted with dupIgnore so Find can locate section names by binary search; the list holds
		/// each TMemIniEntry object, and Clear, EraseSection and Dispose free them.
		/// </summary>
		internal TStringList FSections;
		/// <summary>
		/// Shadows the base field; the constructor and Rename set both, and UpdateFile saves to
		/// this one.
		/// </summary>
		internal String FFileName;
		internal bool FChanged;
		protected internal bool Disposed_ = false;
		/// <summary>
		/// Creates an empty entry list, stores it under the section name and marks the content
		/// changed; if AddObject throws, the new entry is freed.
		/// </summary>
		internal TMemIniEntry AddSection(String Section)
		{
			TMemIniEntry Result = new TMemIniEntry();
			try
			{
				FSections.AddObject(Section, Result);
				FChanged = true;
			}
			catch
			{
				Result.Free();
			}
			return Result;
		}
		internal void LoadValues()
		{
			// Reads the base FileName; with an empty name or no such file, the in-memory content
			// is emptied instead.
			if (FileName != @"" && Borland.Vcl.SysUtils.Unit.FileExists(FileName))
			{
				TStringList Strings = new TStringList();
				try
				{
					Strings.LoadFromFile(FileName);
					SetStrings(Strings);
				}
				finally
				{
					Strings.Free();
				}
			}
			else
				Clear();
		}
		public void LoadFromStream(TStream Stream)
		{
			Clear();
			TStringList Strings = new TStringList();
			try
			{
				Strings.LoadFromStream(Stream);
				SetStrings(Strings);
			}
			finally
			{
				Strings.Free();
			}
		}
		public void LoadFromFile(String AFileName)
		{
			// Opens the file read-only, parses it through LoadFromStream and frees the stream even
			// if parsing throws; FileName is left unchanged.
			TFileStream FileStream = new TFileStream(AFileName, Borland.Vcl.SysUtils.Unit.fmOpenRead);
			try
			{
				LoadFromStream(FileStream);
			}
			finally
			{
				FileStream.Free();
			}
		}
		public TsiMemIniFile(String FileName) : base(FileName)
		{
			FFileName = FileName;
			FSections = new TStringList();
			FSections.Sorted = true;
			FSections.Duplicates = TDuplicates.dupIgnore;
			FChanged = false;
			// LoadValues ends in SetStrings or Clear, both of which set FChanged, so a new
			// instance reports Changed as true despite the line above.
			LoadValues();
		}
		public virtual void Dispose()
		{
			// Disposed_ makes repeated calls do nothing.
			if (!Disposed_)
			{
				if (FSections != null)
					Clear();
				FSections.Free();
				Disposed_ = true;
			}
		}
		public void Free()
		{
			TObjectHelper.Free(this);
		}
		public void Clear()
		{
			int i;
			int iEnd;
			// Frees every entry object before emptying the list, and marks the content changed
			// even when the list was already empty.
			for (i = 0, iEnd =(FSections.Count)-1, i = i; i <=iEnd; i ++ )
				(FSections.get_Objects(i) as TMemIniEntry).Free();
			FSections.Clear();
			FChanged = true;
		}
		public override void DeleteKey(String Section, String Ident)
		{
			TMemIniEntry Entry;
			int iEntry = 0;
			int I = 0;
			// A missing section does nothing; once the section is found, FChanged is set whether
			// or not the key existed.
			if (FSections.Find(Section, ref iEntry))
			{
				Entry = FSections.get_Objects(iEntry) as TMemIniEntry;
				if (Entry.Find(Ident, ref I))
					Entry.Delete(I);
				FChanged = true;
			}
		}
		public override void EraseSection(String Section)
		{
			int I = 0;
			if (FSections.Find(Section, ref I))
			{
				(FSections.get_Objects(I) as TMemIniEntry).Free();
				FSections.Delete(I);
				FChanged = true;
			}
		}
		[Browsable(false)]
		public bool Changed
		{
			get
			{
				return FChanged;
			}
			set
			{
				FChanged = value;
			}
		}
		public void GetStrings(TStrings List)
		{
			List.BeginUpdate();
			try
			{
				int i;
				int iEnd;
				int j;
				int jEnd;
				TMemIniEntry Entry;
				// Emits sections in sorted order, not load order, each as "[Name]", then its
				// lines, then a blank line; List is appended to, not cleared.
				for (i = 0, iEnd =(FSections.Count)-1, i = i; i <=iEnd; i ++ )
				{
					List.Add(@"[" + FSections[i] + @"]");
					Entry = FSections.get_Objects(i) as TMemIniEntry;
					for (j = 0, jEnd =(Entry.Count)-1, j = j; j <=jEnd; j ++ )
						List.Add(Entry.get_Entries(j));
					List.Add("");
				}
			}
			finally
			{
				List.EndUpdate();
			}
		}
		public void SetStrings(TStrings List)
		{
			Clear();
			int I;
			int iEnd;
			TMemIniEntry Section = null;
			for (I = 0, iEnd =(List.Count)-1, I = I; I <=iEnd; I ++ )
			{
				String S = List[I];
				// Blank lines and lines starting with ';' are skipped. Lines are not trimmed, so "
				// [A]" counts as an ordinary line, and lines before the first header have no
				// section and are dropped.
				if (S != @"" && S[0] != ';')
				{
					// For "[Main]", Substring(1, 6 - 2) yields "Main"; "[]" yields an empty
					// section name.
					if (S[0] == '[' && S[S.Length - 1] == ']')
						Section = AddSection(S.Substring(1, S.Length - 2));
					else if (Section != null)
						Section.Add(S);
				}
			}
			FChanged = true;
		}
		public override void ReadSection(String Section, TStrings Strings)
		{
			Strings.BeginUpdate();
			int I = 0;
			TMemIniEntry Data;
			int iEnd;
			int i;
			try
			{
				// The target is cleared first, so an unknown section leaves it empty.
				Strings.Clear();
				if (FSections.Find(Section, ref I))
				{
					Data = FSections.get_Objects(I) as TMemIniEntry;
					for (i = 0, iEnd =(Data.Count)-1, i = i; i <=iEnd; i ++ )
						Strings.Add(Data[i]);
				}
			}
			finally
			{
				Strings.EndUpdate();
			}
		}
		public override void ReadSections(TStrings Strings)
		{
			// Assign replaces the target's contents with the section names in sorted order.
			Strings.Assign(FSections);
		}
		public override void ReadSectionValues(String Section, TStrings Strings)
		{
			Strings.BeginUpdate();
			int I = 0;
			TMemIniEntry Data;
			int iEnd;
			int i;
			try
			{
				Strings.Clear();
				if (FSections.Find(Section, ref I))
				{
					Data = FSections.get_Objects(I) as TMemIniEntry;
					for (i = 0, iEnd =(Data.Count)-1, i = i; i <=iEnd; i ++ )
						Strings.Add(Data.get_Values(i));
				}
			}
			finally
			{
				Strings.EndUpdate();
			}
		}
		public override String ReadString(String Section, String Ident, String Default)
		{
			TMemIniEntry Entry;
			int I = 0;
			if (FSections.Find(Section, ref I))
			{
				Entry = FSections.get_Objects(I) as TMemIniEntry;
				// The found line has the form "Ident=Value", so skipping Ident's length plus one
				// for '=' leaves the value: "Port=80" with Ident "Port" gives Substring(5), which
				// is "80". A null Ident counts as length zero.
				if (Entry.Find(Ident, ref I))
					return Entry.get_Entries(I).Substring(((Ident == null)?0:Ident.Length) + 1);
			}
			return Default;
		}
		public void Rename(String FileName, bool Reload)
		{
			FFileName = FileName;
			base.FFileName = FileName;
			// Reloading replaces the in-memory content with that of the new file, or empties it if
			// the file does not exist.
			if (Reload)
				LoadValues();
		}
		public override void UpdateFile()
		{
			TStringList List = new TStringList();
			try
			{
				GetStrings(List);
				List.SaveToFile(FFileName);
				// Reached only when SaveToFile succeeds, so a failed save leaves Changed as it
				// was.
				FChanged = false;
			}
			finally
			{
				List.Free();
			}
		}
		public override void WriteString(String Section, String Ident, String Value)
		{
			TMemIniEntry Data;
			int I = 0;
			// A missing section is created first, so writing never stops for lack of one.
			if (FSections.Find(Section, ref I))
				Data = FSections.get_Objects(I) as TMemIniEntry;
			else
				Data = AddSection(Section);
			String S = Ident + '=' + Value;
			// A matching line is deleted and the new one appended, so WriteString("Net", "Port",
			// "80") leaves "Port=80" in place of any earlier match.
			if (Data.Find(Ident, ref I))
				Data.Delete(I);
			Data.Add(S);
			FChanged = true;
		}
	}
}
