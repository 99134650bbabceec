/*
 * Rebuilds the component's per-language string tables from the owner and all its components, then
 * sets the current language's column to match what is on screen. BuildList first handles the
 * owner's own Caption, Hint and Font. It either drops them through RemoveSmartExcl or makes sure
 * row 0 of FCaptions, FHints, FFonts and FCharSets is a class-name-keyed row holding the owner's
 * current value. Next it runs DelOldNames then ProcessStrings for each category, using the
 * FTmpStrings scratch list, and finishes with CheckRmdProps and UpdateExtended. FRaiseExc is
 * forced off for the whole pass, and any exception is swallowed so the pass quietly stops
 * part-way.
 */
using System;
using System.Text;
using System.ComponentModel;
using Borland.Vcl;

namespace raltaLia
{
  public partial class TsiCustomLang : System.ComponentModel.Component, System.IDisposable, Borland.Vcl.Classes.IComponentHooks, Borland.Vcl.Classes.ILanguageNotifier
  {
    public virtual void BuildList()
    {
      bool oldRaiseExc;
      string line = default(string);
      string value = default(string);
      // Runs only when not in FSIBLoading and an owner exists; otherwise the method does nothing
      // at all, not even touching FTmpStrings.
      if (!FSIBLoading && (object)Borland.Vcl.Classes.TComponentHelper.get_Owner(this) != null)
      {
        // FRaiseExc is saved here and restored after the catch, which swallows every exception, so
        // the old setting comes back on both the normal and the failing path.
        oldRaiseExc = FRaiseExc;
        try
        {
          FRaiseExc = false;
          byte charset;
          // Caption is handled only for owners with a string-kind Caption. A "ClassName.Caption"
          // entry in FSmartProps takes the RemoveSmartExcl path instead of building a row.
          // Otherwise the row is built only if Caption is not in FExProps and TranslateOwner is
          // set.
          if (ObjectHasProperty(Borland.Vcl.Classes.TComponentHelper.get_Owner(this), "Caption", "", (Borland.Vcl.TypInfo.TTypeKinds)(int)(uint)Unit.tkStrings))
            if (FSmartProps.IndexOf(ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)) + ".Caption") >= 0)
              RemoveSmartExcl(FCaptions, ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)), "Caption", TStringsType.stCaptions);
            else
              if (FExProps.IndexOf("Caption") < 0 && TranslateOwner)
              {
                line = GetObjectStrProperty(Borland.Vcl.Classes.TComponentHelper.get_Owner(this), "Caption");
                // Builds a fresh owner row keyed by class name. Shown with | as the delimiter,
                // class TForm1, caption "Main" and FNumLang 3, this gives "TForm1|Main|" and the
                // loop adds two more, giving "TForm1|Main|||": one slot per language, with only
                // the first filled.
                line = ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)) + ((char)FLangDelim).ToString() + line + ((char)FLangDelim).ToString();
                for (int i = 2; i <= FNumLang; i++)
                  line = line + ((char)FLangDelim).ToString();
                if (FCaptions.Count > 0)
                {
                  // Takes the key of the first row: the text before the first delimiter. AnsiPos
                  // is 1-based and returns 0 when absent, so a row with no delimiter asks CopyStr
                  // for count -1 and yields an empty key.
                  value = CopyStr(FCaptions.get_Strings(0), 1, Borland.Vcl.SysUtils.Unit.AnsiPos(((char)FLangDelim).ToString(), FCaptions.get_Strings(0)) - 1);
                  // A key that is neither the class name nor the owner's component name is renamed
                  // to the class name only when its first-language text equals the live caption
                  // and is not empty. This stops a row that belongs to another component from
                  // being claimed.
                  if (CompareStrings(value, ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this))) != 0 && CompareStrings(value, Borland.Vcl.Classes.TComponentHelper.get_Name(Borland.Vcl.Classes.TComponentHelper.get_Owner(this))) != 0)
                  {
                    value = MemIni.Unit.ExtractTranslation(FCaptions.get_Strings(0), FLangDelim, 1);
                    // Rebuilds the row as class name plus everything from the first delimiter on;
                    // CopyStr clamps int.MaxValue to the rest of the string. For example,
                    // "Form1|Main||" becomes "TForm1|Main||".
                    if (CompareStrings(value, GetObjectStrProperty(Borland.Vcl.Classes.TComponentHelper.get_Owner(this), "Caption")) == 0 && CompareStrings(value, "") != 0)
                      FCaptions.set_Strings(0, ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)) + CopyStr(FCaptions.get_Strings(0), Borland.Vcl.SysUtils.Unit.AnsiPos(((char)FLangDelim).ToString(), FCaptions.get_Strings(0)), int.MaxValue));
                  }
                  if (CompareStrings(value, Borland.Vcl.Classes.TComponentHelper.get_Name(Borland.Vcl.Classes.TComponentHelper.get_Owner(this))) == 0)
                    FCaptions.set_Strings(0, ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)) + CopyStr(FCaptions.get_Strings(0), Borland.Vcl.SysUtils.Unit.AnsiPos(((char)FLangDelim).ToString(), FCaptions.get_Strings(0)), int.MaxValue));
                }
                // A new row is inserted at the top only when neither the class name nor the
                // owner's name occurs anywhere in row 0. The name test uses AnsiString forms of
                // both texts.
                if (FCaptions.Count > 0 && Borland.Vcl.SysUtils.Unit.AnsiPos(ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)), FCaptions.get_Strings(0)) == 0)
                {
                  Borland.Delphi.System.AnsiString ownerName = new Borland.Delphi.System.AnsiString();
                  ownerName.Data = ToAnsiBytes(Borland.Vcl.Classes.TComponentHelper.get_Name(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)));
                  Borland.Delphi.System.AnsiString firstLine = new Borland.Delphi.System.AnsiString();
                  firstLine.Data = ToAnsiBytes(FCaptions.get_Strings(0));
                  if (Borland.Vcl.SysUtils.Unit.AnsiPos(ownerName, firstLine) == 0)
                    FCaptions.Insert(0, line);
                }
                // An empty list has nothing to inspect above, so the built row simply becomes row
                // 0.
                if (FCaptions.Count == 0)
                  FCaptions.Add(line);
                line = GetObjectStrProperty(Borland.Vcl.Classes.TComponentHelper.get_Owner(this), "Caption");
                // Reads the active language's column (FActLang) from row 0. If the owner's caption
                // on screen differs, that column is overwritten with the live value.
                value = MemIni.Unit.ExtractTranslation(FCaptions.get_Strings(0), FLangDelim, FActLang);
                if (CompareStrings(line, value) != 0)
                  ReplaceStringValue(FCaptions, line, ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)), FActLang);
              }
          if (ObjectHasProperty(Borland.Vcl.Classes.TComponentHelper.get_Owner(this), "Hint", "", (Borland.Vcl.TypInfo.TTypeKinds)(int)(uint)Unit.tkStrings))
            if (FSmartProps.IndexOf(ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)) + ".Hint") >= 0)
              RemoveSmartExcl(FHints, ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)), "Hint", TStringsType.stHints);
            else
              if (FExProps.IndexOf("Hint") < 0 && TranslateOwner)
              {
                line = GetObjectStrProperty(Borland.Vcl.Classes.TComponentHelper.get_Owner(this), "Hint");
                // The hint row follows the same steps as the caption row. Unlike the caption row,
                // no empty slots are appended here for languages 2 and up.
                line = ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)) + ((char)FLangDelim).ToString() + line + ((char)FLangDelim).ToString();
                if (FHints.Count > 0)
                {
                  value = CopyStr(FHints.get_Strings(0), 1, Borland.Vcl.SysUtils.Unit.AnsiPos(((char)FLangDelim).ToString(), FHints.get_Strings(0)) - 1);
                  if (CompareStrings(value, ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this))) != 0 && CompareStrings(value, Borland.Vcl.Classes.TComponentHelper.get_Name(Borland.Vcl.Classes.TComponentHelper.get_Owner(this))) != 0)
                  {
                    value = MemIni.Unit.ExtractTranslation(FHints.get_Strings(0), FLangDelim, 1);
                    if (CompareStrings(value, GetObjectStrProperty(Borland.Vcl.Classes.TComponentHelper.get_Owner(this), "Hint")) == 0 && CompareStrings(value, "") != 0)
                      FHints.set_Strings(0, ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)) + CopyStr(FHints.get_Strings(0), Borland.Vcl.SysUtils.Unit.AnsiPos(((char)FLangDelim).ToString(), FHints.get_Strings(0)), int.MaxValue));
                  }
                  if (CompareStrings(value, Borland.Vcl.Classes.TComponentHelper.get_Name(Borland.Vcl.Classes.TComponentHelper.get_Owner(this))) == 0)
                    FHints.set_Strings(0, ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)) + CopyStr(FHints.get_Strings(0), Borland.Vcl.SysUtils.Unit.AnsiPos(((char)FLangDelim).ToString(), FHints.get_Strings(0)), int.MaxValue));
                }
                if (FHints.Count > 0 && Borland.Vcl.SysUtils.Unit.AnsiPos(ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)), FHints.get_Strings(0)) == 0)
                {
                  Borland.Delphi.System.AnsiString ownerName = new Borland.Delphi.System.AnsiString();
                  ownerName.Data = ToAnsiBytes(Borland.Vcl.Classes.TComponentHelper.get_Name(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)));
                  Borland.Delphi.System.AnsiString firstLine = new Borland.Delphi.System.AnsiString();
                  firstLine.Data = ToAnsiBytes(FHints.get_Strings(0));
                  if (Borland.Vcl.SysUtils.Unit.AnsiPos(ownerName, firstLine) == 0)
                    FHints.Insert(0, line);
                }
                if (FHints.Count == 0)
                  FHints.Add(line);
                line = GetObjectStrProperty(Borland.Vcl.Classes.TComponentHelper.get_Owner(this), "Hint");
                value = MemIni.Unit.ExtractTranslation(FHints.get_Strings(0), FLangDelim, FActLang);
                if (CompareStrings(line, value) != 0)
                  ReplaceStringValue(FHints, line, ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)), FActLang);
              }
          // Font is checked as a class-type property of class TFont. Smart handling removes both
          // the font row and the matching charset row.
          if (ObjectHasProperty(Borland.Vcl.Classes.TComponentHelper.get_Owner(this), "Font", "TFont", (Borland.Vcl.TypInfo.TTypeKinds)(1 << (int)Borland.Vcl.TypInfo.TTypeKind.tkClass)))
            if (FSmartProps.IndexOf(ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)) + ".Font") >= 0)
            {
              RemoveSmartExcl(FFonts, ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)), "Font", TStringsType.stFonts);
              RemoveSmartExcl(FCharSets, ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)), "Charset", TStringsType.stCharSets);
            }
            else
              if (FExProps.IndexOf("Font") < 0 && TranslateOwner)
              {
                // Font and charset rows are re-keyed by the same rules as captions. For fonts the
                // first-language text is compared with the owner's font name, with no empty-string
                // exception.
                if (FFonts.Count > 0)
                {
                  value = CopyStr(FFonts.get_Strings(0), 1, Borland.Vcl.SysUtils.Unit.AnsiPos(((char)FLangDelim).ToString(), FFonts.get_Strings(0)) - 1);
                  if (CompareStrings(value, ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this))) != 0 && CompareStrings(value, Borland.Vcl.Classes.TComponentHelper.get_Name(Borland.Vcl.Classes.TComponentHelper.get_Owner(this))) != 0)
                  {
                    value = MemIni.Unit.ExtractTranslation(FFonts.get_Strings(0), FLangDelim, 1);
                    if (CompareStrings(value, GetObjectFontName(Borland.Vcl.Classes.TComponentHelper.get_Owner(this))) == 0)
                      FFonts.set_Strings(0, ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)) + CopyStr(FFonts.get_Strings(0), Borland.Vcl.SysUtils.Unit.AnsiPos(((char)FLangDelim).ToString(), FFonts.get_Strings(0)), int.MaxValue));
                  }
                  if (CompareStrings(value, Borland.Vcl.Classes.TComponentHelper.get_Name(Borland.Vcl.Classes.TComponentHelper.get_Owner(this))) == 0)
                    FFonts.set_Strings(0, ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)) + CopyStr(FFonts.get_Strings(0), Borland.Vcl.SysUtils.Unit.AnsiPos(((char)FLangDelim).ToString(), FFonts.get_Strings(0)), int.MaxValue));
                }
                if (FCharSets.Count > 0)
                {
                  value = CopyStr(FCharSets.get_Strings(0), 1, Borland.Vcl.SysUtils.Unit.AnsiPos(((char)FLangDelim).ToString(), FCharSets.get_Strings(0)) - 1);
                  if (CompareStrings(value, ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this))) != 0 && CompareStrings(value, Borland.Vcl.Classes.TComponentHelper.get_Name(Borland.Vcl.Classes.TComponentHelper.get_Owner(this))) != 0)
                  {
                    value = MemIni.Unit.ExtractTranslation(FCharSets.get_Strings(0), FLangDelim, 1);
                    charset = GetObjectFontCharset(Borland.Vcl.Classes.TComponentHelper.get_Owner(this));
                    // Turns the owner's numeric charset into its text name by scanning the first
                    // 19 entries of the parallel CHARSETVALS and CHARSETSTR tables, then compares
                    // it with the stored first-language charset.
                    for (int i = 1; i < 20; i++)
                    {
                      if (Unit.CHARSETVALS[i - 1] == charset)
                      {
                        line = Unit.CHARSETSTR[i - 1];
                        break;
                      }
                    }
                    if (CompareStrings(value, line) == 0)
                      FCharSets.set_Strings(0, ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)) + CopyStr(FCharSets.get_Strings(0), Borland.Vcl.SysUtils.Unit.AnsiPos(((char)FLangDelim).ToString(), FCharSets.get_Strings(0)), int.MaxValue));
                  }
                  if (CompareStrings(value, Borland.Vcl.Classes.TComponentHelper.get_Name(Borland.Vcl.Classes.TComponentHelper.get_Owner(this))) == 0)
                    FCharSets.set_Strings(0, ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)) + CopyStr(FCharSets.get_Strings(0), Borland.Vcl.SysUtils.Unit.AnsiPos(((char)FLangDelim).ToString(), FCharSets.get_Strings(0)), int.MaxValue));
                }
                // Builds the owner's charset row in value, shaped like the caption row, for use
                // below. It is built only when Charset is not excluded, which is the same test
                // that guards every later use of value.
                if (FExProps.IndexOf("Charset") < 0 && TranslateOwner)
                {
                  charset = GetObjectFontCharset(Borland.Vcl.Classes.TComponentHelper.get_Owner(this));
                  for (int i = 1; i < 20; i++)
                  {
                    if (Unit.CHARSETVALS[i - 1] == charset)
                    {
                      value = Unit.CHARSETSTR[i - 1];
                      break;
                    }
                  }
                  value = ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)) + ((char)FLangDelim).ToString() + value + ((char)FLangDelim).ToString();
                  for (int i = 2; i <= FNumLang; i++)
                    value = value + ((char)FLangDelim).ToString();
                }
                // The font row holds the owner's current font name in the first slot, plus empty
                // slots for the other languages.
                line = ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)) + ((char)FLangDelim).ToString() + GetObjectFontName(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)) + ((char)FLangDelim).ToString();
                for (int i = 2; i <= FNumLang; i++)
                  line = line + ((char)FLangDelim).ToString();
                if (FFonts.Count > 0 && Borland.Vcl.SysUtils.Unit.AnsiPos(ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)), FFonts.get_Strings(0)) == 0)
                {
                  Borland.Delphi.System.AnsiString ownerName = new Borland.Delphi.System.AnsiString();
                  ownerName.Data = ToAnsiBytes(Borland.Vcl.Classes.TComponentHelper.get_Name(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)));
                  Borland.Delphi.System.AnsiString firstLine = new Borland.Delphi.System.AnsiString();
                  firstLine.Data = ToAnsiBytes(FFonts.get_Strings(0));
                  if (Borland.Vcl.SysUtils.Unit.AnsiPos(ownerName, firstLine) == 0)
                  {
                    // A font row inserted at the top gets a charset row inserted alongside it, so
                    // row 0 of both lists refers to the owner.
                    FFonts.Insert(0, line);
                    if (FExProps.IndexOf("Charset") < 0)
                      FCharSets.Insert(0, value);
                  }
                }
                if (FFonts.Count == 0)
                {
                  FFonts.Add(line);
                  if (FExProps.IndexOf("Charset") < 0)
                    FCharSets.Add(value);
                }
                else
                  if (FCharSets.Count == 0 && FExProps.IndexOf("Charset") < 0)
                    FCharSets.Add(value);
                line = GetObjectFontName(Borland.Vcl.Classes.TComponentHelper.get_Owner(this));
                value = MemIni.Unit.ExtractTranslation(FFonts.get_Strings(0), FLangDelim, FActLang);
                // Only the font name is synced into the active language's column here; the charset
                // row is left as built.
                if (CompareStrings(line, value) != 0)
                  ReplaceStringValue(FFonts, line, ClassNameOf(Borland.Vcl.Classes.TComponentHelper.get_Owner(this)), FActLang);
              }
          if ((object)FTmpStrings != null)
            FTmpStrings.Free();
          // A new scratch list is kept in a field while the category passes run. It is emptied
          // after each pass and freed and nulled once the method ends.
          FTmpStrings = new Borland.Vcl.Classes.TStringList();
          if (FExProps.IndexOf("Caption") < 0)
          {
            // Each included category first runs DelOldNames and then ProcessStrings against its
            // own list. Categories named in FExProps are skipped entirely.
            DelOldNames(FCaptions, TStringsType.stCaptions);
            ProcessStrings(this, FCaptions, TStringsType.stCaptions);
            FTmpStrings.Clear();
          }
          if (FExProps.IndexOf("Hint") < 0)
          {
            DelOldNames(FHints, TStringsType.stHints);
            ProcessStrings(this, FHints, TStringsType.stHints);
            FTmpStrings.Clear();
          }
          if (FExProps.IndexOf("DisplayLabel") < 0)
          {
            DelOldNames(FDisplayLabels, TStringsType.stDisplayLabels);
            ProcessStrings(this, FDisplayLabels, TStringsType.stDisplayLabels);
            FTmpStrings.Clear();
          }
          // Fonts are also skipped when FDontHandleFonts is set. Charsets get only DelOldNames,
          // with no ProcessStrings pass of their own.
          if (FExProps.IndexOf("Font") < 0 && !FDontHandleFonts)
          {
            DelOldNames(FFonts, TStringsType.stFonts);
            ProcessStrings(this, FFonts, TStringsType.stFonts);
            DelOldNames(FCharSets, TStringsType.stCharSets);
            FTmpStrings.Clear();
          }
          // Multi-line strings, other strings and collections are processed regardless of
          // FExProps. UpdateComponentLanguages is called between the multi-line and other-string
          // passes.
          DelOldNames(FMultiLines, TStringsType.stMultiLines);
          ProcessStrings(this, FMultiLines, TStringsType.stMultiLines);
          UpdateComponentLanguages(this);
          FTmpStrings.Clear();
          DelOldNames(FOthers, TStringsType.stOtherStrings);
          ProcessStrings(this, FOthers, TStringsType.stOtherStrings);
          FTmpStrings.Clear();
          DelOldNames(FCollections, TStringsType.stCollections);
          ProcessStrings(this, FCollections, TStringsType.stCollections);
          FTmpStrings.Clear();
          CheckRmdProps();
          UpdateExtended();
        }
        catch (System.Exception)
        {
        }
        FRaiseExc = oldRaiseExc;
        FTmpStrings.Free();
        FTmpStrings = null;
      }
    }

    /// <summary>
    /// Returns the short runtime type name with no namespace; this name is the row key used
    /// throughout BuildList.
    /// </summary>
    private static string ClassNameOf(object obj)
    {
      return obj.GetType().Name;
    }

    /// <summary>
    /// Gives 1-based, clamping substring behaviour: a null string gives empty, an index below 1 is
    /// raised to 1, and an index past the end or a count of 0 or less gives empty. Too large a
    /// count is cut to the remaining length, so CopyStr("TForm1|a", 7, 99) returns "|a".
    /// </summary>
    private static string CopyStr(string s, int index, int count)
    {
      if (s == null)
        return string.Empty;
      if (index < 1)
        index = 1;
      if (index > s.Length || count <= 0)
        return string.Empty;
      if (count > s.Length - index + 1)
        count = s.Length - index + 1;
      return s.Substring(index - 1, count);
    }

    private static int CompareStrings(string first, string second)
    {
      // Ordinal, case-sensitive comparison in which null counts as the empty string, so it never
      // throws for null arguments. Callers test only for zero versus non-zero.
      return string.CompareOrdinal(first ?? string.Empty, second ?? string.Empty);
    }

    private static byte[] ToAnsiBytes(string s)
    {
      // Encodes with the platform default code page, and null is treated as empty, so the AnsiPos
      // name search above works on byte strings.
      return System.Text.Encoding.Default.GetBytes(s ?? string.Empty);
    }
  }
}
