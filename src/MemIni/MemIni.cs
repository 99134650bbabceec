/*
 * Keeps INI-style settings in memory as sections of "Ident=Value" lines and converts them to and
 * from typed values. TCustomIniFile declares abstract string-level operations. It builds the
 * integer, boolean, date, time and float readers and writers on top of ReadString and WriteString,
 * and falls back to the caller's default when a value is missing or cannot be parsed. TMemIniFile
 * implements those operations over a sorted TStringList of section names, whose objects are
 * TMemIniEntry instances holding the lines. Its constructor loads the file through LoadValues and
 * SetStrings, every edit sets the Changed flag, and nothing reaches disk until UpdateFile saves
 * the text that GetStrings produces.
 */
namespace MemIni {
    using System;
    using System.Runtime.CompilerServices;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using Borland.Delphi;
    using Borland.Delphi.System;
    using Borland.Vcl;
    using Borland.Vcl.Classes;
    using Borland.Vcl.SysUtils;
    using Borland.Vcl.TypInfo;
    using raltaLia;
    using DelphiUnit = Borland.Delphi.System.Unit;
    using SysUtils = Borland.Vcl.SysUtils.Unit;
    
    /// <summary>TCustomIniFile = class</summary>
    /// <remarks>TCustomIniFile = class public FFileName: String; end;</remarks>
    public abstract partial class TCustomIniFile {
        
        /// <summary>
        /// Path passed to the constructor and returned by FileName. TMemIniFile keeps a second copy
        /// of its own, and Rename updates both so they stay equal.
        /// </summary>
        internal string FFileName;
        
        /// <summary>abstract function TCustomIniFile.ReadString</summary>
        /// <remarks>Original declaration from MemIni.pas:  function ReadString(const Section, Ident, Default: string): string; virtual; abstract;</remarks>
        public abstract string ReadString([System.Runtime.InteropServices.In()] string Section, 
                [System.Runtime.InteropServices.In()] string Ident, [System.Runtime.InteropServices.In()] string Default);
        
        /// <summary>abstract procedure TCustomIniFile.WriteString</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure WriteString(const Section, Ident, Value: String); virtual; abstract;</remarks>
        public abstract void WriteString([System.Runtime.InteropServices.In()] string Section, 
                [System.Runtime.InteropServices.In()] string Ident, [System.Runtime.InteropServices.In()] string Value);
        
        /// <summary>abstract procedure TCustomIniFile.ReadSection</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure ReadSection(const Section: string; Strings: TStrings); virtual; abstract;</remarks>
        public abstract void ReadSection([System.Runtime.InteropServices.In()] string Section, TStrings Strings);
        
        /// <summary>abstract procedure TCustomIniFile.ReadSections</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure ReadSections(Strings: TStrings); virtual; abstract;</remarks>
        public abstract void ReadSections(TStrings Strings);
        
        /// <summary>abstract procedure TCustomIniFile.ReadSectionValues</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure ReadSectionValues(const Section: string; Strings: TStrings); virtual; abstract;</remarks>
        public abstract void ReadSectionValues([System.Runtime.InteropServices.In()] string Section, TStrings Strings);
        
        /// <summary>abstract procedure TCustomIniFile.EraseSection</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure EraseSection(const Section: string); virtual; abstract;</remarks>
        public abstract void EraseSection([System.Runtime.InteropServices.In()] string Section);
        
        /// <summary>abstract procedure TCustomIniFile.DeleteKey</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure DeleteKey(const Section, Ident: String); virtual; abstract;</remarks>
        public abstract void DeleteKey([System.Runtime.InteropServices.In()] string Section, [System.Runtime.InteropServices.In()] string Ident);
        
        /// <summary>abstract procedure TCustomIniFile.UpdateFile</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure UpdateFile; virtual; abstract;</remarks>
        public abstract void UpdateFile();

        /// <summary>procedure TCustomIniFile.Create</summary>
        /// <remarks>Original declaration from MemIni.pas: constructor Create(const FileName: string);</remarks>
        public TCustomIniFile([System.Runtime.InteropServices.In()] string FileName) {
            // Only records the name; loading is left to subclasses, as the TMemIniFile constructor
            // does.
            FFileName = FileName;
        }
        
        /// <summary>TCustomIniFile.SectionExists</summary>
        /// <remarks>Original declaration from MemIni.pas: function SectionExists(const Section: String): Boolean;</remarks>
        public bool SectionExists([System.Runtime.InteropServices.In()] string Section) {
            // Asks ReadSection to fill a temporary list and checks that it received at least one
            // line, so a section that exists but holds no entries reports false.
            bool Result = false;
            TStringList Strings = new TStringList();
            Strings.Sorted = true;
            Strings.Duplicates = TDuplicates.dupAccept;
            try {
                ReadSection(Section, Strings);
                Result = Strings.Count > 0;
            }
            finally {
                // Runs on both the normal and the exception path, so the temporary list is freed
                // even when ReadSection throws.
                Strings.Free();
            }
            return Result;
        }
        
        /// <summary>TCustomIniFile.ValueExists</summary>
        /// <remarks>Original declaration from MemIni.pas: function ValueExists(const Section, Ident: String): Boolean;</remarks>
        public bool ValueExists([System.Runtime.InteropServices.In()] string Section, [System.Runtime.InteropServices.In()] string Ident) {
            bool Result = false;
            TStringList S = new TStringList();
            // Find is a binary search and needs the list sorted, which is why Sorted is set before
            // ReadSection fills it.
            S.Sorted = true;
            S.Duplicates = TDuplicates.dupAccept;
            int Index = default;
            try {
                ReadSection(Section, S);
                // True only when a string equal to Ident, by the list's comparison, is among the
                // lines ReadSection returned; Index receives its position but is not used.
                Result = S.Find(Ident, ref Index);
            }
            finally {
                S.Free();
            }
            return Result;
        }
        
        /// <summary>TCustomIniFile.ReadInteger</summary>
        /// <remarks>Original declaration from MemIni.pas: function ReadInteger(const Section, Ident: string; Default: Longint): Longint; virtual;</remarks>
        public virtual int ReadInteger([System.Runtime.InteropServices.In()] string Section, 
                [System.Runtime.InteropServices.In()] string Ident, int Default) {
            int Result = 0;
            // A missing key comes back as the empty string, which StrToIntDef turns into Default.
            string IntStr = ReadString(Section, Ident, "");
            // Rewrites a C-style hex prefix into the "$" form that StrToIntDef accepts. Indexing
            // here is zero-based while Copy is one-based. For "0x1F", IntStr[0] is '0' and
            // IntStr[1] is 'x', Copy from 3 gives "1F", and "$1F" parses to 31. Strings of two
            // characters or fewer, such as "0x", pass through unchanged and fall back to Default.
            if ((DelphiUnit.Length(IntStr) > 2) && (IntStr[0] == '0')) {
                if ((IntStr[1] == 'X') || (IntStr[1] == 'x')) {
                    IntStr = ("$" + DelphiUnit.Copy(IntStr, 3, int.MaxValue));
                }
            }
            // Any text that is not a valid integer, including the empty string, yields Default
            // instead of throwing.
            Result = SysUtils.StrToIntDef(IntStr, Default);
            return Result;
        }
        
        /// <summary>TCustomIniFile.WriteInteger</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure WriteInteger(const Section, Ident: string; Value: Longint); virtual;</remarks>
        public virtual void WriteInteger([System.Runtime.InteropServices.In()] string Section, 
                [System.Runtime.InteropServices.In()] string Ident, int Value) {
            // IntToStr writes plain decimal, so a value read from "0x1F" is written back as "31".
            WriteString(Section, Ident, SysUtils.IntToStr(Value));
        }
        
        /// <summary>TCustomIniFile.ReadBool</summary>
        /// <remarks>Original declaration from MemIni.pas: function ReadBool(const Section, Ident: string; Default: Boolean): Boolean; virtual;</remarks>
        public virtual bool ReadBool([System.Runtime.InteropServices.In()] string Section, 
                [System.Runtime.InteropServices.In()] string Ident, bool Default) {
            // Default is turned into 0 or 1 so it can travel through ReadInteger. Any nonzero
            // stored integer, such as "2" or "0x10", reads as true, and non-numeric text returns
            // Default.
            return (ReadInteger(Section, Ident, Convert.ToSByte(Default)) != 0);
        }
        
        /// <summary>TCustomIniFile.WriteBool</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure WriteBool(const Section, Ident: string; Value: Boolean); virtual;</remarks>
        public virtual void WriteBool([System.Runtime.InteropServices.In()] string Section, 
                [System.Runtime.InteropServices.In()] string Ident, bool Value) {
            // Convert.ToInt32 maps false to 0 and true to 1, so the stored text is "0" or "1" from
            // BoolLiterals.
            WriteString(Section, Ident, BoolLiterals.Values[Convert.ToInt32(Value)]);
        }
        
        /// <summary>TCustomIniFile.ReadDate</summary>
        /// <remarks>Original declaration from MemIni.pas: function ReadDate(const Section, Name: string; Default: TDateTime): TDateTime; virtual;</remarks>
        public virtual TDateTime ReadDate([System.Runtime.InteropServices.In()] string Section, 
                [System.Runtime.InteropServices.In()] string Name, TDateTime Default) {
            TDateTime Result = default;
            // Same pattern as ReadDateTime, ReadFloat and ReadTime. The result starts at Default
            // and an empty string skips parsing. An EConvertError from the parse is swallowed so
            // Default is returned, and any other exception is recorded in DelphiUnit.E and
            // rethrown.
            string DateStr = ReadString(Section, Name, "");
            Result = Default;
            if (DelphiUnit.String_op_Inequality(DateStr, "")) {
                try {
                    Result = SysUtils.StrToDate(DateStr);
                }
                catch (EConvertError E) {
                    // Records and then clears the caught exception without rethrowing, so
                    // malformed text returns the same Default as a missing key.
                    DelphiUnit.E = E;
                    DelphiUnit.E = null;
                }
                catch (Exception E) {
                    // Exceptions that are not System.Exception objects arrive wrapped in
                    // RuntimeWrappedException. The inner object is stored in DelphiUnit.E, and the
                    // bare throw then rethrows the caught exception unchanged.
                    object _E = ((E is RuntimeWrappedException) ? ((RuntimeWrappedException)(E)).WrappedException : E);
                    DelphiUnit.E = _E;
                    throw;
                }
            }
            return Result;
        }
        
        /// <summary>TCustomIniFile.ReadDateTime</summary>
        /// <remarks>Original declaration from MemIni.pas: function ReadDateTime(const Section, Name: string; Default: TDateTime): TDateTime; virtual;</remarks>
        public virtual TDateTime ReadDateTime([System.Runtime.InteropServices.In()] string Section, 
                [System.Runtime.InteropServices.In()] string Name, TDateTime Default) {
            TDateTime Result = default;
            // Parsed with SysUtils.StrToDateTime, the counterpart of the DateTimeToStr text that
            // WriteDateTime stores.
            string DateStr = ReadString(Section, Name, "");
            Result = Default;
            if (DelphiUnit.String_op_Inequality(DateStr, "")) {
                try {
                    Result = SysUtils.StrToDateTime(DateStr);
                }
                catch (EConvertError E) {
                    // A conversion failure leaves Default as the result.
                    DelphiUnit.E = E;
                    DelphiUnit.E = null;
                }
                catch (Exception E) {
                    object _E = ((E is RuntimeWrappedException) ? ((RuntimeWrappedException)(E)).WrappedException : E);
                    DelphiUnit.E = _E;
                    throw;
                }
            }
            return Result;
        }
        
        /// <summary>TCustomIniFile.ReadFloat</summary>
        /// <remarks>Original declaration from MemIni.pas: function ReadFloat(const Section, Name: string; Default: Double): Double; virtual;</remarks>
        public virtual double ReadFloat([System.Runtime.InteropServices.In()] string Section, 
                [System.Runtime.InteropServices.In()] string Name, double Default) {
            double Result = default;
            // Parsed with SysUtils.StrToFloat, matching the FloatToStr text that WriteFloat
            // stores; unparsable text returns Default.
            string FloatStr = ReadString(Section, Name, "");
            Result = Default;
            if (DelphiUnit.String_op_Inequality(FloatStr, "")) {
                try {
                    Result = SysUtils.StrToFloat(FloatStr);
                }
                catch (EConvertError E) {
                    DelphiUnit.E = E;
                    DelphiUnit.E = null;
                }
                catch (Exception E) {
                    object _E = ((E is RuntimeWrappedException) ? ((RuntimeWrappedException)(E)).WrappedException : E);
                    DelphiUnit.E = _E;
                    throw;
                }
            }
            return Result;
        }
        
        /// <summary>TCustomIniFile.ReadTime</summary>
        /// <remarks>Original declaration from MemIni.pas: function ReadTime(const Section, Name: string; Default: TDateTime): TDateTime; virtual;</remarks>
        public virtual TDateTime ReadTime([System.Runtime.InteropServices.In()] string Section, 
                [System.Runtime.InteropServices.In()] string Name, TDateTime Default) {
            TDateTime Result = default;
            // Parsed with SysUtils.StrToTime, matching the TimeToStr text that WriteTime stores.
            string DateStr = ReadString(Section, Name, "");
            Result = Default;
            if (DelphiUnit.String_op_Inequality(DateStr, "")) {
                try {
                    Result = SysUtils.StrToTime(DateStr);
                }
                catch (EConvertError E) {
                    DelphiUnit.E = E;
                    DelphiUnit.E = null;
                }
                catch (Exception E) {
                    object _E = ((E is RuntimeWrappedException) ? ((RuntimeWrappedException)(E)).WrappedException : E);
                    DelphiUnit.E = _E;
                    throw;
                }
            }
            return Result;
        }
        
        /// <summary>TCustomIniFile.WriteDate</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure WriteDate(const Section, Name: string; Value: TDateTime); virtual;</remarks>
        public virtual void WriteDate([System.Runtime.InteropServices.In()] string Section, 
                [System.Runtime.InteropServices.In()] string Name, TDateTime Value) {
            // Each typed writer formats its value with a SysUtils routine and stores the text
            // through the subclass's WriteString, so it shares that method's insert-or-replace
            // handling.
            WriteString(Section, Name, SysUtils.DateToStr(Value));
        }
        
        /// <summary>TCustomIniFile.WriteDateTime</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure WriteDateTime(const Section, Name: string; Value: TDateTime); virtual;</remarks>
        public virtual void WriteDateTime([System.Runtime.InteropServices.In()] string Section, 
                [System.Runtime.InteropServices.In()] string Name, TDateTime Value) {
            WriteString(Section, Name, SysUtils.DateTimeToStr(Value));
        }
        
        /// <summary>TCustomIniFile.WriteFloat</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure WriteFloat(const Section, Name: string; Value: Double); virtual;</remarks>
        public virtual void WriteFloat([System.Runtime.InteropServices.In()] string Section, 
                [System.Runtime.InteropServices.In()] string Name, double Value) {
            WriteString(Section, Name, SysUtils.FloatToStr(Value));
        }
        
        /// <summary>TCustomIniFile.WriteTime</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure WriteTime(const Section, Name: string; Value: TDateTime); virtual;</remarks>
        public virtual void WriteTime([System.Runtime.InteropServices.In()] string Section, 
                [System.Runtime.InteropServices.In()] string Name, TDateTime Value) {
            WriteString(Section, Name, SysUtils.TimeToStr(Value));
        }

        /// <summary>
        /// Read-only here; in TMemIniFile the name changes only through Rename.
        /// </summary>
        [Browsable(false)]
        public string FileName {
            get {
                return FFileName;
            }
        }

        /// <remarks>Implements intrinsic function 'Free'</remarks>
        public void Free() {
            // This and the following helpers forward to TObjectHelper; the static ones take a
            // CustomIniFileRef class reference instead of an instance.
            TObjectHelper.Free(this);
        }

        /// <remarks>Implements intrinsic function 'ClassType'</remarks>
        [return: Borland.Delphi.System.TAliasTypeAttribute(typeof(TClass))]
        public ClassReference ClassType() {
            return TObjectHelper.ClassType(this);
        }
        
        /// <remarks>Implements intrinsic function 'ClassName'</remarks>
        public static string ClassName(CustomIniFileRef Self) {
            return TObjectHelper.ClassName(Self);
        }
        
        /// <remarks>Implements intrinsic function 'ClassNameIs'</remarks>
        public static bool ClassNameIs(CustomIniFileRef Self, [System.Runtime.InteropServices.In()] string Name) {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        /// <remarks>Implements intrinsic function 'ClassParent'</remarks>
        [return: Borland.Delphi.System.TAliasTypeAttribute(typeof(TClass))]
        public static ClassReference ClassParent(CustomIniFileRef Self) {
            return TObjectHelper.ClassParent(Self);
        }
        
        /// <remarks>Implements intrinsic function 'ClassInfo'</remarks>
        public static System.Type ClassInfo(CustomIniFileRef Self) {
            return TObjectHelper.ClassInfo(Self);
        }
        
        /// <remarks>Implements intrinsic function 'InheritsFrom'</remarks>
        public static bool InheritsFrom(CustomIniFileRef Self, ClassReference AClass) {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        /// <remarks>Implements intrinsic function 'MethodAddress'</remarks>
        public static MemberInfo MethodAddress(CustomIniFileRef Self, [System.Runtime.InteropServices.In()] string AName) {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        /// <remarks>Implements intrinsic function 'MethodName'</remarks>
        public static string MethodName(CustomIniFileRef Self, MemberInfo ACode) {
            return TObjectHelper.MethodName(Self, ACode);
        }
        
        /// <remarks>Implements intrinsic function 'FieldAddress'</remarks>
        public object FieldAddress([System.Runtime.InteropServices.In()] string AName) {
            return TObjectHelper.FieldAddress(this, AName);
        }
        
        /// <remarks>Implements intrinsic function 'Dispatch'</remarks>
        public void Dispatch(ref object Message) {
            TObjectHelper.Dispatch(this, ref Message);
        }
        
        /// <summary>TCustomIniFileClass = class of TCustomIniFile</summary>
        [ComVisible(false)]
        public class CustomIniFileRef : ClassReference {
            public CustomIniFileRef() {
                // Binds this class reference to TCustomIniFile by storing its runtime type handle.
                FInstanceTypeHandle = typeof(TCustomIniFile).TypeHandle;
            }
        }
    }
    
    /// <summary>Boolean2String = array[Boolean];</summary>
    /// <remarks>Boolean2String = array[ Boolean] of AnsiChar = ('0', '1');</remarks>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 1)]
    internal struct BoolLiterals {
        
        /// <summary>
        /// Index 0 holds "0" for false and index 1 holds "1" for true; WriteBool indexes it with
        /// Convert.ToInt32 of the value.
        /// </summary>
        internal static string[] Values;

        static BoolLiterals() {
            Values = (new string[] {
                        "0",
                        "1"});
        }
    }
    
    /// <summary>TMemIniValue = class</summary>
    /// <remarks>TMemIniValue = class public FValue: String; end;</remarks>
    public partial class TMemIniValue {
        
        /// <summary>
        /// Backing store for Value; the class does no parsing or conversion of it.
        /// </summary>
        internal string FValue;

        [Browsable(false)]
        public string Value {
            get {
                return FValue;
            }
            set {
                FValue = value;
            }
        }

        /// <remarks>Implements intrinsic function 'Free'</remarks>
        public void Free() {
            TObjectHelper.Free(this);
        }

        /// <remarks>Implements intrinsic function 'ClassType'</remarks>
        [return: Borland.Delphi.System.TAliasTypeAttribute(typeof(TClass))]
        public ClassReference ClassType() {
            return TObjectHelper.ClassType(this);
        }
        
        /// <remarks>Implements intrinsic function 'ClassName'</remarks>
        public static string ClassName(IniValueFactory Self) {
            return TObjectHelper.ClassName(Self);
        }
        
        /// <remarks>Implements intrinsic function 'ClassNameIs'</remarks>
        public static bool ClassNameIs(IniValueFactory Self, [System.Runtime.InteropServices.In()] string Name) {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        /// <remarks>Implements intrinsic function 'ClassParent'</remarks>
        [return: Borland.Delphi.System.TAliasTypeAttribute(typeof(TClass))]
        public static ClassReference ClassParent(IniValueFactory Self) {
            return TObjectHelper.ClassParent(Self);
        }
        
        /// <remarks>Implements intrinsic function 'ClassInfo'</remarks>
        public static System.Type ClassInfo(IniValueFactory Self) {
            return TObjectHelper.ClassInfo(Self);
        }
        
        /// <remarks>Implements intrinsic function 'InheritsFrom'</remarks>
        public static bool InheritsFrom(IniValueFactory Self, ClassReference AClass) {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        /// <remarks>Implements intrinsic function 'MethodAddress'</remarks>
        public static MemberInfo MethodAddress(IniValueFactory Self, [System.Runtime.InteropServices.In()] string AName) {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        /// <remarks>Implements intrinsic function 'MethodName'</remarks>
        public static string MethodName(IniValueFactory Self, MemberInfo ACode) {
            return TObjectHelper.MethodName(Self, ACode);
        }
        
        /// <remarks>Implements intrinsic function 'FieldAddress'</remarks>
        public object FieldAddress([System.Runtime.InteropServices.In()] string AName) {
            return TObjectHelper.FieldAddress(this, AName);
        }
        
        /// <remarks>Implements intrinsic function 'Dispatch'</remarks>
        public void Dispatch(ref object Message) {
            TObjectHelper.Dispatch(this, ref Message);
        }
        
        /// <summary>TMemIniValueClass = class of TMemIniValue</summary>
        [ComVisible(false)]
        public class IniValueFactory : ClassReference {
            public IniValueFactory() {
                // Binds this class reference to TMemIniValue by storing its runtime type handle.
                FInstanceTypeHandle = typeof(TMemIniValue).TypeHandle;
            }
        }
    }
    
    /// <summary>TMemIniFile = class</summary>
    /// <remarks>TMemIniFile = class public FSections: TStringList; FFileName: string; FChanged: Boolean; private function AddSection(const Section: string): TMemIniEntry; procedure LoadValues; end;</remarks>
    public class TMemIniFile : TCustomIniFile, System.IDisposable {
        
        /// <summary>
        /// Section names in sorted order, each paired with the TMemIniEntry that holds its lines.
        /// Sorting lets Find do a binary search. It also means GetStrings writes sections in sorted
        /// order rather than in the order they appeared in the file. The entries are freed
        /// explicitly by Clear and EraseSection.
        /// </summary>
        internal TStringList FSections;
        
        /// <summary>
        /// Path that UpdateFile saves to. LoadValues reads the base class's FileName instead, which
        /// is why Rename updates both.
        /// </summary>
        internal string FFileName;
        
        /// <summary>
        /// Set by every mutating method and cleared only by UpdateFile or the Changed setter.
        /// Because the constructor's load ends in Clear or SetStrings, a newly created instance
        /// already reports true.
        /// </summary>
        internal bool FChanged;
        
        /// <summary>
        /// Makes Dispose do nothing after its first run.
        /// </summary>
        protected internal bool Disposed_;
        
        /// <summary>
        /// Creates an empty entry, stores it as the object of the section name in FSections and
        /// marks the store changed; WriteString and SetStrings add lines to the returned entry.
        /// </summary>
        internal TMemIniEntry AddSection([System.Runtime.InteropServices.In()] string Section) {
            TMemIniEntry Result = new TMemIniEntry();
            try {
                FSections.AddObject(Section, Result);
                FChanged = true;
            }
            catch (Exception E) {
                object _E = ((E is RuntimeWrappedException) ? ((RuntimeWrappedException)(E)).WrappedException : E);
                DelphiUnit.E = _E;
                Result.Free();
                DelphiUnit.E = null;
            }
            return Result;
        }
        
        internal void LoadValues() {
            // An empty name or a file that does not exist leaves the store empty rather than
            // raising an error. Otherwise the whole file is read as lines and parsed by
            // SetStrings, which replaces any current contents.
            if (DelphiUnit.String_op_Inequality(FileName, "") 
                        && SysUtils.FileExists(FileName)) {
                TStringList Strings = new TStringList();
                try {
                    Strings.LoadFromFile(FileName);
                    SetStrings(Strings);
                }
                finally {
                    // Only the temporary line list is freed; the parsed data now lives in
                    // FSections.
                    Strings.Free();
                }
            }
            else {
                Clear();
            }
        }

        /// <summary>procedure TMemIniFile.Create</summary>
        /// <remarks>Original declaration from MemIni.pas: constructor Create(const FileName: string);</remarks>
        public TMemIniFile([System.Runtime.InteropServices.In()] string FileName) : 
                base(FileName) {
            FFileName = FileName;
            // FSections must exist before LoadValues runs, since both SetStrings and Clear use it.
            FSections = new TStringList();
            FSections.Sorted = true;
            FSections.Duplicates = TDuplicates.dupIgnore;
            FChanged = false;
            // The file is read here and otherwise only by Rename with Reload, so later changes to
            // it on disk are not picked up by this instance on their own.
            LoadValues();
        }
        
        /// <summary>procedure TMemIniFile.Destroy</summary>
        /// <remarks>Original declaration from MemIni.pas: destructor Destroy; override;</remarks>
        public virtual void Dispose() {
            // Clear frees each section entry before the list holding them is freed.
            if (!Disposed_) {
                if (!(FSections == null)) {
                    Clear();
                }
                FSections.Free();
                Disposed_ = true;
            }
        }
        
        /// <summary>procedure TMemIniFile.Clear</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure Clear;</remarks>
        public void Clear() {
            int I = default;
            int Stop = 0;
            Stop = (FSections.Count - 1);
            I = 0;
            if ((Stop >= I)) {
                Stop = (Stop + 1);
                // Each TMemIniEntry is freed here, before FSections.Clear removes the name/object
                // pairs.
                do {
                    (FSections.get_Objects(I) as TMemIniEntry).Free();
                    I = (I + 1);
                } 
                while ((Stop != I));
            }
            FSections.Clear();
            // Marked changed even when the store was already empty.
            FChanged = true;
        }
        
        /// <summary>procedure TMemIniFile.DeleteKey</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure DeleteKey(const Section, Ident: String); override;</remarks>
        public override void DeleteKey([System.Runtime.InteropServices.In()] string Section, [System.Runtime.InteropServices.In()] string Ident) {
            TMemIniEntry E = default;
            int I = default;
            int J = default;
            // A missing section leaves both the store and Changed untouched, while a missing key
            // inside an existing section still sets Changed.
            if (FSections.Find(Section, ref I)) {
                E = (((TMemIniEntry)(FSections.get_Objects(I))));
                if (E.Find(Ident, ref J)) {
                    // Removes the line that the entry's Find located for Ident, the same lookup
                    // WriteString uses to replace a key.
                    E.Delete(J);
                }
                FChanged = true;
            }
        }
        
        /// <summary>procedure TMemIniFile.EraseSection</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure EraseSection(const Section: string); override;</remarks>
        public override void EraseSection([System.Runtime.InteropServices.In()] string Section) {
            int I = default;
            // The entry is fetched and freed before Delete, since Delete drops the pairing at
            // index I.
            if (FSections.Find(Section, ref I)) {
                (((TMemIniEntry)(FSections.get_Objects(I)))).Free();
                FSections.Delete(I);
                FChanged = true;
            }
        }
        
        /// <summary>procedure TMemIniFile.GetStrings</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure GetStrings(List: TStrings);</remarks>
        public void GetStrings(TStrings List) {
            // Appends the text form to List without clearing it first; UpdateFile passes a fresh
            // list. For section "Net" holding "Port=80", the output is "[Net]", then "Port=80",
            // then a blank line. BeginUpdate, with EndUpdate in finally, batches the additions
            // even if one throws.
            List.BeginUpdate();
            try {
                int I = 0;
                int J = 0;
                TMemIniEntry E = default;
                int Stop = 0;
                Stop = (FSections.Count - 1);
                I = 0;
                if ((Stop >= I)) {
                    Stop = (Stop + 1);
                    do {
                        List.Add(("[" + FSections.get_Strings(I) + "]"));
                        E = (((TMemIniEntry)(FSections.get_Objects(I))));
                        int Stop0 = 0;
                        Stop0 = (E.Count - 1);
                        J = 0;
                        if ((Stop0 >= J)) {
                            Stop0 = (Stop0 + 1);
                            do {
                                List.Add(E.get_Entries(J));
                                J = (J + 1);
                            } 
                            while ((Stop0 != J));
                        }
                        // A blank line ends every section, including the last.
                        List.Add("");
                        I = (I + 1);
                    } 
                    while ((Stop != I));
                }
            }
            finally {
                List.EndUpdate();
            }
        }
        
        /// <summary>procedure TMemIniFile.ReadSection</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure ReadSection(const Section: string; Strings: TStrings); override;</remarks>
        public override void ReadSection([System.Runtime.InteropServices.In()] string Section, TStrings Strings) {
            // Replaces the contents of Strings with one section's lines as the entry's indexer
            // returns them; a missing section leaves Strings empty.
            Strings.BeginUpdate();
            int Stop = default;
            TMemIniEntry E = default;
            int Index = default;
            try {
                Strings.Clear();
                // Index is reused: Find sets it to the section's position, and it then becomes the
                // loop counter over that section's entry.
                if (FSections.Find(Section, ref Index)) {
                    E = (((TMemIniEntry)(FSections.get_Objects(Index))));
                    int Stop0 = 0;
                    Stop = (E.Count - 1);
                    Index = 0;
                    if ((Stop >= Index)) {
                        Stop0 = (Stop + 1);
                        do {
                            Strings.Add(E[Index]);
                            Index = (Index + 1);
                        } 
                        while ((Stop0 != Index));
                    }
                }
            }
            finally {
                Strings.EndUpdate();
            }
        }
        
        /// <summary>procedure TMemIniFile.ReadSections</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure ReadSections(Strings: TStrings); override;</remarks>
        public override void ReadSections(TStrings Strings) {
            // Replaces the caller's list with the section names, in FSections' sorted order.
            Strings.Assign(FSections);
        }
        
        /// <summary>procedure TMemIniFile.ReadSectionValues</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure ReadSectionValues(const Section: string; Strings: TStrings); override;</remarks>
        public override void ReadSectionValues([System.Runtime.InteropServices.In()] string Section, TStrings Strings) {
            // Same walk as ReadSection, but each added string comes from the entry's get_Values
            // accessor.
            Strings.BeginUpdate();
            int Stop = default;
            TMemIniEntry E = default;
            int Index = default;
            try {
                Strings.Clear();
                if (FSections.Find(Section, ref Index)) {
                    E = (((TMemIniEntry)(FSections.get_Objects(Index))));
                    int Stop0 = 0;
                    Stop = (E.Count - 1);
                    Index = 0;
                    if ((Stop >= Index)) {
                        Stop0 = (Stop + 1);
                        do {
                            Strings.Add(E.get_Values(Index));
                            Index = (Index + 1);
                        } 
                        while ((Stop0 != Index));
                    }
                }
            }
            finally {
                Strings.EndUpdate();
            }
        }
        
        /// <summary>function TMemIniFile.ReadString</summary>
        /// <remarks>Original declaration from MemIni.pas: function ReadString(const Section, Ident, Default: string): string; override;</remarks>
        public override string ReadString([System.Runtime.InteropServices.In()] string Section, 
                [System.Runtime.InteropServices.In()] string Ident, [System.Runtime.InteropServices.In()] string Default) {
            string Result = default;
            TMemIniEntry E = default;
            int I = default;
            if (FSections.Find(Section, ref I)) {
                E = (((TMemIniEntry)(FSections.get_Objects(I))));
                if (E.Find(Ident, ref I)) {
                    // Lines are stored as "Ident=Value", so copying from the one-based position
                    // Length(Ident) + 2 skips the ident and the separator. For Ident "Port" and
                    // the line "Port=8080", copying starts at 6 and returns "8080".
                    Result = DelphiUnit.Copy(E.get_Entries(I), (DelphiUnit.Length(Ident) + 2), 
                            int.MaxValue);
                }
                else {
                    Result = Default;
                }
            }
            else {
                // Default is returned for a missing section as well as a missing key, while a key
                // stored with an empty value returns "".
                Result = Default;
            }
            return Result;
        }
        
        /// <summary>procedure TMemIniFile.Rename</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure Rename(const FileName: string; Reload: Boolean);</remarks>
        public void Rename([System.Runtime.InteropServices.In()] string FileName, bool Reload) {
            // Both name fields change, so UpdateFile writes to the new path and FileName reports
            // it.
            FFileName = FileName;
            base.FFileName = FileName;
            // With Reload, the in-memory data is replaced by the new file's contents, or emptied
            // if that file does not exist. Without it, the current data stays and can be saved
            // under the new name.
            if (Reload) {
                LoadValues();
            }
        }
        
        /// <summary>procedure TMemIniFile.SetStrings</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure SetStrings(List: TStrings);</remarks>
        public void SetStrings(TStrings List) {
            // Clear runs first, so the list fully replaces the stored sections and their old
            // entries are freed.
            Clear();
            int Stop = 0;
            int I = 0;
            TMemIniEntry E = null;
            string S = default;
            Stop = (List.Count - 1);
            I = 0;
            if ((Stop >= I)) {
                Stop = (Stop + 1);
                do {
                    S = List.get_Strings(I);
                    // Empty lines and lines starting with ';' are skipped. S[0] is zero-based,
                    // while the Copy below is one-based.
                    if (DelphiUnit.String_op_Inequality(S, "") && (S[0] != ';')) {
                        // A header needs '[' first and ']' last. For "[Net]", of length 5, Copy
                        // from 2 for 3 characters gives "Net", and the following lines go to that
                        // section until the next header.
                        if ((S[0] == '[') && (S[(DelphiUnit.Length(S) - 1)] == ']')) {
                            E = AddSection(DelphiUnit.Copy(S, 2, (DelphiUnit.Length(S) - 2)));
                        }
                        else {
                            // Lines before the first header find E still null and are dropped;
                            // other lines are stored exactly as written, without trimming.
                            E?.Add(S);
                        }
                    }
                    I = (I + 1);
                } 
                while ((Stop != I));
            }
            FChanged = true;
        }
        
        /// <summary>procedure TMemIniFile.UpdateFile</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure UpdateFile; override;</remarks>
        public override void UpdateFile() {
            // A fresh list is used so that the text GetStrings appends holds only this store's
            // contents.
            TStringList List = new TStringList();
            try {
                GetStrings(List);
                // Saves to TMemIniFile's own FFileName, which Rename keeps in step with FileName.
                List.SaveToFile(FFileName);
                // Reached only after the save succeeds, so a failed write leaves Changed as it
                // was, and the list is still freed.
                FChanged = false;
            }
            finally {
                List.Free();
            }
        }
        
        /// <summary>procedure TMemIniFile.WriteString</summary>
        /// <remarks>Original declaration from MemIni.pas: procedure WriteString(const Section, Ident, Value: string);</remarks>
        public override void WriteString([System.Runtime.InteropServices.In()] string Section, 
                [System.Runtime.InteropServices.In()] string Ident, [System.Runtime.InteropServices.In()] string Value) {
            TMemIniEntry E = default;
            string S = default;
            int I = default;
            // A missing section is created on demand, so writing to a new section needs no prior
            // setup.
            if (FSections.Find(Section, ref I)) {
                E = (((TMemIniEntry)(FSections.get_Objects(I))));
            }
            else {
                E = AddSection(Section);
            }
            S = (Ident + ("=" + Value));
            // Any existing line for Ident is removed before the new one is added, so a key keeps a
            // single line: writing "81" to "Port" over "Port=80" leaves only "Port=81".
            if (E.Find(Ident, ref I)) {
                E.Delete(I);
            }
            E.Add(S);
            FChanged = true;
        }

        [Browsable(false)]
        public bool Changed {
            get {
                return FChanged;
            }
            // Lets a caller clear the flag without saving, or set it to force a later save.
            set {
                FChanged = value;
            }
        }
    }
}
