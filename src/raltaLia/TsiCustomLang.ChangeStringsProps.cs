/*
 * Writes the active language's texts from a list of stored entries onto the owner's components
 * through run-time type information, and includes a small 1-based string-delete helper used while
 * parsing entry names. Each entry names a component, a property path and the per-language texts
 * separated by the language delimiter. IntExtractTranslation picks the text for FActLang, test
 * mode may build one, and ttGetDefault falls back to the first language. Collection entries go
 * through an indexed item of a TCollection; the other list types set string properties, string
 * lists, fonts and charsets, or the SysUtils locale globals. Collection entries whose property or
 * held object cannot be found are removed from the caller's list as they are met.
 */
using System;
using System.ComponentModel;
using System.Reflection;

using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Forms;
using Borland.Vcl.Graphics;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.TypInfo;
using DelphiUnit = Borland.Delphi.System.Unit;
using SysUtilsUnit = Borland.Vcl.SysUtils.Unit;
using TypInfoUnit = Borland.Vcl.TypInfo.Unit;

namespace raltaLia
{
    public partial class TsiCustomLang : Component
    {
        #region - HelperMethods -
        /// <summary>
        /// Applies one list of entries of type Propty for the current language. Frame is read only
        /// for TestMode, and Self supplies the owner, the delimiter, the active language, the
        /// translate type and the do-not list. AStrings is changed in place: DelOldNames runs on it
        /// first, and in the collection branch unresolved entries are deleted from it. String and
        /// list properties are written only when a non-empty text differs from the current value.
        /// </summary>
        private static void ChangeStringsProps(ref TestModeState Frame, TsiCustomLang Self, TStrings AStrings, TStringsType Propty)
        {
            // S holds the part of a property path after the first dot, the property to read on the
            // object that LName returns. It stays empty for one-level paths, and later branches
            // test for that.
            string S = String.Empty;
            int i, j, n;
            Component ControlObj;
            MemberInfo ControlPI, PI;
            object PropObj;
            object SubObj;
            string Name, SubPropName, Value, LName;
            // qstr is reused: first for the raw entry, then for the current value of the target,
            // which is compared with stemp1 before any write.
            string qstr;
            string stemp1;
            TFont Font;
            TStrings s1, s2;
            bool s1s;
            // actindex and actwordwrap save a list control's selection and a memo's word wrap
            // across a line-by-line rewrite of its strings.
            int actindex;
            bool actwordwrap;
            TTypeKind Kind;

            // DelOldNames runs before the emptiness test, so a list that is empty after that call
            // returns with no further work.
            Self.DelOldNames(AStrings, Propty);

            if (AStrings.Count == 0)
            {
                return;
            }
            // Collection entries have the shape Ctl1.Columns[2].Title.Caption followed by the
            // language delimiter and the texts: a component, a collection property (or Obj.Coll
            // for a collection on a sub-object), an item index in brackets, then the property path
            // on the item.
            if (Propty == TStringsType.stCollections)
            {
                i = 0;
                // A while loop is used instead of for because deleting entry i shifts the next
                // entry into slot i. The deleting paths continue without incrementing i, and every
                // other path increments i before moving on.
                while (i <= AStrings.Count - 1)
                {
                    try
                    {
                        // An EListError while reading the entry is turned into an empty name.
                        Name = AStrings.get_Strings(i);
                    }
                    catch (EListError)
                    {
                        Name = "";
                    }
                    // Pos is 1-based and returns 0 when the text is absent. The component name is
                    // everything before the first dot, so Ctl1.Columns[2].Title.Caption gives
                    // Ctl1.
                    SubPropName = CopyStr(Name, 1, DelphiUnit.Pos(".", Name) - 1);
                    // Components listed in FDoNotList are passed over, but their entries stay in
                    // the list.
                    if (Self.FDoNotList.IndexOf(SubPropName) >= 0)
                    {
                        i++;
                        continue;
                    }
                    // LName runs from just after "Ctl1." up to the character before '['. In the
                    // example it starts at 4 + 2 = 6, and its length is Pos('[') 13 - 4 - 2 = 7,
                    // which gives Columns.
                    LName = CopyStr(Name, SubPropName.Length + 2, DelphiUnit.Pos("[", Name) - SubPropName.Length - 2);
                    S = "";
                    // A dotted LName such as Obj.Coll means the collection sits on a sub-object.
                    // DeleteStr drops everything through the first dot to leave S as Coll, then
                    // cuts LName from that dot onward to leave Obj.
                    if (DelphiUnit.Pos(".", LName) > 0)
                    {
                        S = LName;
                        DeleteStr(ref S, 1, DelphiUnit.Pos(".", S));
                        DeleteStr(ref LName, DelphiUnit.Pos(".", LName), Int32.MaxValue);
                    }
                    qstr = Name;
                    // Value starts two characters after ']', skipping the bracket and the dot that
                    // follows it, and is then cut before the first delimiter. The example gives
                    // Title.Caption.
                    Value = CopyStr(qstr, DelphiUnit.Pos("]", qstr) + 2, Int32.MaxValue);
                    Value = CopyStr(Value, 1, DelphiUnit.Pos(((char)Self.FLangDelim).ToString(), Value) - 1);
                    // The item index is the number between the brackets. A non-numeric index makes
                    // StrToInt raise EConvertError, and nothing in this method catches it.
                    n = SysUtilsUnit.StrToInt(CopyStr(qstr, DelphiUnit.Pos("[", qstr) + 1, DelphiUnit.Pos("]", qstr) - DelphiUnit.Pos("[", qstr) - 1));

                    // stemp1 is the text for FActLang. In test mode, a language after the first
                    // with no text of its own gets one built from the entry by
                    // CreateStrForTestMode.
                    stemp1 = Self.IntExtractTranslation(Name, Self.FLangDelim, Self.FActLang);
                    if (Frame.TestMode && string.IsNullOrEmpty(stemp1) && Self.FActLang > 1)
                    {
                        stemp1 = Self.CreateStrForTestMode(Name, Self.FLangDelim);
                    }
                    // Under ttGetDefault, an empty translation falls back to the first language's
                    // text, as stored like a translation, so the property is still written.
                    if (string.IsNullOrEmpty(stemp1) && Self.FTranslateType == TTranslateType.ttGetDefault)
                    {
                        stemp1 = MemIni.Unit.ExtractTranslation(Name, Self.FLangDelim, 1);
                    }
                    // The component is found by name among the owner's components, and ControlPI
                    // is the property named by LName on its class. If the class has no such
                    // property, the entry is deleted and i stays in place.
                    ControlObj = TComponentHelper.FindComponent(TComponentHelper.get_Owner(Self), SubPropName);
                    ControlPI = TypInfoUnit.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(ControlObj)), LName);
                    if (ControlPI == null)
                    {
                        AStrings.Delete(i);
                        continue;
                    }
                    // Two-level path: read Obj from the control, then its property S cast to
                    // TCollection, then item n. A null Obj only skips the entry; it is not
                    // deleted.
                    if (!string.IsNullOrEmpty(S))
                    {
                        PropObj = Unit.siGetObjectProp(ControlObj, ControlPI);
                        if (PropObj == null)
                        {
                            i++;
                            continue;
                        }
                        PropObj = (Unit.siGetObjectProp(PropObj, TypInfoUnit.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(PropObj)), S)) as TCollection).get_Items(n);
                        // Here Value is a single property name on the item. If the item's class
                        // lacks it, the entry is deleted.
                        PI = TypInfoUnit.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(PropObj)), Value);
                        if (PI == null)
                        {
                            AStrings.Delete(i);
                            continue;
                        }
                        // For class-typed properties the held object is fetched first. A null
                        // object deletes the entry, and a TStrings object is rewritten line by
                        // line. Otherwise the property is read and written as a string.
                        SubObj = null;
                        if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PI)) == TTypeKind.tkClass)
                        {
                            SubObj = Unit.siGetObjectProp(PropObj, PI) as MarshalByRefObject;
                        }
                        if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PI)) == TTypeKind.tkClass && SubObj == null)
                        {
                            AStrings.Delete(i);
                            continue;
                        }
                        if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PI)) == TTypeKind.tkClass && SubObj is TStrings)
                        {
                            // Collection texts are compared with the list's Text, so stemp1 holds
                            // lines split by line breaks. This differs from the CommaText form
                            // used for stMultiLines further down.
                            qstr = (SubObj as TStrings).Text;
                            if (!string.IsNullOrEmpty(stemp1) && stemp1 != qstr)
                            {
                                s1 = new TStringList();
                                try
                                {
                                    s2 = SubObj as TStrings;
                                    s1.Text = stemp1;
                                    s1s = false;
                                    // Sorting is switched off during the copy so each translated
                                    // line lands at its own index, because VCL refuses indexed
                                    // writes to a sorted TStringList. The previous Sorted state is
                                    // restored afterwards.
                                    if (s2 is TStringList)
                                    {
                                        s1s = ((TStringList)s2).Sorted;
                                        ((TStringList)s2).Sorted = false;
                                    }
                                    // n is reused as the line counter here, since the item index
                                    // parsed earlier has already been used to fetch the item.
                                    for (n = 0; n <= s1.Count - 1; n++)
                                    {
                                        stemp1 = s1.get_Strings(n);
                                        // siInterceptStringChange, when assigned, may rewrite each
                                        // line before it is stored. It receives the control and
                                        // the item's property info.
                                        if (Unit.siInterceptStringChange != null)
                                        {
                                            Unit.siInterceptStringChange(ControlObj, PI, ref stemp1);
                                        }
                                        if (n <= s2.Count - 1)
                                        {
                                            s2.set_Strings(n, stemp1);
                                        }
                                        else
                                        {
                                            s2.Add(stemp1);
                                        }
                                    }
                                    while (s2.Count > s1.Count)
                                    {
                                        s2.Delete(s2.Count - 1);
                                    }
                                    if (s2 is TStringList)
                                    {
                                        ((TStringList)s2).Sorted = s1s;
                                    }
                                }
                                finally
                                {
                                    // Only the scratch list is freed here; s2 is the component's
                                    // own list.
                                    s1.Free();
                                }
                            }
                        }
                        else
                        {
                            try
                            {
                                // Errors while reading the current value are swallowed, so one
                                // unreadable property does not end the loop.
                                qstr = Self.siGetStrprop(PropObj, PI);
                            }
                            catch
                            {
                            }
                            // The property is written only when a translation exists and differs
                            // from the current value.
                            if (!string.IsNullOrEmpty(stemp1) && stemp1 != qstr)
                            {
                                Self.siSetStrProp(PropObj, PI, stemp1);
                            }
                        }
                    }
                    else
                    {
                        // One-level path: the collection is the control's own property. A Value
                        // without a dot names a property on item n. A dotted Value such as
                        // Title.Caption names a property of an object held by the item.
                        if (DelphiUnit.Pos(".", Value) == 0)
                        {
                            // Here the item comes straight from ControlObj's LName property cast
                            // to TCollection. The handling that follows matches the two-level
                            // branch above.
                            PropObj = (Unit.siGetObjectProp(ControlObj, ControlPI) as TCollection).get_Items(n);
                            PI = TypInfoUnit.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(PropObj)), Value);
                            if (PI == null)
                            {
                                AStrings.Delete(i);
                                continue;
                            }
                            SubObj = null;
                            if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PI)) == TTypeKind.tkClass)
                            {
                                SubObj = Unit.siGetObjectProp(PropObj, PI) as MarshalByRefObject;
                            }
                            if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PI)) == TTypeKind.tkClass && SubObj == null)
                            {
                                AStrings.Delete(i);
                                continue;
                            }
                            if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(PI)) == TTypeKind.tkClass && SubObj is TStrings)
                            {
                                // This is the same line-by-line rewrite as above: compare with
                                // Text, switch off sorting, overwrite, append or trim lines, then
                                // restore sorting.
                                qstr = (SubObj as TStrings).Text;
                                if (!string.IsNullOrEmpty(stemp1) && stemp1 != qstr)
                                {
                                    s1 = new TStringList();
                                    try
                                    {
                                        s2 = SubObj as TStrings;
                                        s1.Text = stemp1;
                                        s1s = false;
                                        if (s2 is TStringList)
                                        {
                                            s1s = ((TStringList)s2).Sorted;
                                            ((TStringList)s2).Sorted = false;
                                        }
                                        for (n = 0; n <= s1.Count - 1; n++)
                                        {
                                            stemp1 = s1.get_Strings(n);
                                            if (Unit.siInterceptStringChange != null)
                                            {
                                                Unit.siInterceptStringChange(ControlObj, PI, ref stemp1);
                                            }
                                            if (n <= s2.Count - 1)
                                            {
                                                s2.set_Strings(n, stemp1);
                                            }
                                            else
                                            {
                                                s2.Add(stemp1);
                                            }
                                        }
                                        while (s2.Count > s1.Count)
                                        {
                                            s2.Delete(s2.Count - 1);
                                        }
                                        if (s2 is TStringList)
                                        {
                                            ((TStringList)s2).Sorted = s1s;
                                        }
                                    }
                                    finally
                                    {
                                        s1.Free();
                                    }
                                }
                            }
                            else
                            {
                                try
                                {
                                    qstr = Self.siGetStrprop(PropObj, PI);
                                }
                                catch
                                {
                                }
                                if (!string.IsNullOrEmpty(stemp1) && stemp1 != qstr)
                                {
                                    Self.siSetStrProp(PropObj, PI, stemp1);
                                }
                            }
                        }
                        else
                        {
                            // For Title.Caption, the first part (Title) must be a property of the
                            // item holding a non-null object, and the second part (Caption) a
                            // property of that object. A miss at any step deletes the entry. Parts
                            // after the second, as split by Unit.ExtractWord, are not consulted.
                            PropObj = (Unit.siGetObjectProp(ControlObj, ControlPI) as TCollection).get_Items(n);
                            PI = TypInfoUnit.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(PropObj)), Unit.ExtractWord(1, Value, "."));
                            if (PI == null)
                            {
                                AStrings.Delete(i);
                                continue;
                            }
                            SubObj = Unit.siGetObjectProp(PropObj, PI) as MarshalByRefObject;
                            if (SubObj == null)
                            {
                                AStrings.Delete(i);
                                continue;
                            }
                            PI = TypInfoUnit.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(SubObj)), Unit.ExtractWord(2, Value, "."));
                            if (PI == null)
                            {
                                AStrings.Delete(i);
                                continue;
                            }
                            // The final property is read and written as a string, whatever its
                            // kind, and only a differing non-empty translation is written.
                            try
                            {
                                qstr = Self.siGetStrprop(SubObj, PI);
                            }
                            catch
                            {
                            }
                            if (!string.IsNullOrEmpty(stemp1) && stemp1 != qstr)
                            {
                                Self.siSetStrProp(SubObj, PI, stemp1);
                            }
                        }
                    }
                    // Only entries kept in the list reach this point, so the next slot holds the
                    // next entry.
                    i++;
                }
            }
            else
            {
                // Non-collection lists: n becomes the first 1-based entry to process, where 2
                // skips the first entry and 1 processes all of them. The skip needs a type ordered
                // at or below stHints or stFonts, an owner that is a TForm, TranslateOwner set,
                // and a first entry containing the owner's class name followed by the delimiter.
                if (Propty <= TStringsType.stHints || Propty == TStringsType.stFonts)
                {
                    n = 2;
                }
                else
                {
                    n = 1;
                }
                if (n == 2)
                {
                    // If any one of these conditions fails, n drops back to 1 and the first entry
                    // is handled like the rest.
                    if (!(TComponentHelper.get_Owner(Self) is TForm) || !Self.TranslateOwner || DelphiUnit.Pos(TObjectHelper.ClassName(TObjectHelper.ClassType(TComponentHelper.get_Owner(Self))) + ((char)Self.FLangDelim).ToString(), AStrings.get_Strings(0)) == 0)
                    {
                        n--;
                    }
                }
                // i is 1-based, so entry i - 1 is read. Nothing is deleted in this branch, so a
                // plain for loop is enough.
                for (i = n; i <= AStrings.Count; i++)
                {
                    try
                    {
                        Name = AStrings.get_Strings(i - 1);
                    }
                    catch (EListError)
                    {
                        Name = "";
                    }
                    // n is now reused as the delimiter position, which is 0 when the entry has no
                    // delimiter.
                    n = DelphiUnit.Pos(((char)Self.FLangDelim).ToString(), Name);
                    switch (Propty)
                    {
                        // Multi-line and other-string entries carry a property path. Ctl1.Prop.Sub
                        // gives SubPropName Ctl1, LName Prop and S Sub. The length Pos(delim) - 1
                        // - Pos('.') covers exactly Prop.Sub: with the delimiter at 14 and the
                        // first dot at 5, that is 8 characters from position 6.
                        case TStringsType.stMultiLines :
                        case TStringsType.stOtherStrings :

                            SubPropName = CopyStr(Name, 1, DelphiUnit.Pos(".", Name) - 1);
                            LName = CopyStr(Name, SubPropName.Length + 2, n - 1 - DelphiUnit.Pos(".", Name));
                            S = "";
                            if (DelphiUnit.Pos(".", LName) > 0)
                            {
                                S = LName;
                                DeleteStr(ref S, 1, DelphiUnit.Pos(".", S));
                                DeleteStr(ref LName, DelphiUnit.Pos(".", LName), Int32.MaxValue);
                            }

                            break;

                        // Other types name only the component before the delimiter, and the
                        // property name comes from the fixed table Unit.PropNames indexed by the
                        // type. With no delimiter, n becomes 32767 and the whole entry is taken as
                        // the component name.
                        default :

                            if (n == 0)
                            {
                                n = 32767;
                            }
                            SubPropName = CopyStr(Name, 1, n - 1);
                            LName = Unit.PropNames[(int) Propty];

                            break;
                    }
                    // Entries for components in FDoNotList are passed over without being removed.
                    if (Self.FDoNotList.IndexOf(SubPropName) < 0)
                    {
                        stemp1 = Self.IntExtractTranslation(Name, Self.FLangDelim, Self.FActLang);
                        // Test-mode text is not generated for fonts, locales or charsets.
                        if (Frame.TestMode && Propty != TStringsType.stFonts && Propty != TStringsType.stLocales && Propty != TStringsType.stCharSets && string.IsNullOrEmpty(stemp1) && Self.FActLang > 1)
                        {
                            stemp1 = Self.CreateStrForTestMode(Name, Self.FLangDelim);
                        }
                        // The first language's text stays as stored, as a translation does, since
                        // setting a string property decodes it; fonts, locales and charsets take it
                        // as GetTextFromByIndex gives it.
                        if (string.IsNullOrEmpty(stemp1) && Self.FTranslateType == TTranslateType.ttGetDefault)
                        {
                            stemp1 = Propty == TStringsType.stFonts || Propty == TStringsType.stLocales || Propty == TStringsType.stCharSets ? Self.GetTextFromByIndex(AStrings, i - 1, true) : MemIni.Unit.ExtractTranslation(Name, Self.FLangDelim, 1);
                        }
                        // Locale entries set process-wide SysUtils formatting globals instead of a
                        // component property. SubPropName is matched against the 15 names in
                        // Unit.LocalesNames, and the position of the match picks which global is
                        // set.
                        if (Propty == TStringsType.stLocales)
                        {
                            if (!string.IsNullOrEmpty(stemp1))
                            {
                                // The break after the switch ends the search at the first matching
                                // name.
                                for (j = 1; j <= 15; j++)
                                {
                                    if (SubPropName == Unit.LocalesNames[j - 1])
                                    {
                                        switch (j - 1)
                                        {
                                            case 0:
                                                SysUtilsUnit.CurrencyString = stemp1;
                                                break;
                                            case 1:
                                                // Separators take only the first character of the
                                                // text. stemp1 is known to be non-empty here, so
                                                // index 0 exists.
                                                SysUtilsUnit.ThousandSeparator = stemp1[0].ToString();
                                                break;
                                            case 2:
                                                SysUtilsUnit.DecimalSeparator = stemp1[0].ToString();
                                                break;
                                            case 3:
                                                SysUtilsUnit.DateSeparator = stemp1[0].ToString();
                                                break;
                                            case 4:
                                                SysUtilsUnit.ShortDateFormat = stemp1;
                                                break;
                                            case 5:
                                                SysUtilsUnit.LongDateFormat = stemp1;
                                                break;
                                            case 6:
                                                SysUtilsUnit.TimeSeparator = stemp1[0].ToString();
                                                break;
                                            case 7:
                                                SysUtilsUnit.TimeAMString = stemp1;
                                                break;
                                            case 8:
                                                SysUtilsUnit.TimePMString = stemp1;
                                                break;
                                            case 9:
                                                SysUtilsUnit.ShortTimeFormat = stemp1;
                                                break;
                                            case 10:
                                                SysUtilsUnit.LongTimeFormat = stemp1;
                                                break;
                                            // Month name lists are comma texts. At most 12 entries
                                            // are copied into positions 0 to 11 and any further
                                            // entries are ignored. A shorter list leaves the
                                            // remaining names as they were.
                                            case 11:
                                                TStringList k = new TStringList();
                                                try
                                                {
                                                    k.CommaText = stemp1;
                                                    for (n = 0; n <= k.Count - 1; n++)
                                                    {
                                                        if (n + 1 > 12)
                                                        {
                                                            break;
                                                        }
                                                        SysUtilsUnit.ShortMonthNames[n + 1 - 1] = k.get_Strings(n);
                                                    }
                                                }
                                                finally
                                                {
                                                    k.Free();
                                                }
                                                break;
                                            case 12:
                                                TStringList k1 = new TStringList();
                                                try
                                                {
                                                    k1.CommaText = stemp1;
                                                    for (n = 0; n <= k1.Count - 1; n++)
                                                    {
                                                        if (n + 1 > 12)
                                                        {
                                                            break;
                                                        }
                                                        SysUtilsUnit.LongMonthNames[n + 1 - 1] = k1.get_Strings(n);
                                                    }
                                                }
                                                finally
                                                {
                                                    k1.Free();
                                                }
                                                break;
                                            // Day name lists work the same way, with at most 7
                                            // entries copied.
                                            case 13:
                                                TStringList k2 = new TStringList();
                                                try
                                                {
                                                    k2.CommaText = stemp1;
                                                    for (n = 0; n <= k2.Count - 1; n++)
                                                    {
                                                        if (n + 1 > 7)
                                                        {
                                                            break;
                                                        }
                                                        SysUtilsUnit.ShortDayNames[n + 1 - 1] = k2.get_Strings(n);
                                                    }
                                                }
                                                finally
                                                {
                                                    k2.Free();
                                                }
                                                break;
                                            case 14:
                                                TStringList k3 = new TStringList();
                                                try
                                                {
                                                    k3.CommaText = stemp1;
                                                    for (n = 0; n <= k3.Count - 1; n++)
                                                    {
                                                        if (n + 1 > 7)
                                                        {
                                                            break;
                                                        }
                                                        SysUtilsUnit.LongDayNames[n + 1 - 1] = k3.get_Strings(n);
                                                    }
                                                }
                                                finally
                                                {
                                                    k3.Free();
                                                }
                                                break;
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The component is looked up by name on the owner. The owner itself is
                            // used when the entry names the owner's class or its component name.
                            // Entries that resolve to no component or no property are skipped, not
                            // deleted.
                            ControlObj = TComponentHelper.FindComponent(TComponentHelper.get_Owner(Self), SubPropName);
                            if (ControlObj == null && (SubPropName == TObjectHelper.ClassName(TObjectHelper.ClassType(TComponentHelper.get_Owner(Self)))
                                 || SubPropName == TComponentHelper.get_Name(TComponentHelper.get_Owner(Self))))
                            {
                                ControlObj = TComponentHelper.get_Owner(Self);
                            }
                            if (ControlObj == null)
                            {
                                continue;
                            }
                            ControlPI = TypInfoUnit.GetPropInfo(ControlObj, LName, default(TTypeKinds));
                            if (ControlPI == null)
                            {
                                continue;
                            }
                            // Only EListError is caught around the whole update. The
                            // string-property part below has its own catch-all, while other
                            // failures in the font and list parts leave this method.
                            try
                            {
                                // Font entries: the control's property must hold a TFont. The
                                // charset name is looked up in FCharSets for the same component
                                // and the active language, matched through siCompareText against
                                // the 19 names in CHARSETSTR, and the value at the same position
                                // in CHARSETVALS is assigned.
                                if (Propty == TStringsType.stFonts)
                                {
                                    PropObj = Unit.siGetObjectProp(ControlObj, ControlPI);
                                    if (!(PropObj is TFont))
                                    {
                                        continue;
                                    }
                                    Font = PropObj as TFont;
                                    qstr = Self.GetStringValue(Self.FCharSets, SubPropName, Self.FActLang);
                                    for (j = 1; j <= 19; j++)
                                    {
                                        if (Unit.siCompareText(Unit.CHARSETSTR[j - 1], qstr) == 0)
                                        {
                                            // A control that has a ParentFont property with a
                                            // non-zero ordinal value keeps its inherited font, so
                                            // neither its charset nor its name is changed.
                                            if (ControlObj is TControl && TypInfoUnit.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(ControlObj)), "ParentFont") != null && TypInfoUnit.GetOrdProp(ControlObj, TypInfoUnit.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(ControlObj)), "ParentFont")) != 0)
                                            {
                                                break;
                                            }
                                            Font.Charset = (TFontCharset)(int)Unit.CHARSETVALS[j - 1];
                                            break;
                                        }
                                    }
                                    // The charset above is applied even when stemp1 is empty, but
                                    // the font name is set only for a non-empty text.
                                    if (!string.IsNullOrEmpty(stemp1))
                                    {
                                        if (ControlObj is TControl && TypInfoUnit.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(ControlObj)), "ParentFont") != null && TypInfoUnit.GetOrdProp(ControlObj, TypInfoUnit.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(ControlObj)), "ParentFont")) != 0)
                                        {
                                            continue;
                                        }
                                        // The font object is changed in place and then assigned
                                        // back through SetObjectProp, so the control's property
                                        // setter sees the new font.
                                        Font.Name = stemp1;
                                        TypInfoUnit.SetObjectProp(ControlObj, ControlPI, Font);
                                    }
                                }
                                // A multi-line entry with a sub-property, such as Ctl1.Prop.Sub,
                                // targets the TStrings held by Sub on the object in Prop. The
                                // entry ends with continue whether or not anything was written.
                                if (Propty == TStringsType.stMultiLines && !string.IsNullOrEmpty(S) && !string.IsNullOrEmpty(stemp1))
                                {
                                    PropObj = Unit.siGetObjectProp(ControlObj, ControlPI);
                                    if (PropObj == null)
                                    {
                                        continue;
                                    }
                                    PI = TypInfoUnit.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(PropObj)), S);
                                    if (PI == null)
                                    {
                                        continue;
                                    }
                                    // The owning object is read again here. Entries where S
                                    // names no property of it were skipped above.
                                    s2 = Unit.siGetObjectProp(Unit.siGetObjectProp(ControlObj, ControlPI), PI) as TStrings;
                                    if (s2 == null)
                                    {
                                        continue;
                                    }
                                    // Multi-line texts are comma texts: stemp1 is compared with
                                    // and split by CommaText, so a translation a,b,"c d" yields
                                    // three lines.
                                    if (!string.IsNullOrEmpty(stemp1) && stemp1 != s2.CommaText)
                                    {
                                        s1 = new TStringList();
                                        try
                                        {
                                            s1.CommaText = stemp1;
                                            s1s = false;
                                            if (s2 is TStringList)
                                            {
                                                s1s = ((TStringList)s2).Sorted;
                                            }
                                            if (s2 is TStringList)
                                            {
                                                ((TStringList)s2).Sorted = false;
                                            }
                                            for (n = 0; n <= s1.Count - 1; n++)
                                            {
                                                stemp1 = s1.get_Strings(n);
                                                if (Unit.siInterceptStringChange != null)
                                                {
                                                    Unit.siInterceptStringChange(ControlObj, PI, ref stemp1);
                                                }
                                                if (n <= s2.Count - 1)
                                                {
                                                    s2.set_Strings(n, stemp1);
                                                }
                                                else
                                                {
                                                    s2.Add(stemp1);
                                                }
                                            }
                                            while (s2.Count > s1.Count)
                                            {
                                                s2.Delete(s2.Count - 1);
                                            }
                                            if (s2 is TStringList)
                                            {
                                                ((TStringList)s2).Sorted = s1s;
                                            }
                                        }
                                        finally
                                        {
                                            s1.Free();
                                        }
                                    }
                                    continue;
                                }
                                // A plain multi-line entry targets the TStrings held directly by
                                // the control's property. If reading it fails, PropObj stays null
                                // and nothing is written.
                                PropObj = null;
                                if (Propty == TStringsType.stMultiLines)
                                {
                                    try
                                    {
                                        PropObj = Unit.siGetObjectProp(ControlObj, ControlPI);
                                    }
                                    catch
                                    {
                                    }
                                }
                                if (Propty == TStringsType.stMultiLines && !string.IsNullOrEmpty(stemp1) && PropObj != null && PropObj is TStrings && stemp1 != (PropObj as TStrings).CommaText)
                                {
                                    s1 = new TStringList();
                                    try
                                    {
                                        s2 = PropObj as TStrings;
                                        s1.CommaText = stemp1;
                                        // A list control's ItemIndex is saved and put back after
                                        // its items are rewritten. For other controls the 0 is not
                                        // used.
                                        actindex = 0;
                                        if (ControlObj is TCustomListControl)
                                        {
                                            actindex = ((TCustomListControl)ControlObj).ItemIndex;
                                        }
                                        // A memo's word wrap is switched off during the rewrite
                                        // and switched back on only if it was on before.
                                        actwordwrap = false;
                                        if (ControlObj is TMemo)
                                        {
                                            actwordwrap = ((TMemo)ControlObj).WordWrap;
                                            ((TMemo)ControlObj).WordWrap = false;
                                        }
                                        s1s = false;
                                        if (s2 is TStringList)
                                        {
                                            s1s = ((TStringList)s2).Sorted;
                                        }
                                        if (s2 is TStringList)
                                        {
                                            ((TStringList)s2).Sorted = false;
                                        }
                                        for (n = 0; n <= s1.Count - 1; n++)
                                        {
                                            stemp1 = s1.get_Strings(n);
                                            if (Unit.siInterceptStringChange != null)
                                            {
                                                // The interceptor gets the control's own property
                                                // info here, not a sub-property's.
                                                Unit.siInterceptStringChange(ControlObj, ControlPI, ref stemp1);
                                            }
                                            if (n <= s2.Count - 1)
                                            {
                                                s2.set_Strings(n, stemp1);
                                            }
                                            else
                                            {
                                                s2.Add(stemp1);
                                            }
                                        }
                                        while (s2.Count > s1.Count)
                                        {
                                            s2.Delete(s2.Count - 1);
                                        }
                                        if (s2 is TStringList)
                                        {
                                            ((TStringList)s2).Sorted = s1s;
                                        }
                                        if (ControlObj is TCustomListControl)
                                        {
                                            ((TCustomListControl)ControlObj).ItemIndex = actindex;
                                        }
                                        if (ControlObj is TMemo && actwordwrap)
                                        {
                                            ((TMemo)ControlObj).WordWrap = true;
                                        }
                                    }
                                    finally
                                    {
                                        s1.Free();
                                    }
                                }
                                // String properties: types ordered at or below stDisplayLabels,
                                // plus stOtherStrings. The catch-all around this part swallows any
                                // failure for one entry and moves on to the next.
                                if (Propty <= TStringsType.stDisplayLabels || Propty == TStringsType.stOtherStrings)
                                {
                                    try
                                    {
                                        // For other strings, Ctl1.Prop.Sub writes Sub on the
                                        // object held in Prop, and the object is read again for
                                        // the write.
                                        if (Propty == TStringsType.stOtherStrings && !string.IsNullOrEmpty(S))
                                        {
                                            PropObj = Unit.siGetObjectProp(ControlObj, ControlPI);
                                            if (PropObj == null)
                                            {
                                                continue;
                                            }
                                            PI = TypInfoUnit.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(PropObj)), S);
                                            if (!string.IsNullOrEmpty(stemp1) && stemp1 != Self.siGetStrprop(PropObj, PI))
                                            {
                                                Self.siSetStrProp(Unit.siGetObjectProp(ControlObj, ControlPI), PI, stemp1);
                                            }
                                            continue;
                                        }
                                        if (!string.IsNullOrEmpty(stemp1))
                                        {
                                            Kind = TTypeInfoHelper.Kind(TPropInfoHelper.PropType(ControlPI));
                                            // The type kind is turned into a bit and tested
                                            // against Unit.tkStrings, so only string-kind
                                            // properties are written, and only when the value
                                            // differs. The Kind < 32 test keeps the shift within
                                            // an int.
                                            if ((int) Kind < 32 && ((int)(uint) Unit.tkStrings & (1 << (int) Kind)) != 0 && stemp1 != Self.siGetStrprop(ControlObj, ControlPI))
                                            {
                                                // Types at or below stHints are written directly;
                                                // the remaining ones check relative paths first.
                                                if (Propty <= TStringsType.stHints)
                                                {
                                                    Self.siSetStrProp(ControlObj, ControlPI, stemp1);
                                                }
                                                else
                                                {
                                                    // A text containing .. or .\ is expanded with
                                                    // ExpandFileName against the current directory. If
                                                    // the expanded path equals the property's current
                                                    // value, the entry is left alone. For example,
                                                    // ..\doc\a.txt is not written onto a property that
                                                    // already holds its expanded full path.
                                                    if (DelphiUnit.Pos("..", stemp1) > 0 || DelphiUnit.Pos(".\\", stemp1) > 0)
                                                    {
                                                        if (SysUtilsUnit.ExpandFileName(stemp1) == Self.siGetStrprop(ControlObj, ControlPI))
                                                        {
                                                            continue;
                                                        }
                                                    }
                                                    Self.siSetStrProp(ControlObj, ControlPI, stemp1);
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                            catch (EListError)
                            {
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes Count characters starting at the 1-based Index, clamped to the end of the
        /// string. A null string, an index outside 1..Length or a non-positive Count leaves S
        /// unchanged. For example, DeleteStr("Obj.Coll", 1, 4) gives "Coll", and
        /// DeleteStr("Obj.Coll", 4, Int32.MaxValue) gives "Obj".
        /// </summary>
        private static void DeleteStr(ref string S, int Index, int Count)
        {
            if (S == null || Index < 1 || Index > S.Length || Count <= 0)
            {
                return;
            }
            // Clamping keeps String.Remove from throwing when Count runs past the end, which the
            // Int32.MaxValue calls above depend on.
            if (Count > S.Length - Index + 1)
            {
                Count = S.Length - Index + 1;
            }
            // Remove takes a 0-based start, hence Index - 1.
            S = S.Remove(Index - 1, Count);
        }
        #endregion
    }
}
