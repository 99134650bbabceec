/*
 * Keeps a set of TsiCustomLang components, each paired by index with an owner class name, along
 * with a sorted list of fixed languages and a comments file name, and reads or writes all of them
 * as one binary stream. SaveToStream writes a NUL-terminated header, the component count and the
 * fixed-language text. It then writes a table of owner names, each followed by a 4-byte offset
 * slot, then the component data, then seeks back to fill the slots, and ends with the comments
 * file name. ReadStreamContent follows each table offset to load every component into the list.
 * LoadFromStream instead looks for one owner name and merges only that entry's translations into
 * an existing component. Add, Remove and Move are written to keep siList and Owners aligned by
 * index.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.Forms;

namespace raltaLia
{
    public partial class TSIBFileManager : MarshalByRefObject, IDisposable, ILanguageNotifier
  {
      #region FileManager
    /// <summary>
    /// Owners runs parallel to siList, so the same Index names the owner class of
    /// siComponents[Index].
    /// </summary>
    internal string GetOwnerNames(int Index)
  {
    return ((TStrings) Owners).get_Strings(Index);
  }
  // ------------------------------------------------------
    internal TsiCustomLang GetsiComponents(int Index)
  {
   // The cast uses "as", so an item of another type comes back as null rather than throwing.
   return (siList.get_Items(Index) as TsiCustomLang);
  }
  // ------------------------------------------------------
    internal void SetOwnerNames(int Index, string Value) 
  {
    ((TStrings) Owners).set_Strings(Index, Value);
  }
  // ------------------------------------------------------
    internal void SetsiComponents(int Index, TsiCustomLang Value)
  {
    // Replaces the list slot only; the component previously at Index is not freed here, and Owners
    // is left unchanged.
    siList.set_Items(Index, Value);
  }

  // ------------------------------------------------------
    internal int GetCompCount()
  {
    return siList.Count;
  }
  // ------------------------------------------------------
    internal void SetFixedLanguages(TStrings Value)
  {
    // Copies the lines into the existing list instead of replacing it, so the sorted,
    // duplicate-ignoring settings from the constructor keep applying.
    FFixedLanguages.Assign(Value);
  }

  // ------------------------------------------------------
  protected internal void ClearList()
  {
    int i;
    // Only components with no owner are freed here; owned ones are just dropped from the list.
    // Owners is not touched, so callers that need both emptied use Clear.
    for (i= 0; i <= siList.Count - 1; i ++) {
      if(TComponentHelper.get_Owner(siList.get_Items(i) as TsiCustomLang) == null)
        (siList.get_Items(i) as TsiCustomLang).Free();
        }

    
    // объекты удалены щас просто убираем пустые указатели на них
    siList.Clear();
  }
  // ------------------------------------------------------
  protected internal uint GetComponentSize(int Index)
  {
    uint Result;
      // Measures a component by streaming it into a temporary memory stream and taking the byte
      // count, the same WriteComponent call SaveToStream uses.
      TMemoryStream ms = new TMemoryStream();
    try
    {
     ms.WriteComponent(siList.get_Items(Index) as TsiCustomLang);
     Result = (uint) ms.Size;
    }
    finally
    {
      ms.Free();
    }
    return Result;
  }
  // ------------------------------------------------------
  protected internal void ReadStreamContent(TStream AStream)
  {
    uint Offset;
    int i;
    TsiCustomLang _Comp;
    ushort FOOwnerHeaderSize = default(ushort), StrSize = default(ushort);
    uint data = default(uint);

    // Both lists are emptied first, so the stream replaces rather than appends to the current
    // content.
    Clear();
    
    // прочитали заголовок
    AnsiString Head = new AnsiString();
    byte[] str = new byte[1024];

   
    
    AStream.Position = 0;
    AnsiChar AChar = new AnsiChar();
    // Reads the header one byte at a time up to and including the terminating NUL; the
    // constructor's header also ends with NUL, so a valid stream compares equal below.
    while (AStream.Position < (AStream.Size - 2))
    {
     
      AStream.Read(ref AChar, 1);
      Head = Head + (AnsiChar)AChar;
      if (AChar == (AnsiChar)0)
      {
        
        break;
      }

    }


    if (Head != FSibHeader) {
      throw new Exception("Unrecognized stream format!");
    }



    // Next come the 16-bit component count and the 16-bit byte length of the fixed-language text.
    AStream.Read(ref FOOwnerHeaderSize, sizeof(ushort));
    AStream.Read(ref StrSize, sizeof(ushort));
    if (StrSize > 0)
    {
        str = new byte[StrSize];
      AStream.Read(ref str, StrSize << 0);
      Head = AnsiString.TypeCast(Borland.Delphi.System.Unit.StringOf(str));
      // Assigning Text splits the block into lines, which the sorted list then orders and
      // deduplicates.
      FFixedLanguages.Text = AnsiString.TypeCast(Head);
    }
    else
      FFixedLanguages.Clear();
 
    
    
    // прочитали объекты
     Offset = 0;
     
          // Each table entry is a length-prefixed owner name followed by a 4-byte offset to that
          // component's data; Offset remembers where the next entry starts after each jump away.
          for (i = 1; i <=FOOwnerHeaderSize; i ++)
          {
              Head.Data = null;
          
            // On the first pass Offset is still 0 and the stream already sits at the first entry,
            // so no seek is made.
            if (Offset != 0) AStream.Position = (long) (ulong) Offset;
            AStream.Read(ref StrSize, sizeof(ushort));
            str = new byte[StrSize];
            AStream.Read(ref str, StrSize << 0);
            Head = AnsiString.TypeCast(Borland.Delphi.System.Unit.StringOf(str));
            Owners.Add(AnsiString.TypeCast(Head));
            AStream.Read(ref data, 4);
            // Saves the position just past the offset slot before jumping to the component data,
            // so the next pass can return to the table.
            Offset = (uint) AStream.Position;
            AStream.Position = (long) (ulong) data;
            _Comp = AStream.ReadComponent(null) as TsiCustomLang;

            siList.Add(_Comp);
            
            // SaveToStream writes the comments file name right after the last component's data, so
            // it is read only after the final component is loaded, and only if bytes remain.
            if (i == FOOwnerHeaderSize) // уже последний проход
            {
              if(AStream.Position<AStream.Size)
                AStream.Read(ref StrSize, 2);
              else
                StrSize=0;
              if(StrSize>0)
              {
                str = new byte[StrSize];
                AStream.Read(ref str, (int) StrSize);

                CommentsFileName = Borland.Delphi.System.Unit.StringOf(str);
              }
            }
          
          
          }
  }
  
  // ------------------------------------------------------
  protected internal void ReadFileContent(
    string FileName)
  {
    TFileStream fs;
    fs = new TFileStream(FileName, 32);
    try
    {
      ReadStreamContent(fs);
    }
    finally
    {
      fs.Free();
    }
  }
  
  // ------------------------------------------------------
  protected internal virtual void AssignTo(MarshalByRefObject Dest)
  {
    TSIBFileManager _Dest;
    TMemoryStream ms;
    // A Dest of any other type is ignored without error.
    if(Dest is TSIBFileManager)
    {
    _Dest = (TSIBFileManager) Dest;
    
    ms = new TMemoryStream();
    try
    {
      _Dest.FSibHeader = FSibHeader;
      _Dest.FFixedLanguages.Assign(FFixedLanguages);
      ((TStrings) _Dest.Owners).Assign(Owners);
      _Dest.CommentsFileName = CommentsFileName;
      // Destination components are rebuilt as copies: each source component is written to the
      // memory stream and read back as a new instance, so the two managers hold separate component
      // objects.
      _Dest.ClearList();
      int i;
      TsiCustomLang _Obj;
      for (i= 0; i<=siList.Count - 1; i ++)
      {
        
        ms.WriteComponent(siList.get_Items(i) as TsiCustomLang);
        // Rewinding before ReadComponent and clearing afterwards makes each copy start at offset 0
        // of an empty stream.
        ms.Position = 0;
        _Obj = ms.ReadComponent(null) as TsiCustomLang;
        _Dest.siList.Add(_Obj);
        ms.Clear();
      }
      

    }
    finally
    {
      ms.Free();
    }
    }
  }

  // ------------------------------------------------------
  [Browsable(false)]
  public int CompCount
  {
    get 
    {
      return GetCompCount();
    }
  }
  
  
    /// <summary>
    /// The indexer is exposed under the name siComponents.
    /// </summary>
    [IndexerName("siComponents")]
    [Browsable(false)]
  public TsiCustomLang this[int Index]

  {
    get 
    {
      return GetsiComponents(Index);
    }
    set 
    {
      SetsiComponents(Index, value);
    }
  }

    
  /// <summary>
  /// Accessor pair for the owner names, both forwarding to the internal getter and setter above.
  /// </summary>
  [SpecialName]
  public string get_OwnerNames(int Index)
  {
    return GetOwnerNames(Index);
  }
  
  [SpecialName]
  public void set_OwnerNames(int Index, string Value ) 
  {
    SetOwnerNames( Index,  Value);
  }
  // ------------------------------------------------------
  [Browsable(false)]
  public  AnsiString SIBHeader
  {
    get 
    {
      return FSibHeader;
    }
  }



  // ------------------------------------------------------
  [Browsable(false)]
  public  TStrings FixedLanguages
  {
    get 
    {
      return FFixedLanguages;
    }
    set 
    {
      SetFixedLanguages(value);
    }
  }


  // -------------------- METHODS ------------------------------



  // ------------------------------------------------------
  public void Clear()
  {
    // Owners and siList are cleared together so their indexes stay paired.
    Owners.Clear();
    ClearList();
  }
  // ------------------------------------------------------
  public void Remove(int Index)
  {
    // Frees the component only when it has no owner, then deletes the same index from both lists
    // to keep them paired.
    if(TComponentHelper.get_Owner(siList.get_Items(Index) as TsiCustomLang) == null)
        (siList.get_Items(Index) as TsiCustomLang).Free();
    
    siList.Delete(Index);
    Owners.Delete(Index);
  }
  // ------------------------------------------------------
  public int Add(TsiCustomLang AComp)
  {
    int j;
    
    // Components with no owner are appended with an empty owner name, even if another unowned one
    // is already listed.
    if(TComponentHelper.get_Owner(AComp) == null)
      {
        siList.Add(AComp);
        Owners.Add("");
        return siList.Count - 1;
      }
      
    // Owned components are keyed by the owner's class name: a name already present replaces the
    // component at that index, otherwise a new pair is appended. For example, adding a second
    // component whose owner class is TForm1 overwrites the slot of the first TForm1 entry.
    j = Owners.IndexOf(TObjectHelper.ClassName(TObjectHelper.ClassType(TComponentHelper.get_Owner(AComp))));
    if(j < 0)
      {
        siList.Add(AComp);
        Owners.Add(TObjectHelper.ClassName(TObjectHelper.ClassType(TComponentHelper.get_Owner(AComp))));
      }
    else
      siList.set_Items(j, AComp);
    return siList.Count - 1;
  
  }
  // ------------------------------------------------------
  public void Move(int FromIndex, int ToIndex)
  {
  
    // Both lists are moved with the same indexes so the pairing survives reordering.
    siList.Move(FromIndex, ToIndex);
    ((TStrings) Owners).Move(FromIndex, ToIndex);
  }

  // ------------------------------------------------------
  public TSIBFileManager()
  {
    TPersistentHelper.Create(this);
    Owners = new TStringList();
    siList = new TList();
    
    // Fixed languages are kept sorted with duplicates dropped, which also applies to every later
    // Assign or Text load.
    FFixedLanguages = new TStringList();
     ((TStringList) FFixedLanguages).Sorted = true;
    ((TStringList) FFixedLanguages).Duplicates = TDuplicates.dupIgnore;
    // The header text ends with an explicit NUL that is written to the stream and matched by the
    // readers, making it 42 bytes long.
    FSibHeader.Data = Encoding.ASCII.GetBytes("SIB file: TsiLang binary translation data\x0000");
    
    CommentsFileName= "";
  }
  
  // ------------------------------------------------------
  public TSIBFileManager(string AFileName) : this()
  {
    // A missing file is not an error; the manager simply starts empty.
    if (Borland.Vcl.SysUtils.Unit.FileExists(AFileName)) ReadFileContent(AFileName);

  }
  // ------------------------------------------------------
  public virtual void Dispose()
  {
    // Disposed_ prevents the lists from being freed a second time when Dispose is called again.
    if (!Disposed_)
    {
      // ClearList runs before siList is freed because it walks siList to find the unowned
      // components.
      ClearList();
      
      siList.Free();
      ((TStrings) Owners).Free();
      FFixedLanguages.Free();
      Disposed_ = true;
    }
  }
 
  // TSIBFileManager --------------------------- 

  // ------------------------------------------------------
  public void SaveToStream(TStream AStream)
  {
    int i;
    ushort Count;
    // Per component, these hold the position of its offset slot and the position where its data
    // starts; both are needed to patch the table once all data is written.
    uint [] OffSets = new uint[CompCount];
    uint [] Components = new uint[CompCount];
    TsiLangDispatcher FDispatcher;
    long CurPos;
    AnsiString FData = new AnsiString();
    uint lpBuffer;
    
    try
    {
      byte[] _str = Borland.Delphi.System.Unit.BytesOf(FSibHeader);
        // Writes the full header bytes, including the trailing NUL.
        AStream.Write(_str, (FSibHeader.Data != null ? FSibHeader.Data.Length : 0) << 0);

      // The component count is stored in 16 bits.
      Count = (ushort) CompCount;
      AStream.Write(Count, sizeof(ushort));

      AnsiString.Assign(ref FData, AnsiString.TypeCast(FFixedLanguages.Text));
      // Fixed languages go out as one text block with a 16-bit byte length; a zero length means no
      // block follows, matching the reader's StrSize > 0 test.
      Count = (ushort)((FData.Data != null) ? FData.Data.Length : 0);
      
      AStream.Write(Count, 2);
      
      if (Count > 0)
        AStream.Write(FData.Data, Count << 0);
      
      // Writes the table as length-prefixed owner names, each followed by a zero placeholder. With
      // the 42-byte header, the count at 42 and an empty fixed-language length at 44, the first
      // entry starts at 46; a 6-byte name fills 48 to 53, so OffSets[0] is 54.
      for (i = 0; i <= siList.Count - 1; i++)
      {
          AnsiString.Assign(ref FData, AnsiString.TypeCast(get_OwnerNames(i)));
          Count = (ushort)((FData.Data != null) ? FData.Data.Length : 0);
          AStream.Write(Count, sizeof(ushort));
          // An empty owner name is written as its zero length alone.
          if(AnsiString.TypeCast(FData)!= "")
          {
            _str = Borland.Delphi.System.Unit.BytesOf(FData);
            AStream.Write(_str, Count << 0);
          }

          OffSets[i]= (uint) AStream.Position;
          lpBuffer = 0;
          AStream.Write(lpBuffer, 4);
      }
      
      for (i = 0; i <= siList.Count - 1; i++)
      {
          Components[i]= (uint) AStream.Position ;
          // The dispatcher reference is detached while the component is streamed and restored
          // right after, so it is not part of the written component data.
          FDispatcher = (siList.get_Items(i) as TsiCustomLang).FLangDispatcher;
          (siList.get_Items(i) as TsiCustomLang).FLangDispatcher = null;
          AStream.WriteComponent(siList.get_Items(i) as TsiCustomLang);
          (siList.get_Items(i) as TsiCustomLang).FLangDispatcher = FDispatcher;
      }
                      
      // With all data written, each placeholder is revisited to store where its component begins,
      // and the stream then returns to the end for the trailing name.
      CurPos = AStream.Position;
            
      for (i = 0; i <= siList.Count - 1; i++)
      {
        AStream.Position = (long) (ulong) OffSets[i];
        AStream.Write(Components[i], 4);
      }
      AStream.Position = CurPos;
      
      // The count is the byte count of the ANSI name, which the reader reads exactly.
      Count = (ushort)((CommentsFileName != null) ? CommentsFileName.Length : 0);
           
      AStream.Write(Count, sizeof(ushort));
      _str = Borland.Delphi.System.Unit.BytesOf(CommentsFileName);
      AStream.Write(_str, (int) Count);
 
    }
    finally
    {
    }
  }

    // ------------------------------------------------------------
  public void SaveToFile(string AFileName)
  {
    TFileStream fs;
    fs = new TFileStream(AFileName, 65535);
    try
    {
      SaveToStream(fs);
    }
    finally
    {
      fs.Free();
    }
  }

  //----------------------------------------------------------------------------
  public void LoadFromStream(TsiCustomLang AComp, string AOwnerClassName, TStream AStream)
  {
    TStrings Strings;
    TStringsType sType;
    TsiCustomLang TmpComp;
    TForm TmpOwner;
    string CompName;
    int i;
    ushort FOOwnerHeaderSize = default(ushort), StrSize = default(ushort);
    uint data = default(uint);
    
    AnsiString temp = new AnsiString();
    byte[] str = new byte[1024];


    // Parses the same header and fixed-language block as ReadStreamContent, but leaves the
    // component list alone and fills only the component passed in.
    AStream.Position = 0;
    AnsiChar AChar = new AnsiChar();
    while (AStream.Position < (AStream.Size - 2))
    {
     
      AStream.Read(ref AChar, 1);
      temp = temp + (AnsiChar)AChar;
      if (AChar == (AnsiChar)0)
      {
       
        break;
      }

    }

    if (temp != FSibHeader) {

      
      throw new Exception("Unrecognized stream format!");
    }



    AStream.Read (ref FOOwnerHeaderSize, sizeof(ushort));
    
    
    AStream.Read (ref StrSize, sizeof(ushort));

    if (StrSize > 0) 
    {
        str = new byte[StrSize];
      AStream.Read(ref str, (int)StrSize);
      temp = AnsiString.TypeCast(Borland.Delphi.System.Unit.StringOf(str));
      FFixedLanguages.Text = AnsiString.TypeCast(temp);
    }
    else
      FFixedLanguages.Clear();
 
 
    // Scans the table in order for the first entry whose owner name equals AOwnerClassName; a
    // non-matching entry is passed over by reading its 4-byte offset at the loop end.
    for (i = 1; i <= FOOwnerHeaderSize; i ++)
      {
                temp.Data = null;
					AStream.Read(ref StrSize, sizeof(ushort));
          
                str = new byte[StrSize];
          AStream.Read(ref str, StrSize << 0);
          temp = AnsiString.TypeCast(Borland.Delphi.System.Unit.StringOf(str));
          if(AnsiString.TypeCast(temp) == AOwnerClassName)
          {
          AStream.Read(ref data, 4);
                // A temporary form owned by AComp becomes the owner of the component read from the
                // stream.
                TmpOwner = new TForm(AComp);
                // If AComp's class is not registered, it is registered so ReadComponent can
                // resolve it; if registration throws, the error names the class and, when AComp
                // has an owner, the owner class plus component name.
                if(Borland.Vcl.Classes.Unit.GetClass(TObjectHelper.ClassName(AComp.ClassType())) == null)
                {
                  try
                  {
                    Borland.Vcl.Classes.Unit.RegisterClass(AComp.ClassType());
                  }
                  catch(Exception)
                  {
                    if (TComponentHelper.get_Owner(AComp) != null)
                      CompName = TObjectHelper.ClassName(TObjectHelper.ClassType(TComponentHelper.get_Owner(AComp))) + "." + AComp.Name;
                    else
                      CompName = AComp.Name;
                    throw new Exception(Borland.Vcl.SysUtils.Unit.Format(Unit.SUnableToFindClass, new object[] { TObjectHelper.ClassName(AComp.ClassType()), CompName }));
                  }
                }


                // Reading goes into a fresh instance of AComp's own type, so AComp's values change
                // only where the code below copies them over.
                TmpComp = Activator.CreateInstance(AComp.GetType(), new object[] { TmpOwner }) as TsiCustomLang;

                try
                {
                  AStream.Position = (long) (ulong) data;
                  // FSIBLoading is set on both components during the load and cleared in finally
                  // even if reading throws.
                  TmpComp.FSIBLoading = true;
                  AComp.FSIBLoading = true;
                  TmpComp = AStream.ReadComponent(TmpComp) as TsiCustomLang;
                  AComp.FStoreAsUTF8 = TmpComp.StoreAsUTF8;
                  // TmpComp takes AComp's delimiter before its lists are copied into AComp.
                  if(AComp.LangDelim!= TmpComp.LangDelim) TmpComp.LangDelim = AComp.LangDelim;
                  // Copies every string list type from stCaptions through stActionsVisibility; a
                  // type missing on either side is not assigned.
                  for (sType = TStringsType.stCaptions; sType <= TStringsType.stActionsVisibility; sType = (TStringsType) (byte)(sType + 1))
                  {
                    Strings = TmpComp.GetPropListByType(sType);
                    TStrings PropListByType = AComp.GetPropListByType(sType);
                    if (PropListByType != null && Strings != null)
                    {
                        PropListByType.Assign(Strings);
                    }
                    // For captions, hints, fonts and charsets, the first line from index 1 onward
                    // that starts with AComp's owner class name plus the delimiter is moved to the
                    // top. For example, with owner class TForm1, such a line at index 3 moves to
                    // index 0 and the search stops.
                    if (sType == TStringsType.stCaptions || sType == TStringsType.stHints || sType == TStringsType.stFonts || sType == TStringsType.stCharSets)
                    {
                        for (int j = 1; j <= PropListByType.Count - 1; j ++)
                        {
                            if (Borland.Delphi.System.Unit.Pos(TObjectHelper.ClassName(TObjectHelper.ClassType(TComponentHelper.get_Owner(AComp))) + ((char) AComp.LangDelim).ToString(), PropListByType.get_Strings(j)) == 1)
                            {
                                PropListByType.Move(j, 0);
                                break;
                            }
                        }
                    }
                  }

                  // Language names come from the stream; extended translations are rebuilt from
                  // the stream's items, but each PropertyType is looked up on AComp from the
                  // identifier path.
                  AComp.LangNames = TmpComp.LangNames;
                  AComp.ExtendedTranslations.Clear();
                  for (i = 0; i <= TmpComp.ExtendedTranslations.Count - 1; i ++)
                  {
                    TsiExtendedItem Item = AComp.ExtendedTranslations.Add();
                    Item.Identifier = TmpComp.ExtendedTranslations[i].Identifier;
                    Item.PropertyType = AComp.GetPropTypeByPath(Item.Identifier);
                    Item.Values = TmpComp.ExtendedTranslations[i].Values;
                  }
                }
                finally
                {
                  TmpComp.FSIBLoading = false;
                  AComp.FSIBLoading = false;
                }
                // Only the first matching owner entry is loaded.
                break;
              }

          AStream.Read(ref data, 4);
      }
  }
  // -------------------------------------------------

  public void LoadFromFile(TsiCustomLang AComp, string AOwnerClassName,
    string AFileName)
  {
    TFileStream fs;
    fs = new TFileStream(AFileName, 64);
    try
    {
      LoadFromStream(AComp, AOwnerClassName, fs);
    }
    finally
    {
      fs.Free();
    }

  }
  
  // -------------------------------------------------
  public void LoadAllFromFile(string AFileName)
  {
    // ReadFileContent clears again through ReadStreamContent, so the content is fully replaced.
    Clear();
    ReadFileContent(AFileName);
  }

  // ------------------------------------------------------
  public void LoadPropFromFile(TStringsType PropType,
    string FileName, TsiCustomLang AComp, string AOwnerClassName)
    // load specific string type for choosen component
  {
    // Loads into a throwaway instance of AComp's type so that only one property list type reaches
    // AComp.
    TsiCustomLang temp = Activator.CreateInstance(AComp.GetType(), new object[] { null }) as TsiCustomLang;
    try
    {
      temp.FSIBLoading = true;
      // The throwaway joins AComp's owner because LoadFromStream reads its owner's class name when
      // reordering lines.
      TComponentHelper.InsertComponent(TComponentHelper.get_Owner(AComp), temp);
      LoadFromFile(temp,
        AOwnerClassName,
        FileName);

      TStrings Str1 = temp.GetPropListByType(PropType);
      TStrings Str2 = AComp.GetPropListByType(PropType);
      
      if (Str2 != null && Str1 != null)
      {
          // Only the PropType list is copied; the other lists on AComp stay untouched.
          Str2.Assign(Str1);
      }
    }
    finally
    {
      // Freed in finally so it is released even if loading throws.
      temp.Free();
    }
  }

      #endregion
  #region Component
  
  // ------------------------------------------------------

    
  protected internal virtual void DefineProperties(TFiler Filer)
  {
    // Forwards to the shared persistent helper with this instance as the target; the other
    // persistent and TObject-style methods below follow the same pattern.
    TPersistentHelper.DefineProperties(this, Filer);
  }


    
  protected internal virtual MarshalByRefObject GetOwner()
  {
    return TPersistentHelper.GetOwner(this);
  }


  public virtual void Assign(MarshalByRefObject Source)
  {
    TPersistentHelper.Assign(this, Source);
  }


    
  public virtual string GetNamePath()
  {
    return TPersistentHelper.GetNamePath(this);
  }


    
  public virtual IDesignerNotify GetRootDesigner()
  {
    return TPersistentHelper.GetRootDesigner(this);
  }
  // ------------------------------------------------------
  // TObject methods
  public void Free()
  {
    TObjectHelper.Free(this);
  }
  
  public object FieldAddress(string AName)
  {
    return TObjectHelper.FieldAddress(this, AName);
  }
  
  public void Dispatch(ref object Message)
  {
    TObjectHelper.Dispatch(this, ref Message);
  }
  #endregion
  // Carried over from TSIBFileManager.Older.cs: the two-argument constructor, the
  // TPersistent hooks, ClassType and the class reference.
		/// <summary>
		/// The file is read only if it exists. Otherwise the manager starts empty. NowriteMode is
		/// not used here.
		/// </summary>
		public TSIBFileManager([In] string AFileName, [In, DefaultParameterValue(default(SettingKind))] SettingKind NowriteMode) : 
				this()
		{
			if (Borland.Vcl.SysUtils.Unit.FileExists(AFileName))
				ReadFileContent(AFileName);
		}

		/// <summary>
		/// These explicit interface members route ILanguageNotifier calls to the protected virtual
		/// methods, so subclass overrides apply to them too.
		/// </summary>
		void ILanguageNotifier.AssignTo(MarshalByRefObject Dest)
		{
			AssignTo(Dest);
		}

		void ILanguageNotifier.DefineProperties(TFiler Filer)
		{
			DefineProperties(Filer);
		}

		MarshalByRefObject ILanguageNotifier.GetOwner()
		{
			return GetOwner();
		}

		/// <summary>
		/// Returns the runtime class reference of this instance.
		/// </summary>
		[return: TAliasType(typeof(TClass))]
		public ClassReference ClassType()
		{
			return TObjectHelper.ClassType(this);
		}

		/// <summary>
		/// The static class-level helpers take the class reference as Self and forward to
		/// TObjectHelper.
		/// </summary>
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


		/// <summary>
		/// Forces the Unit type's static constructor to run before this class is used.
		/// </summary>
		static TSIBFileManager()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
		}

		[CLSCompliant(false)]
		[ComVisible(false)]
		public partial class TSIBFileManagerClass : ClassReference
		{
			public TSIBFileManagerClass()
			{
				// The class reference records TSIBFileManager as the instance type it represents.
				FInstanceTypeHandle = typeof(TSIBFileManager).TypeHandle;
			}

			static TSIBFileManagerClass()
			{
				// Creates the shared Instance and makes sure TSIBFileManager's own static setup
				// has run.
				Instance = new TSIBFileManagerClass();
				RuntimeHelpers.RunClassConstructor(typeof(TSIBFileManager).TypeHandle);
			}

			public virtual object CreateInstance()
			{
				// These factory methods mirror the constructors, so code holding only the class
				// reference can create a manager.
				return new TSIBFileManager();
			}

			public virtual object CreateWithFileName([In] string AFileName, [In, DefaultParameterValue(default(SettingKind))] SettingKind NowriteMode)
			{
				return new TSIBFileManager(AFileName, NowriteMode);
			}

		}

}
}
