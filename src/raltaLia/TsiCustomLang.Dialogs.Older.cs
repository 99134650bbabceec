/*
 * Loads one language's extended translations from an INI-style file, adds and removes rows of the
 * delimiter-separated string table, looks texts up with fallbacks to other languages, and builds
 * message and input dialogs whose button captions come from the translated dialog captions.
 * LoadLanguage sets FDontChange so LoadLanguageByExt skips its own refresh, then calls
 * ChangeLanguage once at the end. Text lookups read the active language from FActLang, and the
 * fallback lookups swap that field for one call and then put the old value back. The last block
 * exposes each caption list through get_/set_ pairs whose setters go through the Set methods.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Forms;
using Borland.Vcl.Dialogs;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.TypInfo;
using Borland.Vcl.Types;

#pragma warning disable 1591
#pragma warning disable 0108
#pragma warning disable 0109
#pragma warning disable 0219
#pragma warning disable 0162
#pragma warning disable 0252
#pragma warning disable 1717

namespace raltaLia
{
  
  public partial class TsiCustomLang : System.ComponentModel.Component, IDisposable, IComponentHooks, ILanguageNotifier
  {

    /// <summary>
    /// Reads one language column of the "Extended" section and merges it into
    /// FExtendedTranslations. Nothing happens when the file is missing or LangName is empty. An
    /// unknown language throws only when FRaiseExc is set. Errors while parsing are likewise
    /// rethrown only under FRaiseExc and are swallowed otherwise, and the ini and both lists are
    /// freed either way.
    /// </summary>
    public virtual void LoadLanguageByExt([In] string AFileName, [In] string LangName)
    {	int TempInt;
      int i;
      TsiExtendedItem ei;
      int temp;
      int j;
      string TempStr;
      string str;
      string s;
      TStringList sl;
      TStrings ss;
      MemIni.TMemIniFile ini;

      if (Borland.Vcl.SysUtils.Unit.FileExists( AFileName ) && Borland.Vcl.SysUtils.Unit.AnsiCompareText( LangName, "" ) != 0)
      {
        const string ExChapter = "Extended";
        sl = new TStringList(  );
        ss = new TStringList(  );
        ini = new MemIni.TMemIniFile( AFileName );
        try
        {
          // s separates the language values within one "Extended" value; "~!@#" is used when
          // OPTIONS has no DELIMITER key.
          s = ini.ReadString( "OPTIONS", "DELIMITER", "~!@#" );
          i = 0;
          bool found = false;
          // Scans Language_1, Language_2, ... until an exact, case-sensitive match or the first
          // missing key. On a match, i is the language's column in the file; if Language_2 equals
          // LangName, the loop stops with i = 2.
          do 
          { 
            i++; 
            str = ini.ReadString("Language names - for internal use only!", "Language_" + Borland.Vcl.SysUtils.Unit.IntToStr(i), ""); 
            if (string.CompareOrdinal(str, LangName) == 0) found = true; 
          } 
          while (!found && Borland.Vcl.SysUtils.Unit.AnsiCompareText(str, "") != 0); 
          if (!found)
          {
            if (FRaiseExc) throw new Exception(LangName + " not found in " + AFileName);
            return;
          }
          
          // ind is the 1-based position of the language in FLangNames. A new language gets
          // FNumLang, counted after the increment, so it is the last position in the list of
          // languages. An existing one gets its list index + 1.
          int ind = FLangNames.IndexOf(LangName);
          if (ind == -1)
          {
            FNumLang++;
            FLangNames.Add(LangName);
            ind=FNumLang;
          }
          else ind++;
          // ss receives only the key names and sl the whole key=value lines of the same section,
          // so index j points to the same entry in both lists.
          ini.ReadSection( ExChapter, ss );
          
          ini.ReadSectionValues( ExChapter, sl );

          for (j = 0; j <= ss.Count - 1; j++)
          {
            str = ss.get_Strings( j );
            // Only keys prefixed with the owner's class name and a dot are taken. A key whose
            // first "_TypeKind" is its last nine characters is skipped, because such keys hold the
            // property type of another key, which is read below.
            if (Borland.Vcl.SysUtils.Unit.AnsiPos( Borland.Vcl.Classes.TComponentHelper.get_Owner( this ).GetType().Name + ".", str ) == 1 && Borland.Vcl.SysUtils.Unit.AnsiPos( "_TypeKind", str ) != str.Length - 9 + 1)
            {
              TempStr = sl.get_Strings( j );
              // Drops i - 1 leading fields, each cut running through the end of its delimiter,
              // then cuts at the next delimiter, leaving field i. With i = 3 the loop runs twice
              // (TempInt 0 and 1) and removes two fields.
              for (TempInt = 0; TempInt <= (i - 2); TempInt++)
              {
                temp = Borland.Vcl.SysUtils.Unit.AnsiPos( s, TempStr );
                if (temp > 0) Borland.Delphi.System.Unit.Delete(ref TempStr, 1, temp + s.Length - 1);
              }
              temp = Borland.Vcl.SysUtils.Unit.AnsiPos( s, TempStr );
              if (temp > 0) Borland.Delphi.System.Unit.Delete(ref TempStr, temp, 65535);
              // Leaves only the part after the owner class name and its dot, which is the
              // identifier stored in FExtendedTranslations.
              Borland.Delphi.System.Unit.Delete(ref str, 1, (Borland.Vcl.Classes.TComponentHelper.get_Owner( this ).GetType().Name + ".").Length);
              ei = FExtendedTranslations.Find( str );
              // A new entry gets Values built from the single value at slot ind. Its PropertyType
              // comes from the companion "_TypeKind" key; when that key is absent, the name of
              // tkUnknown is read as the default and mapped back through GetEnumValue.
              if (ei == null) 
              {
                ei = FExtendedTranslations.Add(  );
                ei.Identifier = str;
                ei.Values = BuildStringByOne( TempStr, ind );
                str = ini.ReadString( "Extended", ss.get_Strings( j ) + "_TypeKind", TTypeKind.tkUnknown.ToString() );
                ei.PropertyType = (TTypeKind)(byte)Borland.Vcl.TypInfo.Unit.GetEnumValue( typeof(TTypeKind), str );
              }
              else
              {
                // An existing entry has Values rebuilt slot by slot for languages 1..FNumLang. The
                // new value goes into slot ind, every other slot is copied from the old string,
                // and each slot is followed by FLangDelim.
                str = ei.Values;
                ei.Values = "";
                // DelimSet is a 256-bit character set in 32 bytes, as ExtractWord takes it,
                // holding only FLangDelim: the code / 8 picks the byte and the code % 8 picks the
                // bit, so a code of 44 sets bit 4 of byte 5.
                byte[] DelimSet = new byte[32];
                DelimSet[(int)FLangDelim / 8] = (byte)(1 << ((int)FLangDelim % 8));
                for (TempInt = 1; TempInt <= FNumLang; TempInt++)
                {
                  if (TempInt == ind) ei.Values = ei.Values + TempStr + Convert.ToChar( FLangDelim ); else ei.Values = ei.Values + Unit.ExtractWord( TempInt, str, DelimSet ) + Convert.ToChar( FLangDelim );
                }
              }
            }
          }
          // When called from LoadLanguage, FDontChange is true and the refresh is left to that
          // caller.
          if (!FDontChange) ChangeLanguage();
        }
        catch (Exception)
        {
          if (FRaiseExc) throw;
        }
        finally
        {
          ini.Free(  );
          ss.Free(  );
          sl.Free();
        }
      }
    }

    /// <summary>
    /// Each TStringsType value is loaded in enum order, and DelOldNames runs only when
    /// GetPropListByType returns a list for that type.
    /// </summary>
    public virtual void LoadLanguage([In] string AFileName, [In] string LangName)
    {
      // While this is true, LoadLanguageByExt skips its ChangeLanguage call. The finally sets it
      // to false whatever it was before the call, even when a loader throws.
      FDontChange = true;
      try {

      foreach (TStringsType t in Enum.GetValues( typeof(TStringsType) ))
      {
        LoadLanguageByProp( t, AFileName, LangName );
        TStrings TempLabel = GetPropListByType( t );
        if (TempLabel!=null) 
          DelOldNames( TempLabel, t );
      }

      LoadLanguageByExt( AFileName, LangName );

      // UpdateStrCollections runs after all lists are loaded and before the single ChangeLanguage.
      UpdateStrCollections(  );
      ChangeLanguage(  );
      } finally {
      FDontChange = false;
      }
    }

    /// <summary>
    /// A missing file is ignored without error. CanRewrite is passed unchanged to
    /// LoadExtendedFromStream, and the stream is freed even if loading throws.
    /// </summary>
    public void LoadExtendedFromFile([In] string FileName, [In] bool CanRewrite)
    {
      TFileStream FS;

      if (Borland.Vcl.SysUtils.Unit.FileExists( FileName ))
      {
        FS = new TFileStream( FileName, 0 );
        try
        {
          LoadExtendedFromStream( FS, CanRewrite );
        }
        
        finally
          {
            FS.Free(  );
          }
      }
    }

    /// <summary>
    /// Writes this component alone through a TSIBFileManager; the file name goes both to the
    /// constructor and to SaveToFile.
    /// </summary>
    public void SaveAllToBinaryFile([In] string FileName)
    {
      TSIBFileManager FileManager = new TSIBFileManager( FileName, 0 );
      try
      {
        FileManager.Add( this );
        FileManager.SaveToFile( FileName );
      }
      finally
        {
          FileManager.Free(  );
        }
    }

    public void SaveExtendedToFile([In] string FileName, [In] string Delimiter)
    {
      TFileStream FS;

      // An existing file is opened with mode 2; otherwise the file is created with mode 65535. The
      // stream is freed after SaveExtendedToStream even when saving fails.
      if (Borland.Vcl.SysUtils.Unit.FileExists( FileName )) FS = new TFileStream( FileName, 2 ); else FS = new TFileStream( FileName, 65535 );
      try
      {
        SaveExtendedToStream( FS, Delimiter );
      }
      
      finally
        {
          FS.Free(  );
        }
    }

    /// <summary>
    /// Looks TextID up in FStrings; the third argument is true only when FTranslateType is
    /// ttGetDefault.
    /// </summary>
    public string GetText([In] string TextID)
    {
      return GetTextFrom( FStrings, TextID, FTranslateType == TTranslateType.ttGetDefault );
    }

    /// <summary>
    /// With FUseDefaultLanguage set, an empty result in the active language is retried in
    /// FDefaultLanguage by swapping FActLang. If that result is also empty, GetTextFrom is called
    /// with its flag true, and the active language is restored before returning. Without
    /// FUseDefaultLanguage, the flag-true lookup is used directly.
    /// </summary>
    public string GetTextOrDefault([In] string TextID)
    {	int TempInt;
      string str;

      if (FUseDefaultLanguage)
      {
        str = GetText( TextID );
        if (Borland.Vcl.SysUtils.Unit.AnsiCompareText( str, "" ) == 0)
        {
          TempInt = FActLang;
          FActLang = FDefaultLanguage;
          str = GetText( TextID );
          if (Borland.Vcl.SysUtils.Unit.AnsiCompareText( str, "" ) == 0) str = GetTextFrom( FStrings, TextID, true );
          FActLang = TempInt;
        }
      }
      else str = GetTextFrom( FStrings, TextID, true );
      return str;
    }

    public string GetTextW([In] string TextID)
    {
      Borland.Delphi.System.AnsiString TempAStr;

      // Encodes the looked-up text into bytes with the system default code page, turning a null
      // into an empty string, then decodes those bytes through the CurrentCharset code page.
      TempAStr.Data = System.Text.Encoding.Default.GetBytes( GetText( TextID ) ?? "" );
      return Unit.AnsiStringToWideStringCP( TempAStr, CurrentCharset );
    }

    public string GetTextOrDefaultW([In] string TextID)
    {
      Borland.Delphi.System.AnsiString TempAStr;

      TempAStr.Data = System.Text.Encoding.Default.GetBytes( GetTextOrDefault( TextID ) ?? "" );
      return Unit.AnsiStringToWideStringCP( TempAStr, CurrentCharset );
    }

    /// <summary>
    /// Retries in language ADefined only when the active-language result is empty and ADefined lies
    /// in 1..FNumLang. With FNumLang = 3, ADefined = 4 returns the empty first result without a
    /// retry. FActLang is restored after the retry.
    /// </summary>
    public string GetTextOrDefined([In] string TextID, [In] int ADefined)
    {	int TempInt;
      string str;

      str = GetText( TextID );
      if (Borland.Vcl.SysUtils.Unit.AnsiCompareText( str, "" ) == 0 && ADefined >= 1 && ADefined <= FNumLang)
      {
        TempInt = FActLang;
        FActLang = ADefined;
        str = GetText( TextID );
        FActLang = TempInt;
      }
      return str;
    }

    /// <summary>
    /// Same fallback as GetTextOrDefined, but both lookups go through GetTextW, so the emptiness
    /// test applies to the converted text.
    /// </summary>
    public string GetTextOrDefinedW([In] string TextID, [In] int ADefined)
    {	int TempInt;
      string str;

      str = GetTextW( TextID );
      if (Borland.Vcl.SysUtils.Unit.AnsiCompareText( str, "" ) == 0 && ADefined >= 1 && ADefined <= FNumLang)
      {
        TempInt = FActLang;
        FActLang = ADefined;
        str = GetTextW( TextID );
        FActLang = TempInt;
      }
      return str;
    }

    /// <summary>
    /// The number becomes its decimal text, so ID 42 looks up the key "42".
    /// </summary>
    public string GetTextbyInt(int ID)
    {
      return GetText( Borland.Vcl.SysUtils.Unit.IntToStr( ID ) );
    }

    /// <summary>
    /// FStrings rows hold TextID, FLangDelim, then one value per language, each followed by
    /// FLangDelim. Any exception inside makes the method return false, and by then FStrings may
    /// already have been changed.
    /// </summary>
    public bool AddString([In] string TextID, [In] params string[] AStrings)
    {
      int i;
      int TempInt1;
      int TempInt2;
      int j;
      string str;

      try
      {
        // Removes only the first row that starts with TextID followed by the delimiter; the match
        // is case-sensitive.
        TempInt1 = (FStrings.Count - 1);
        i = 0;
        if (TempInt1 >= i)
        {
          TempInt1++;
          do
          {
            if (Borland.Vcl.SysUtils.Unit.AnsiPos( TextID + Convert.ToChar( FLangDelim ), FStrings.get_Strings( i ) ) == 1)
            {
              FStrings.Delete( i );
              break;
            }
            i++;
          }
          while (i != TempInt1);
        }
        str = TextID + (char)FLangDelim;
        j = 0;
        TempInt2 = ( AStrings != null ? AStrings.Length : 0 ) - 1;
        i = j;
        if (TempInt2 >= i)
        {
          TempInt2++;
          do
          {
            str  = str + AStrings[ i ] + (char)FLangDelim;
            i++;
          }
          while (i != TempInt2);
        }
        // Pads missing languages with empty slots, adding FNumLang - Length delimiters when fewer
        // than FNumLang values are given. With FNumLang = 3 and one value "a", the count is (3 -
        // 2) - 0 + 1 = 2, giving TextID|a||| for a "|" delimiter. Values beyond FNumLang are kept.
        TempInt1 = ( AStrings != null ? AStrings.Length : 0 ) - 1;
        TempInt2 = FNumLang - 2;
        i = TempInt1;
        if (TempInt2 >= i)
        {
          TempInt2 = (TempInt2 - i + 1);
          do
          {
            str = str + (char)FLangDelim;
            TempInt2--;
          }
          while (TempInt2 != 0);
        }
        FStrings.Add( str );

        // Mirrors the row into FStringsColl, matching IDs without regard to case. The first
        // matching item gets the values as lines, one per language, and the method returns at
        // once.
        TempInt1 = 0;
        TempInt2 = (FStringsColl.Count - 1);
        i = TempInt1;
        if (TempInt2 >= i)
        {
          TempInt2++;
          do
          {
            if (Borland.Vcl.SysUtils.Unit.AnsiCompareText( FStringsColl[ i ].ID, TextID ) == 0)
            {
              // Strips TextID and its delimiter and turns each remaining delimiter into a line
              // break, so TextID|a||| becomes the lines a, empty, empty.
              Borland.Delphi.System.Unit.Delete(ref str, 1, ( TextID != null ? TextID.Length : 0 ) + 1);
              str = Unit.ReplaceStr( str, Convert.ToChar( FLangDelim ).ToString(), "\r\n", true );
              FStringsColl[ i ].Values.Text = str;
              return true;
            }
            i++;
          }
          while (i != TempInt2);
        }
        // No item matched, so a new one is added with the same lines and the collection is sorted
        // afterwards.
        TsiStringsCollectionItem item = FStringsColl.Add(  );
        item.ID = TextID;
        Borland.Delphi.System.Unit.Delete(ref str, 1, ( TextID != null ? TextID.Length : 0 ) + 1);
        str = Unit.ReplaceStr( str, Convert.ToChar( FLangDelim ).ToString(), "\r\n", true );
        item.Values.Text = str;
        FStringsColl.Sort(  );
      }
      catch (Exception)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Deletes only the first FStrings row that starts with TextID plus the delimiter
    /// (case-sensitive) and returns whether one was found. FStringsColl is not edited here.
    /// </summary>
    public bool DeleteString([In] string TextID)
    {	int TempInt1;
      int TempInt2;
      bool TempBool;
      int i;

      TempBool = false;
      TempInt1 = 0;
      TempInt2 = (FStrings.Count - 1);
      i = TempInt1;
      if (TempInt2 >= i)
      {
        TempInt2++;
        do
        {
          if (Borland.Vcl.SysUtils.Unit.AnsiPos( TextID + (char)FLangDelim, FStrings.get_Strings( i ) ) == 1)
          {
            FStrings.Delete( i );
            TempBool = true;
            break;
          }
          i++;
        }
        while (i != TempInt2);
      }
      return TempBool;
    }

    /// <summary>
    /// Shows the dialog at its default position with no help file.
    /// </summary>
    public int MessageDlg([In] string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx, [In, DefaultParameterValue(TMsgDlgBtn.mbOK)] TMsgDlgBtn DefaultBtn, [In, DefaultParameterValue(TMsgDlgBtn.mbCancel)] TMsgDlgBtn CancelBtn)
    {
      return this.MessageDlgPosHelp( Msg, DlgType, Buttons, HelpCtx, -1, -1, "", DefaultBtn, CancelBtn);
    }

    public int MessageDlgPos([In] string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx, int X, int Y, [In, DefaultParameterValue(TMsgDlgBtn.mbOK)] TMsgDlgBtn DefaultBtn, [In, DefaultParameterValue(TMsgDlgBtn.mbCancel)] TMsgDlgBtn CancelBtn)
    {
      return this.MessageDlgPosHelp( Msg, DlgType, Buttons, HelpCtx, X, Y, "", DefaultBtn, CancelBtn );
    }

    /// <summary>
    /// CreateMessageDialog builds the form, and a negative X or Y leaves that coordinate as the
    /// form has it. The modal result is returned, and the form is handed to Release in the finally
    /// even when ShowModal throws.
    /// </summary>
    public int MessageDlgPosHelp([In] string Msg, TMsgDlgType DlgType, TMsgDlgButtons Buttons, int HelpCtx, int X, int Y, [In] string HelpFileName, [In, DefaultParameterValue(TMsgDlgBtn.mbOK)] TMsgDlgBtn DefaultBtn, [In, DefaultParameterValue(TMsgDlgBtn.mbCancel)] TMsgDlgBtn CancelBtn)
    {
      TForm dialog = CreateMessageDialog( Msg, DlgType, Buttons, DefaultBtn, CancelBtn );
      try
      {
        dialog.HelpContext = (THelpContext)HelpCtx;

        dialog.HelpFile = HelpFileName;
        if (X >= 0) dialog.Left = X;
        if (Y >= 0) dialog.Top = Y;
        return dialog.ShowModal(  );
      }
      
      finally
        {
          dialog.Release(  );
        }
    }

    public void ShowMessage([In] string Msg)
    {
      this.ShowMessagePos( Msg, -1, -1 );
    }

    public void ShowMessageFmt([In] string Msg, params object[] Params)
    {
      this.ShowMessage( Borland.Vcl.SysUtils.Unit.Format( Msg, Params ) );
    }

    /// <summary>
    /// Shows a custom-type dialog whose button set is a bit mask holding only mbOK, with help
    /// context 0.
    /// </summary>
    public void ShowMessagePos([In] string Msg, int X, int Y)
    {
      this.MessageDlgPos(Msg, TMsgDlgType.mtCustom,
        (TMsgDlgButtons)(1 << (int)TMsgDlgBtn.mbOK), 0, X, Y, TMsgDlgBtn.mbOK, TMsgDlgBtn.mbCancel);
    }

    /// <summary>
    /// InputQuery changes Value only when the dialog closes with result 1, so a cancelled dialog
    /// returns ADefault.
    /// </summary>
    public string InputBox([In] string ACaption, [In] string APrompt, [In] string ADefault, [In, DefaultParameterValue('\x00')] char APasswordChar)
    {
      string Value = ADefault;
      this.InputQuery( ACaption, APrompt, ref Value, APasswordChar );
      return Value;
    }

    /// <summary>
    /// Builds the input form control by control. Sizes are scaled from the average character size
    /// of the form's font: horizontal values by avgCharSize.X / 4 and vertical ones by
    /// avgCharSize.Y / 8. Returns true and replaces Value only when the OK button closes the form.
    /// </summary>
    public bool InputQuery([In] string ACaption, [In] string APrompt, ref string Value, [In, DefaultParameterValue('\x00')] char APasswordChar)
    {
      TForm Form;
      int DialogButtons;
      System.Reflection.MemberInfo PropInfo;
      int buttonTop;
      int buttonHeight;
      int buttonWidth = 0;
      TMsgDlgBtn button;
      string caption;
      TControl prompt;
      TControl edit;
      TControl btnOK;
      TControl btnCancel;
      
      int buttonBaseWidth;
      TPoint avgCharSize;
      TRect DialogUnits;
      TRect textRect;
      bool result = false;

      Form = Unit.MsgDlgFormClass.CreateComponent( Borland.Vcl.Forms.Unit.Application ) as TForm;
      try
      {
        Form.Canvas.Font = Form.Font;
        avgCharSize = Unit.SiGetAveCharSize( Form.Canvas );
        Form.BorderStyle = TFormBorderStyle.bsDialog;
        IntSetStringProp( Form, "Caption", ACaption );
        // With avgCharSize.X = 6, this first width is 180 * 6 / 4 = 270, and buttonBaseWidth below
        // is 50 * 6 / 4 = 75.
        Form.ClientWidth = Borland.Vcl.Windows.Unit.MulDiv( 180, avgCharSize.X, 4 );
        Form.Position = TPosition.poScreenCenter;
        buttonBaseWidth = Borland.Vcl.Windows.Unit.MulDiv( 50, avgCharSize.X, 4 );
        DialogButtons = (1 << (int)TMsgDlgBtn.mbOK) | (1 << (int)TMsgDlgBtn.mbCancel);
        button = TMsgDlgBtn.mbYes;

        // Walks the buttons from mbYes to mbHelp and measures the translated caption of each one
        // in DialogButtons (OK and Cancel), with underscores turned into spaces before lookup.
        // buttonBaseWidth grows to the widest caption plus 8. buttonWidth keeps its last measured
        // value between steps.
        for(;; button++) 
        {
          if ((uint)(int)button < (uint)16 && ((uint)DialogButtons & (uint)(1 << (int)button)) != 0)
          {
            caption = Unit.DelphiButtonNames[(int)button];
            caption = Unit.ReplaceStr( caption, "_", " ", true );
            caption = GetTextFrom( FDlgsCaptions, caption, true );
            DialogUnits = Borland.Vcl.Types.Unit.Rect( 0, 0, 0, 0 );
            Borland.Vcl.Windows.Unit.DrawText( Form.Canvas.Handle, caption, -1, ref DialogUnits, 1056U | (uint)Form.DrawTextBiDiModeFlagsReadingOnly() );
            buttonWidth = DialogUnits.Right - DialogUnits.Left + 8;
          }
          if (buttonWidth > buttonBaseWidth) buttonBaseWidth = buttonWidth;
          if (button == TMsgDlgBtn.mbHelp) 
            break;
        }

        buttonWidth = buttonBaseWidth;
        // Replaces the earlier width with two buttons plus 36 pixels, e.g. 2 * 75 + 36 = 186. The
        // prompt is then measured in a box half the screen wide, and the form widens to the prompt
        // width plus 36 if that is larger.
        Form.ClientWidth = (buttonWidth << 1) + 36;
        Borland.Vcl.Windows.Unit.SetRect( out textRect, 0, 0, Borland.Vcl.Forms.Unit.Screen.Width / 2, 0 );
        Borland.Vcl.Windows.Unit.DrawText( Form.Canvas.Handle, APrompt, ( APrompt != null ? APrompt.Length : 0 ) + 1, ref textRect, 1104U | (uint)Form.DrawTextBiDiModeFlagsReadingOnly() );
        if (Form.ClientWidth < textRect.Right) Form.ClientWidth = textRect.Right + 36;

        prompt = Unit.MsgDlgLabelClass.CreateComponent( Form ) as TControl;
        prompt.Parent = Form;
        IntSetStringProp( prompt, "Caption", APrompt );
        prompt.Left = Borland.Vcl.Windows.Unit.MulDiv( 8, avgCharSize.X, 4 );
        prompt.Top = Borland.Vcl.Windows.Unit.MulDiv( 8, avgCharSize.Y, 8 );
        // Caps the label at 164 units so a long prompt can wrap; WordWrap is set through RTTI only
        // when the label class has that property.
        prompt.Constraints.MaxWidth = (TConstraintSize)Borland.Vcl.Windows.Unit.MulDiv( 164, avgCharSize.X, 4 );

        PropInfo = Borland.Vcl.TypInfo.Unit.GetPropInfo( prompt.GetType(), "WordWrap" );

        if (PropInfo != null) Borland.Vcl.TypInfo.Unit.SetOrdProp( prompt, PropInfo, 1 );

        edit = Unit.MsgDlgEditClass.CreateComponent( Form ) as TControl;
        edit.Parent = Form;
        edit.Left = prompt.Left;
        edit.Top = prompt.Top + prompt.Height + 5;
        // The edit sits 5 pixels under the prompt and spans the client width minus the prompt's
        // left margin on each side. MaxLength 255 and PasswordChar are set only if the edit class
        // publishes them.
        edit.Width = Form.ClientWidth - 2 * edit.Left;
        PropInfo = Borland.Vcl.TypInfo.Unit.GetPropInfo( edit.GetType(), "MaxLength" );
        if (PropInfo != null) Borland.Vcl.TypInfo.Unit.SetOrdProp( edit, PropInfo, 255 );
        IntSetStringProp( edit, "Text", Value );
        PropInfo = Borland.Vcl.TypInfo.Unit.GetPropInfo( edit.GetType(), "PasswordChar" );

        if (PropInfo != null) siSetStrProp( edit, PropInfo, Convert.ToString( APasswordChar ) );
        ( edit as TEdit ).SelectAll(  );

        // Buttons go 15 pixels below the edit and are centred as a pair with an 8-pixel gap: OK
        // ends 4 pixels left of centre and Cancel starts 4 pixels right of it.
        buttonTop = edit.Top + edit.Height + 15;
        buttonHeight = Borland.Vcl.Windows.Unit.MulDiv( 14, avgCharSize.Y, 8 );
        btnOK = Unit.MsgDlgButtonClass.CreateComponent( Form ) as TControl;
        btnOK.Parent = Form;
        IntSetStringProp( btnOK, "Caption", GetTextFrom( FDlgsCaptions, "OK", true ) );
        PropInfo = Borland.Vcl.TypInfo.Unit.GetPropInfo( btnOK.GetType(), "ModalResult" );
        // ModalResult 1 is the value checked after ShowModal; Default lets Enter press this
        // button.
        if (PropInfo != null) Borland.Vcl.TypInfo.Unit.SetOrdProp( btnOK, PropInfo, 1 );
        PropInfo = Borland.Vcl.TypInfo.Unit.GetPropInfo( btnOK.GetType(), "Default" );
        if (PropInfo != null) Borland.Vcl.TypInfo.Unit.SetOrdProp( btnOK, PropInfo, 1 );
        btnOK.SetBounds( Form.ClientWidth / 2 - buttonWidth - 4, buttonTop, buttonWidth, buttonHeight );

        btnCancel = Unit.MsgDlgButtonClass.CreateComponent( Form ) as TControl;
        btnCancel.Parent = Form;
        IntSetStringProp( btnCancel, "Caption", GetTextFrom( FDlgsCaptions, "Cancel", true ) );
        PropInfo = Borland.Vcl.TypInfo.Unit.GetPropInfo( btnCancel.GetType(), "ModalResult" );
        // Cancel closes the form with ModalResult 2 and, through the Cancel property, answers
        // Escape.
        if (PropInfo != null) Borland.Vcl.TypInfo.Unit.SetOrdProp( btnCancel, PropInfo, 2 );
        PropInfo = Borland.Vcl.TypInfo.Unit.GetPropInfo( btnCancel.GetType(), "Cancel" );
        if (PropInfo != null) Borland.Vcl.TypInfo.Unit.SetOrdProp( btnCancel, PropInfo, 1 );
        btnCancel.SetBounds( Form.ClientWidth / 2 + 4, edit.Top + edit.Height + 15, buttonWidth, buttonHeight );
        // Height follows the Cancel button's bottom plus a 13-pixel margin.
        Form.ClientHeight = btnCancel.Top + btnCancel.Height + 13;

        if(Form.ShowModal(  ) == 1)
        {
          PropInfo = Borland.Vcl.TypInfo.Unit.GetPropInfo( edit.GetType(), "Text" );
          // Reads the text through RTTI when the property is found, otherwise through a TEdit
          // cast.
          if (PropInfo != null) Value = siGetStrprop( edit, PropInfo ); else Value = ( (TEdit)edit ).Text;
          result = true;
        }
      }
      
      finally
        {
          // Freeing the form also frees the label, edit and buttons created with it as owner.
          Form.Free(  );
        }
      return result;
    }


// ---------------Property Set/Get methods-----------------------
    [System.Runtime.CompilerServices.SpecialName]
    public TStrings get_Captions()
    {
      return FCaptions;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void set_Captions(TStrings Value)
    {
      // Goes through SetCaptions instead of assigning FCaptions directly.
      this.SetCaptions( Value );
    }

    /// <summary>
    /// Returns false unconditionally, so when used as the storage test of its property the list is
    /// not written when the component is streamed; every stored_ function below behaves the same
    /// way.
    /// </summary>
    public bool stored_Captions()
    {
      return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public TStrings get_Hints()
    {
      return FHints;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void set_Hints(TStrings Value)
    {
      this.SetHints( Value );
    }

    public bool stored_Hints()
    {
      return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public TStrings get_DisplayLabels()
    {
      return FDisplayLabels;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void set_DisplayLabels(TStrings Value)
    {
      // The DisplayLabels setter goes through SetLabels.
      this.SetLabels( Value );
    }

    public bool stored_DisplayLabels()
    {
      return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public TStrings get_Strings()
    {
      // FStrings is the row table that AddString and DeleteString edit and that GetText reads.
      return FStrings;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void set_Strings(TStrings Value)
    {
      this.SetStrings( Value );
    }

    public bool stored_Strings()
    {
      return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public TStrings get_Fonts()
    {
      return FFonts;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void set_Fonts(TStrings Value)
    {
      this.SetFonts( Value );
    }

    public bool stored_Fonts()
    {
      return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public TStrings get_MultiLines()
    {
      return FMultiLines;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void set_MultiLines(TStrings Value)
    {
      this.SetMultiLines( Value );
    }

    public bool stored_MultiLines()
    {
      return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public TStrings get_DlgsCaptions()
    {
      // FDlgsCaptions supplies the button captions looked up by InputQuery.
      return FDlgsCaptions;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void set_DlgsCaptions(TStrings Value)
    {
      this.SetDlgsCaptions( Value );
    }

    public bool stored_DlgsCaptions()
    {
      return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public TStrings get_OtherStrings()
    {
      // The OtherStrings property is backed by FOthers, and its setter calls SetOthers.
      return FOthers;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void set_OtherStrings(TStrings Value)
    {
      this.SetOthers( Value );
    }

    public bool stored_OtherStrings()
    {
      return false;
    }
  }
}
