using System;
using System.ComponentModel;
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;
using Borland.Vcl.TypInfo;
using TypInfoUnit = Borland.Vcl.TypInfo.Unit;

namespace raltaLia
{
    /// <summary>
    /// The TsiCustomLang methods that the other parts call and that no rendered file held: the
    /// string-cache refresh, charsets and UTF-8 storage, property paths of the extended
    /// translations, and the checks Loaded and BuildList run.
    /// </summary>
    public partial class TsiCustomLang
    {
        /// <summary>
        /// Rebuilds the run-time caches of the Strings list: FStringsColl sorted by ID for
        /// GetText, FLangStringsColl sorted by the resource language's text.
        /// </summary>
        public void UpdateStrCollections()
        {
            LoadStringsColl(FStringsColl, 0);
            LoadStringsColl(FLangStringsColl, FResourceLanguageIndex);
        }

        /// <summary>
        /// The charset of language ALang: the owner's row of the CharSets list names it
        /// (CHARSETSTR); DEFAULT_CHARSET when the name is none of the 19 known ones.
        /// </summary>
        protected internal TFontCharset GetCharsetForLanguage(int ALang)
        {
            // A component read from a SIB stream has no owner yet while its data is read.
            Component Owner = TComponentHelper.get_Owner(this);
            string CharsetName = Owner == null ? "" : GetStringValue(FCharSets, TObjectHelper.ClassName(Owner), ALang);
            for (int I = 0; I < 19; I++)
            {
                if (Unit.siCompareStr(Unit.CHARSETSTR[I], CharsetName) == 0)
                    return (TFontCharset)Unit.CHARSETVALS[I];
            }
            return TFontCharset.DEFAULT_CHARSET;
        }

        /// <summary>
        /// Converts the stored translations when StoreAsUTF8 changes: Encode turns each language's
        /// text into UTF-8 with that language's charset, otherwise back. The identifiers, and the
        /// Fonts and CharSets lists, which hold names, stay as they are.
        /// </summary>
        protected internal void UTF8EncodeDecode(bool Encode)
        {
            for (TStringsType st = TStringsType.stCaptions; (byte)st < StringsTypeBound; st++)
            {
                TStrings List = GetPropListByType(st);
                if (List == null || object.Equals(List, FFonts) || object.Equals(List, FCharSets))
                    continue;
                for (int I = 0; I < List.Count; I++)
                    List.set_Strings(I, UTF8EncodeDecodeEntry(List.get_Strings(I), 1, Encode));
            }
            for (int I = 0; I < FExtendedTranslations.Count; I++)
                FExtendedTranslations[I].Values = UTF8EncodeDecodeEntry(FExtendedTranslations[I].Values, 0, Encode);
            // At run time GetText reads the Strings list's caches, so they take the converted texts.
            if (!InDesignMode())
                UpdateStrCollections();
        }

        /// <summary>One entry's translations converted; fields before FirstLang are left alone.</summary>
        private string UTF8EncodeDecodeEntry(string S, int FirstLang, bool Encode)
        {
            string[] Fields = (S ?? "").Split((char)FLangDelim);
            for (int I = FirstLang; I < Fields.Length; I++)
            {
                if (Fields[I] == "")
                    continue;
                byte CharSet = (byte)GetCharsetForLanguage(I - FirstLang + 1);
                if (Encode)
                    Fields[I] = Unit.siAnsiToUTF8(ToAnsiString(Fields[I]), CharSet);
                else
                    Fields[I] = FromAnsiBytes(Unit.siUTF8ToAnsi(Fields[I], CharSet).Data);
            }
            return string.Join(((char)FLangDelim).ToString(), Fields);
        }

        /// <summary>
        /// Removes the entries of components that are no longer on the owner. Entries are keyed by
        /// the component name (for MultiLines, OtherStrings and Collections the part before the
        /// first '.'); the owner's own rows are keyed by its class name.
        /// </summary>
        private static void CheckRemovedComps(TsiCustomLang Self, TStrings AStrings, TStringsType Propty)
        {
            Component Owner = TComponentHelper.get_Owner(Self);
            string OwnerClassName = TObjectHelper.ClassName(Owner);
            string Delim = ((char)Self.FLangDelim).ToString();
            for (int I = AStrings.Count - 1; I >= 0; I--)
            {
                string Name = AStrings.get_Strings(I);
                Name = Name.Substring(0, Math.Max(Borland.Delphi.System.Unit.Pos(Delim, Name) - 1, 0));
                if (Propty == TStringsType.stMultiLines || Propty == TStringsType.stOtherStrings || Propty == TStringsType.stCollections)
                    Name = Name.Substring(0, Math.Max(Borland.Delphi.System.Unit.Pos(".", Name) - 1, 0));
                if (Unit.siCompareText(Name, OwnerClassName) != 0 && TComponentHelper.FindComponent(Owner, Name) == null)
                    AStrings.Delete(I);
            }
        }

        /// <summary>
        /// Whether ACaption (without '&amp;') is one of the standard dialogs' captions that only
        /// NeedAllDlgs adds (DelphiCaptions 16 to 86).
        /// </summary>
        protected internal static bool IsNewDialogCaption(string ACaption)
        {
            for (int I = 15; I < Unit.DelphiCaptions.Length; I++)
            {
                if (Unit.ReplaceStr(Unit.DelphiCaptions[I], "&", "", true) == ACaption)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Whether the stored entries were written with the tab delimiter (9) while LangDelim is
        /// another one (a LangDelim of 9 is not streamed): an entry holds tabs but no LangDelim.
        /// </summary>
        private static bool NeedsDelimRefresh(TsiCustomLang Self)
        {
            if (Self.FLangDelim == 9)
                return false;
            for (TStringsType st = TStringsType.stCaptions; (byte)st < StringsTypeBound; st++)
            {
                TStrings List = Self.GetPropListByType(st);
                if (List == null)
                    continue;
                for (int I = 0; I < List.Count; I++)
                {
                    string S = List.get_Strings(I) ?? "";
                    if (S.IndexOf((char)9) >= 0 && S.IndexOf((char)Self.FLangDelim) < 0)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The object whose property the path names: the path is "Comp.Prop…", Comp being a
        /// component of the owner or the owner's class name; each middle part is a class property
        /// ("Font") or a collection item ("Columns[2]"), the last part the property. nil when a
        /// part is not found.
        /// </summary>
        public object GetObjByPath(string Path)
        {
            MemberHolder Frame = new MemberHolder();
            Component Owner = TComponentHelper.get_Owner(this);
            int P = Borland.Delphi.System.Unit.Pos(".", Path);
            string CompName = Path.Substring(0, Math.Max(P - 1, 0));
            string S = Path.Substring(P);
            object Result;
            if (Unit.siCompareText(CompName, TObjectHelper.ClassName(Owner)) == 0)
                Result = Owner;
            else
                Result = TComponentHelper.FindComponent(Owner, CompName);
            while (Result != null && Borland.Delphi.System.Unit.Pos(".", S) > 0)
            {
                Result = FindObjectByPath(ref Frame, S, Result);
                S = S.Substring(Borland.Delphi.System.Unit.Pos(".", S));
            }
            return Result;
        }

        /// <summary>The property the path ends with, on the object GetObjByPath finds; nil when absent.</summary>
        private System.Reflection.MemberInfo GetPropInfoByPath(string Path, out object Obj)
        {
            Obj = GetObjByPath(Path);
            if (Obj == null)
                return null;
            return TypInfoUnit.GetPropInfo(Obj.GetType(), Path.Substring(Path.LastIndexOf('.') + 1));
        }

        /// <summary>The type kind of the property the path names; tkUnknown when it is not found.</summary>
        public TTypeKind GetPropTypeByPath(string Path)
        {
            System.Reflection.MemberInfo PInfo = GetPropInfoByPath(Path, out object Obj);
            return PInfo == null ? TTypeKind.tkUnknown : TPropInfoHelper.TypeKind(PInfo);
        }

        /// <summary>
        /// The value of the property the path names, as the extended translations hold it: a set
        /// as the comma text of its members, a TStrings as its comma text, others as their text;
        /// "" when the property is not found.
        /// </summary>
        public string GetPropValueByPath(string Path)
        {
            System.Reflection.MemberInfo PInfo = GetPropInfoByPath(Path, out object Obj);
            if (PInfo == null)
                return "";
            switch (TPropInfoHelper.TypeKind(PInfo))
            {
                case TTypeKind.tkSet:
                    TStringList Members = new TStringList();
                    try
                    {
                        Unit.GetSetMembers(PInfo, Members);
                        int Value = TypInfoUnit.GetOrdProp(Obj, PInfo);
                        for (int I = Members.Count - 1; I >= 0; I--)
                        {
                            if ((Value & Convert.ToInt32(Enum.Parse(TPropInfoHelper.PropType(PInfo), Members[I]))) == 0)
                                Members.Delete(I);
                        }
                        return Members.CommaText;
                    }
                    finally
                    {
                        Members.Free();
                    }
                case TTypeKind.tkClass:
                    TStrings Lines = TypInfoUnit.GetObjectProp(Obj, PInfo) as TStrings;
                    return Lines == null ? "" : Lines.CommaText;
                default:
                    return siGetStrprop(Obj, PInfo);
            }
        }

        /// <summary>
        /// Applies the active language of the extended translations: each item's translation (or
        /// the default language's, as for the other lists) is set on the property its identifier
        /// names, by the item's property type. Empty translations and lost paths change nothing.
        /// </summary>
        protected internal void ChangeLangForExtended()
        {
            for (int I = 0; I < FExtendedTranslations.Count; I++)
            {
                TsiExtendedItem Item = FExtendedTranslations[I];
                // Values holds no identifier: language n is its n-th field, empty ones counted.
                string Delim = ((char)FLangDelim).ToString();
                string S = Unit.ExtractField(FActLang, Item.Values, Delim);
                if (string.IsNullOrEmpty(S) && FUseDefaultLanguage)
                    S = Unit.ExtractField(FDefaultLanguage, Item.Values, Delim);
                if (string.IsNullOrEmpty(S) && FTranslateType == TTranslateType.ttGetDefault)
                    S = Unit.ExtractField(1, Item.Values, Delim);
                if (string.IsNullOrEmpty(S))
                    continue;
                System.Reflection.MemberInfo PInfo = GetPropInfoByPath(Item.Identifier, out object Obj);
                if (PInfo == null)
                    continue;
                switch (Item.PropertyType)
                {
                    case TTypeKind.tkEnumeration:
                        TypInfoUnit.SetEnumProp(Obj, PInfo, S);
                        break;
                    case TTypeKind.tkSet:
                        TStringList Members = new TStringList();
                        try
                        {
                            Members.CommaText = S;
                            int Value = 0;
                            for (int J = 0; J < Members.Count; J++)
                                Value |= Convert.ToInt32(Enum.Parse(TPropInfoHelper.PropType(PInfo), Members[J], true));
                            TypInfoUnit.SetOrdProp(Obj, PInfo, Value);
                        }
                        finally
                        {
                            Members.Free();
                        }
                        break;
                    case TTypeKind.tkClass:
                        TStrings Lines = TypInfoUnit.GetObjectProp(Obj, PInfo) as TStrings;
                        if (Lines != null)
                            Lines.CommaText = S;
                        break;
                    default:
                        siSetStrProp(Obj, PInfo, S);
                        break;
                }
            }
        }

        /// <summary>
        /// The language names a translation file holds, in its order: a SIB file's entry for the
        /// owner's class, else the "Language_n" keys of a text file up to the first empty one.
        /// </summary>
        protected internal void GetLanguageNamesFromFile(string AFileName, TStrings ALangNames)
        {
            ALangNames.Clear();
            if (Unit.siIsBinaryFile(AFileName))
            {
                TSIBFileManager SibMgr = new TSIBFileManager(AFileName);
                try
                {
                    for (int I = 0; I < SibMgr.CompCount; I++)
                    {
                        if (Unit.siCompareText(SibMgr.get_OwnerNames(I), TObjectHelper.ClassName(TComponentHelper.get_Owner(this))) == 0)
                        {
                            ALangNames.Assign(SibMgr[I].LangNames);
                            break;
                        }
                    }
                }
                finally
                {
                    SibMgr.Free();
                }
                return;
            }
            MemIni.TsiMemIniFile IniFile = new MemIni.TsiMemIniFile(AFileName);
            try
            {
                string S;
                int I = 1;
                do
                {
                    S = IniFile.ReadString("Language names - for internal use only!", "Language_" + Borland.Vcl.SysUtils.Unit.IntToStr(I), "");
                    if (!string.IsNullOrEmpty(S))
                        ALangNames.Add(S);
                    I++;
                }
                while (!string.IsNullOrEmpty(S));
            }
            finally
            {
                IniFile.Free();
            }
        }
    }
}
