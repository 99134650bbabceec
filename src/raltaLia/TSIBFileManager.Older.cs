/*
 * Reads and writes a binary translation container that holds several TsiCustomLang components,
 * each paired by position with an owner class name. siList and Owners are parallel lists, so Add,
 * Remove and Move always change both at the same index. On disk the data is a zero-terminated
 * header, a 2-byte entry count, a 2-byte length plus the fixed-language text, then one record per
 * entry (2-byte name length, name bytes, 4-byte component offset), followed by the serialized
 * components. SaveToStream builds this layout, ReadStreamContent loads every entry, and
 * LoadFromStream copies a single owner's data into an existing component.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Forms;

namespace raltaLia
{
	public partial class TSIBFileManager : MarshalByRefObject, IDisposable, ILanguageNotifier
	{
		/// <summary>
		/// Mode values passed to TFileStream: the first opens files for ReadFileContent, the second
		/// for LoadFromFile, and the third for SaveToFile.
		/// </summary>
		private const ushort fmOpenReadShareDenyWrite = 0x0020;
		private const ushort fmOpenReadShareDenyNone = 0x0040;
		private const ushort fmCreateFile = 0xFFFF;

		/// <summary>
		/// Index is a position in Owners, which matches the same position in siList.
		/// </summary>
		internal string GetOwnerNames(int Index)
		{
			string Result;
			Result = Owners.get_Strings(Index);
			return Result;
		}

		internal TsiCustomLang GetsiComponents(int Index)
		{
			TsiCustomLang Result;
			Result = siList.get_Items(Index) as TsiCustomLang;
			return Result;
		}

		internal void SetOwnerNames(int Index, [In] string Value)
		{
			Owners.set_Strings(Index, Value);
		}

		internal void SetsiComponents(int Index, [In] TsiCustomLang Value)
		{
			siList.set_Items(Index, Value);
		}

		internal int GetCompCount()
		{
			int Result;
			Result = siList.Count;
			return Result;
		}

		internal void SetFixedLanguages([In] TStrings Value)
		{
			FFixedLanguages = Value;
		}

		/// <summary>
		/// Frees only components that have no owner, since owned components are left for their
		/// owner to free; the list is emptied either way.
		/// </summary>
		protected internal void ClearList()
		{
			int i;
			int stop;
			stop = siList.Count - 1;
			for (i = 0; i <= stop; i++)
			{
				if (Borland.Vcl.Classes.TComponentHelper.get_Owner(siList.get_Items(i) as Component) == null)
					TObjectHelper.Free(siList.get_Items(i) as Component);
			}

			siList.Clear();
		}

		/// <summary>
		/// Gets the size by serializing the component into a temporary memory stream and reading
		/// its length, so it counts the same bytes WriteComponent would put in a file.
		/// </summary>
		protected internal uint GetComponentSize([In] int Index)
		{
			uint Result = 0;
			TMemoryStream tmpS;
			tmpS = new TMemoryStream();
			try
			{
				tmpS.WriteComponent(siList.get_Items(Index) as TsiCustomLang);
				Result = (uint)((TStream)tmpS).Size;
			}
			finally
			{
				((TStream)tmpS).Free();
			}

			return Result;
		}

		/// <summary>
		/// Replaces the current contents with every entry in the stream; any header mismatch raises
		/// an exception after Clear has already run.
		/// </summary>
		protected internal void ReadStreamContent(TStream AStream)
		{
			string tmpStr = "";
			byte[] tmpArr = null;
			char tmpChr = default(char);
			uint nextOffset;
			ushort i = default(ushort), tmpNum = default(ushort);
			uint compOffset = default(uint);
			int j = default(int);
			TsiCustomLang sComp;
			Clear();
			// Builds the header one byte at a time up to and including the zero byte, so it can
			// match FSibHeader, whose text also ends in a zero character.
			while (AStream.Position < AStream.Size - 2)
			{
				AStream.Read(ref tmpChr, 1);
				tmpStr = tmpStr + (tmpChr);
				if ((int)tmpChr == 0)
					break;
			}

			if ((tmpStr == FSibHeader) != true)
				throw new Exception("Unrecognized stream format!");
			// i is the entry count that SaveToStream wrote; the next 2 bytes give the length of
			// the fixed-language text.
			AStream.Read(ref i, 2);
			AStream.Read(ref tmpNum, 2);
			if (tmpNum > 0)
			{
				Array.Resize(ref tmpArr, tmpNum);
				AStream.Read(ref tmpArr, tmpNum);
				tmpStr = Borland.Delphi.System.Unit.StringOf(tmpArr);
				// FFixedLanguages is sorted and ignores duplicates, so the loaded text may come
				// back reordered or with fewer lines.
				FFixedLanguages.Text = tmpStr;
			}
			else
				FFixedLanguages.Clear();
			// Each ReadComponent call leaves the stream inside the component data, so nextOffset
			// holds where the next name record starts; it is zero only for the first record, which
			// directly follows the fixed-language text.
			nextOffset = 0;
			int stop_ = i;
			for (j = 1; j <= stop_; j++)
			{
				tmpStr = "";
				if (nextOffset != 0)
					AStream.Position = ((long)nextOffset);
				AStream.Read(ref tmpNum, 2);
				Array.Resize(ref tmpArr, tmpNum);
				AStream.Read(ref tmpArr, tmpNum);
				tmpStr = Borland.Delphi.System.Unit.StringOf(tmpArr);
				Owners.Add(tmpStr);
				// Reads the component's absolute offset, remembers the position of the next
				// record, then jumps to the component data.
				AStream.Read(ref compOffset, 4);
				nextOffset = (uint)AStream.Position;
				AStream.Position = ((long)compOffset);
				sComp = AStream.ReadComponent(null) as TsiCustomLang;
				siList.Add(sComp);
			}

		}

		/// <summary>
		/// The file stays open only while ReadStreamContent runs and is released in the finally
		/// block even if reading fails.
		/// </summary>
		protected internal void ReadFileContent([In] string FileName)
		{
			TFileStream tmpStream;
			tmpStream = new TFileStream(FileName, fmOpenReadShareDenyWrite);
			try
			{
				ReadStreamContent(tmpStream);
			}
			finally
			{
				((TStream)tmpStream).Free();
			}

		}

		/// <summary>
		/// Makes a deep copy: each component is written to a memory stream and read back as a new
		/// instance, so the destination owns components separate from the source's.
		/// </summary>
		protected internal virtual void AssignTo(MarshalByRefObject Dest)
		{
			if (Dest is TSIBFileManager)
			{
				{
					TMemoryStream VirtualDFMStream;
					int i;
					TSIBFileManager wDest=(TSIBFileManager)((Dest));
					VirtualDFMStream = new TMemoryStream();
					try
					{
						wDest.FSibHeader = FSibHeader;
						wDest.FFixedLanguages.Assign(FFixedLanguages);
						((TStrings)wDest.Owners).Assign((MarshalByRefObject)Owners);
						// Clears the destination's components before appending copies; its Owners
						// were already replaced by Assign on the line above, so both lists end up
						// with the same length.
						wDest.ClearList();
						TsiCustomLang sComp;
						int stop_ = siList.Count - 1;
						for (i = 0; i <= stop_; i++)
						{
							((TStream)VirtualDFMStream).WriteComponent(siList.get_Items(i) as TsiCustomLang);
							((TStream)VirtualDFMStream).Position = 0;
							sComp = ((TStream)VirtualDFMStream).ReadComponent(null) as TsiCustomLang;
							wDest.siList.Add(sComp);
							VirtualDFMStream.Clear();
						}

					}
					finally
					{
						((TStream)VirtualDFMStream).Free();
					}
				}
			}
		}

		void ILanguageNotifier.AssignTo(MarshalByRefObject Dest)
		{
			AssignTo(Dest);
		}

		[Browsable(false)]
		public int CompCount
		{
			get
			{
				return GetCompCount();
			}
		}

		/// <summary>
		/// Exposed under the name siComponents; reads and writes go straight to siList without
		/// touching Owners.
		/// </summary>
		[IndexerName("siComponents")]
		[Browsable(false)]
		public TsiCustomLang this[int Index]
		{
			get
			{
				return GetsiComponents(Index);
			}
			[param: In]
			set
			{
				SetsiComponents(Index, value);
			}
		}

		public string get_OwnerNames(int Index)
		{
			return GetOwnerNames(Index);
		}

		public void set_OwnerNames(int Index, [In] string Value)
		{
			SetOwnerNames(Index, Value);
		}

		[Browsable(false)]
		public string SIBHeader
		{
			get
			{
				return FSibHeader;
			}
		}

		[Browsable(false)]
		public TStrings FixedLanguages
		{
			get
			{
				return FFixedLanguages;
			}
			[param: In]
			set
			{
				SetFixedLanguages(value);
			}
		}

///<summary> Clears Format DataList</summary>
		public void Clear()
		{
			// Owners is emptied before ClearList so that the two parallel lists stay the same
			// length.
			Owners.Clear();
			ClearList();
		}

///<summary> Removes a Component at Index from the Format DataList</summary>
///<param Name="Index"> index of component to remove</param>
		public void Remove([In] int Index)
		{
			// Frees the component only when it has no owner, then deletes the entry from both
			// lists so that later indexes stay aligned.
			if (Borland.Vcl.Classes.TComponentHelper.get_Owner(siList.get_Items(Index) as TsiCustomLang) == null)
				(siList.get_Items(Index) as TsiCustomLang).Free();
			siList.Delete(Index);
			Owners.Delete(Index);
		}

///<summary> Adds a Component into the Format DataList</summary>
///<param Name="AComp"> component to add</param>
		public int Add([In] TsiCustomLang AComp)
		{
			int Result;
			// Components without an owner are always appended under an empty owner name, so
			// several of them can coexist.
			if (Borland.Vcl.Classes.TComponentHelper.get_Owner(AComp) == null)
			{
				siList.Add(AComp);
				Owners.Add("");
				return siList.Count - 1;
			}

			// An owned component is keyed by its owner's class name; a second component whose
			// owner has the same class replaces the stored one at that index instead of adding a
			// new entry.
			Result = Owners.IndexOf(TObjectHelper.ClassName(TObjectHelper.ClassType(Borland.Vcl.Classes.TComponentHelper.get_Owner(AComp))));
			if (Result < 0)
			{
				siList.Add(AComp);
				Owners.Add(TObjectHelper.ClassName(TObjectHelper.ClassType(Borland.Vcl.Classes.TComponentHelper.get_Owner(AComp))));
			}
			else
			{
				siList.set_Items(Result, AComp);
			}

			return siList.Count - 1;
		}

///<summary> Moves the index of component data</summary>
///<param Name="FromIndex"> source index</param>
///<param Name="ToIndex"> destination index</param>
		public void Move([In] int FromIndex, [In] int ToIndex)
		{
			// Both lists move by the same indexes so each name stays paired with its component.
			siList.Move(FromIndex, ToIndex);
			Owners.Move(FromIndex, ToIndex);
		}

		public TSIBFileManager()
		{
			Borland.Vcl.Classes.TPersistentHelper.Create(this);
			Owners = new TStringList();
			siList = new TList();
			// Sorted with duplicates ignored, so adding a language that is already listed has no
			// effect.
			FFixedLanguages = new TStringList();
			(FFixedLanguages as TStringList).Sorted = true;
			(FFixedLanguages as TStringList).Duplicates = TDuplicates.dupIgnore;
			// The trailing zero character is part of the header; both readers compare against this
			// full string, terminator included.
			FSibHeader =  "SIB file: TsiLang binary translation data\0";
		}

		public TSIBFileManager([In] string AFileName, [In, DefaultParameterValue(default(SettingKind))] SettingKind NowriteMode) : 
				this()
		{
			// A missing file simply leaves the manager empty instead of raising an exception.
			if (SysUtils.Unit.FileExists(AFileName))
				ReadFileContent(AFileName);
		}

		public virtual void Dispose()
		{
			// Disposed_ makes repeated Dispose calls harmless; unowned components are freed before
			// the lists themselves.
			if (!Disposed_)
			{
				ClearList();
				siList.Free();
				((TStrings)Owners).Free();
				FFixedLanguages.Free();
				Disposed_ = true;
			}
		}

///<summary> Exports the Format DataList to Stream</summary>
///<param Name="AStream"> destination stream</param>
		public void SaveToStream(TStream AStream)
		{
			int i;
			ushort j_;
			uint k;
			string sTmp;
			byte[] s;
			uint[] Offset = null;
			uint[] cOffset = null;
			TsiLangDispatcher tsLD;
			// One slot per component: Offset records where each 4-byte placeholder sits, and
			// cOffset records where each component's data begins.
			Array.Resize(ref Offset, CompCount);
			Array.Resize(ref cOffset, CompCount);
			// Only FSibHeader.Length bytes are written, which includes the trailing zero that the
			// readers stop on.
			s = Borland.Delphi.System.Unit.BytesOf(FSibHeader);
			AStream.Write(s, FSibHeader.Length);
			j_ = (ushort)CompCount;
			AStream.Write(j_, 2);
			// The length is taken from the Text property, and SaveToStream then writes that same
			// text, so a reader knows how many bytes to take.
			j_ = (ushort)(FFixedLanguages.Text ?? "").Length;
			AStream.Write(j_, 2);
			FFixedLanguages.SaveToStream(AStream);
			int stop___ = siList.Count - 1;
			for (i = 0; i <= stop___; i++)
			{
				sTmp = get_OwnerNames(i);
				j_ = (ushort)(sTmp ?? "").Length;
				AStream.Write(j_, 2);
				if (!string.IsNullOrEmpty(sTmp))
				{
					s = Borland.Delphi.System.Unit.BytesOf(sTmp);
					AStream.Write(s, j_);
				}

				// A placeholder of zero is written now because the component's position is unknown
				// until every name record has been written; the third loop patches it.
				Offset[i] = (uint)AStream.Position;
				k = 0;
				AStream.Write(k, 4);
			}

			int stop____ = siList.Count - 1;
			for (i = 0; i <= stop____; i++)
			{
				cOffset[i] = (uint)AStream.Position;
				// The dispatcher reference is cleared while the component is serialized and
				// restored afterwards, so the stored data carries no dispatcher.
				tsLD = ((siList.get_Items(i) as TsiCustomLang)).FLangDispatcher;
				(siList.get_Items(i) as TsiCustomLang).FLangDispatcher = null;
				AStream.WriteComponent(siList.get_Items(i) as TsiCustomLang);
				(siList.get_Items(i) as TsiCustomLang).FLangDispatcher = tsLD;
			}

			int stop_____ = siList.Count - 1;
			// Seeks back to each placeholder and overwrites it with the real offset. For example,
			// the first record following the fixed-language text with a 6-character name has its
			// 4-byte offset at that record's start plus 8.
			for (i = 0; i <= stop_____; i++)
			{
				AStream.Position = (long)Offset[i];
				AStream.Write(cOffset[i], 4);
			}

			// Leaves the position one byte before the end of the stream rather than at the last
			// placeholder that was written.
			AStream.Position = AStream.Size - 1;
		}

///<summary> Exports the Format DataList to a file.</summary>
///<param Name="AFileName"> destination file path</param>
		public void SaveToFile([In] string AFileName)
		{
			TFileStream oStream;
			// The stream is freed in the finally block, so the file is closed even when
			// SaveToStream throws.
			oStream = new TFileStream(AFileName, fmCreateFile);
			try
			{
				SaveToStream(oStream);
			}
			finally
			{
				((TStream)oStream).Free();
			}
		}

///<summary> Reads a Component data from Stream</summary>
///<param Name="AComp"> destination component</param>
///<param Name="AOwnerClassName"> ownername of component</param>
///<param Name="AStream"> source stream</param>
		public void LoadFromStream([In] TsiCustomLang AComp, [In] string AOwnerClassName, TStream AStream)
		{
			int i;
			TStrings tsSLSrc, tsSLDest;
			TsiCustomLang sComp;
			TStringsType j;
			int k;
			ushort i_ = default(ushort), tmpNum = default(ushort);
			uint compOffset = default(uint);
			string tmpStr = "";
			byte[] tmpArr = null;
			char tmpChar = default(char);
			// Reads the same header as ReadStreamContent but does not clear the manager; only the
			// fixed languages are replaced.
			while (AStream.Position < AStream.Size - 2)
			{
				AStream.Read(ref tmpChar, 1);
				tmpStr = tmpStr + ((char)tmpChar);
				if ((int)tmpChar == 0)
					break;
			}

			if ((tmpStr == FSibHeader) != true)
				throw new Exception("Unrecognized stream format!");
			AStream.Read(ref i_, 2);
			AStream.Read(ref tmpNum, 2);
			if (tmpNum > 0)
			{
				Array.Resize(ref tmpArr, tmpNum);
				AStream.Read(ref tmpArr, tmpNum);
				tmpStr = Borland.Delphi.System.Unit.StringOf(tmpArr);
				FFixedLanguages.Text = tmpStr;
			}
			else
				FFixedLanguages.Clear();
			// Walks the name records in order without seeking, since no component data is read
			// until a match is found.
			int stop_ = i_;
			for (i = 1; i <= stop_; i++)
			{
				tmpStr = "";
				AStream.Read(ref tmpNum, 2);
				Array.Resize(ref tmpArr, tmpNum);
				AStream.Read(ref tmpArr, tmpNum);
				tmpStr = Borland.Delphi.System.Unit.StringOf(tmpArr);
				// The match is exact and case-sensitive; when nothing matches, AComp is left
				// unchanged apart from the fixed languages.
				if (string.CompareOrdinal(tmpStr, AOwnerClassName) == 0)
				{
					AStream.Read(ref compOffset, 4);
					// A temporary form owns the helper component, and the helper is built from the
					// class registered under AComp's class name; an unregistered class raises the
					// formatted exception.
					Forms.TForm AForm = new TForm(AComp);
					ClassReference FindClass = Borland.Vcl.Classes.Unit.GetClass(TsiCustomLang.ClassName(TObjectHelper.ClassType(AComp) as TsiCustomLang.ClassFactory));
					if (FindClass == null)
						throw Borland.Vcl.SysUtils.ExceptionHelper.CreateFmt(Borland.Delphi.System.Unit.GetClassReference(typeof(Exception).TypeHandle), Borland.Delphi.System.Unit.LoadResourceString(typeof(Unit), "raltaLia:SUnableToFindClass"), new object[]{
							TsiCustomLang.ClassName(TObjectHelper.ClassType(AComp) as TsiCustomLang.ClassFactory)});
					sComp = Borland.Vcl.Classes.TComponentHelper.Create(FindClass, AForm) as TsiCustomLang;
					try
					{
						AStream.Position = ((long)compOffset);
						// Both components are flagged as loading until the finally block, so the
						// flag is reset even if reading fails.
						sComp.FSIBLoading = true;
						AComp.FSIBLoading = true;
						sComp = AStream.ReadComponent(sComp) as TsiCustomLang;
						j = TStringsType.stCaptions;
						do
						{
							tsSLSrc = sComp.GetPropListByType(j);
							tsSLDest = AComp.GetPropListByType(j);
							if (tsSLDest != null && tsSLSrc != null)
								tsSLDest.Assign(tsSLSrc);
							// For the caption-through-hint lists and the font and charset lists,
							// the first line after index 0 that begins with the owner class name
							// plus LangDelim is moved to the top.
							if (j <= TStringsType.stHints || j == TStringsType.stFonts || j == TStringsType.stCharSets)
							{
								int stop___ = tsSLDest.Count - 1;
								for (k = 1; k <= stop___; k++)
								{
									if (SysUtils.Unit.AnsiPos(TObjectHelper.ClassName(TObjectHelper.ClassType(Borland.Vcl.Classes.TComponentHelper.get_Owner(AComp))) + (char)AComp.LangDelim, tsSLDest.get_Strings(k)) == 1)
									{
										tsSLDest.Move(k, 0);
										break;
									}
								}
							}

							// Advances to the next list type; the loop stops before
							// stCurrentSLangs, so that type and any after it are not copied.
							j = (TStringsType)(byte)((byte)j + 1);
						}
						while (!(j == TStringsType.stCurrentSLangs));
						// Language names are taken as a whole, while extended translations are
						// rebuilt item by item, copying identifier, property type and values.
						AComp.LangNames = sComp.LangNames;
						AComp.ExtendedTranslations.Clear();
						int stop____ = sComp.ExtendedTranslations.Count - 1;
						for (k = 0; k <= stop____; k++)
						{
							TsiExtendedItem tmpEI;
							tmpEI = AComp.ExtendedTranslations.Add();
							tmpEI.Identifier = sComp.ExtendedTranslations[k].Identifier;
							tmpEI.PropertyType = sComp.ExtendedTranslations[k].PropertyType;
							tmpEI.Values = sComp.ExtendedTranslations[k].Values;
						}
					}
					finally
					{
						sComp.FSIBLoading = false;
						AComp.FSIBLoading = false;
					}

					break;
				}

				// For a non-matching name, the 4-byte offset is read only to move past it to the
				// next record.
				AStream.Read(ref compOffset, 4);
			}

		}

///<summary> Reads a Component data from a file</summary>
///<param Name="AComp"> destination component</param>
///<param Name="AOwnerClassName"> ownername of component</param>
///<param Name="AFileName"> file path</param>
		public void LoadFromFile([In] TsiCustomLang AComp, [In] string AOwnerClassName, [In] string AFileName)
		{
			TFileStream oStream;
			oStream = new TFileStream(AFileName, fmOpenReadShareDenyNone);
			try
			{
				LoadFromStream(AComp, AOwnerClassName, oStream);
			}
			finally
			{
				((TStream)oStream).Free();
			}
		}

///<summary> Reads Component data from a file</summary>
///<param Name="AFileName"> source file path</param>
		public void LoadAllFromFile([In] string AFileName)
		{
			Clear();
			ReadFileContent(AFileName);
		}

///<summary> Reads Component Property data from a file</summary>
///<param Name="PropType"> the property type data to read</param>
///<param Name="FileName"> source file path</param>
///<param Name="AComp"> destination component</param>
///<param Name="AOwnerClassName"> ownername of component</param>
		public void LoadPropFromFile(TStringsType PropType, [In] string FileName, [In] TsiCustomLang AComp, [In] string AOwnerClassName)
		{
			TsiCustomLang sComp;
			// The temporary component has the same class as AComp and is placed in AComp's owner,
			// so LoadFromFile can fill it fully before a single list is copied.
			sComp = (Borland.Vcl.Classes.TComponentHelper.Create(AComp.ClassType(), null) as TsiCustomLang);
			try
			{
				sComp.FSIBLoading = true;
				// AComp must have an owner for the temporary component to be inserted into it.
				Borland.Vcl.Classes.TComponentHelper.InsertComponent(Borland.Vcl.Classes.TComponentHelper.get_Owner(AComp), sComp);
				LoadFromFile(sComp, AOwnerClassName, FileName);
				TStrings tsSLSrc = sComp.GetPropListByType(PropType);
				TStrings tsSLDest = AComp.GetPropListByType(PropType);
				if (tsSLDest != null && tsSLSrc != null)
					tsSLDest.Assign(tsSLSrc);
			}
			finally
			{
				// The temporary copy is always freed, whether or not loading succeeded.
				sComp.Free();
			}

		}

		protected internal virtual void DefineProperties(TFiler Filer)
		{
			// These members forward to the Delphi helper classes so the manager exposes the usual
			// persistent and object methods.
			Borland.Vcl.Classes.TPersistentHelper.DefineProperties(this, Filer);
		}

		void ILanguageNotifier.DefineProperties(TFiler Filer)
		{
			DefineProperties(Filer);
		}

		protected internal virtual MarshalByRefObject GetOwner()
		{
			return Borland.Vcl.Classes.TPersistentHelper.GetOwner(this);
		}

		MarshalByRefObject ILanguageNotifier.GetOwner()
		{
			return GetOwner();
		}

		public virtual void Assign(MarshalByRefObject Source)
		{
			Borland.Vcl.Classes.TPersistentHelper.Assign(this, Source);
		}

		public virtual string GetNamePath()
		{
			return Borland.Vcl.Classes.TPersistentHelper.GetNamePath(this);
		}

		public virtual IDesignerNotify GetRootDesigner()
		{
			return Borland.Vcl.Classes.TPersistentHelper.GetRootDesigner(this);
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

		public static string ClassName(TSIBFileManagerClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		public static bool ClassNameIs(TSIBFileManagerClass Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[return: TAliasType(typeof(TClass))]
		public static ClassReference ClassParent(TSIBFileManagerClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}

		public static Type ClassInfo(TSIBFileManagerClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		public static bool InheritsFrom(TSIBFileManagerClass Self, ClassReference AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}

		public static System.Reflection.MemberInfo MethodAddress(TSIBFileManagerClass Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		public static string MethodName(TSIBFileManagerClass Self, System.Reflection.MemberInfo ACode)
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

		static TSIBFileManager()
		{
			// Ensures the unit's class constructor runs before this type is used.
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[CLSCompliant(false)]
		[ComVisible(false)]
		public partial class TSIBFileManagerClass : ClassReference
		{
			/// <summary>
			/// A class reference for TSIBFileManager, so instances can be created from the class
			/// rather than with new.
			/// </summary>
			public TSIBFileManagerClass()
			{
				FInstanceTypeHandle = typeof(TSIBFileManager).TypeHandle;
			}

			static TSIBFileManagerClass()
			{
				// A single shared Instance is created, and TSIBFileManager's static setup runs as
				// soon as the class reference type is initialized.
				Instance = new TSIBFileManagerClass();
				RuntimeHelpers.RunClassConstructor(typeof(TSIBFileManager).TypeHandle);
			}

			public virtual object CreateInstance()
			{
				return new TSIBFileManager();
			}

			/// <summary>
			/// Forwards to the file-name constructor, so a missing file yields an empty manager.
			/// </summary>
			public virtual object CreateWithFileName([In] string AFileName, [In, DefaultParameterValue(default(SettingKind))] SettingKind NowriteMode)
			{
				return new TSIBFileManager(AFileName, NowriteMode);
			}

		}

	}

}
