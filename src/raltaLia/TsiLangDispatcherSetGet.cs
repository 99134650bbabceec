/*
 * Published properties of the dispatcher. Getters read fields directly, while most setters go
 * through the Set methods that push changes to linked components. TestModeInfo, TestMode and
 * TestPercentage are plain field stores, and the stored_ methods for the last two return false, so
 * they are not written with the component. SiLangsCount and the SiLangs indexer give read-only
 * access to the linked components.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Vcl.Classes;
using Borland.Vcl.SysUtils;
using Borland.Delphi.System;
namespace raltaLia
{
public partial class TsiLangDispatcher
{
  [TFileName]
  [BrowsableAttribute(true)]
  public string FileName
  {
    [return:
      TFileName]
    get
    {
      return FFileName;
    }
    [param:
      In()]
      [param:
        TFileName]
        set
        {
          SetFileName(value);
        }
  }
  /// <summary>
  /// Synchronized, so the event accessors and these two take the same instance lock.
  /// </summary>
  [MethodImpl(MethodImplOptions.Synchronized)]
  public TLinkToDispatcherEvent get_OnLinkToDispatcher()
  {
    return FOnLinkToDispatcher;
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  public void set_OnLinkToDispatcher([In]
        TLinkToDispatcherEvent Value)
  {
    SetOnLinkToDispatcher(Value);
  }
  [BrowsableAttribute(true)]
  public int ActiveLanguage
  {
    get
    {
      return FActiveLanguage;
    }
    [param:
      In()]
      set
      {
        SetActiveLanguage(value);
      }
  }
  [BrowsableAttribute(true)]
  [DefaultValueAttribute(1)]
  public int DefaultLanguage
  {
    get
    {
      return FDefaultLanguage;
    }
    [param:
      In()]
      set
      {
        SetDefaultLanguage(value);
      }
  }
  [BrowsableAttribute(true)]
  public int NumOfLanguages
  {
    get
    {
      return FNumOfLanguages;
    }
    [param:
      In()]
      set
      {
        // Also pads or trims LangNames to the new count.
        SetNumOfLanguages(value);
      }
  }
  [BrowsableAttribute(true)]
  public TStrings LangNames
  {
    get
    {
      return FLangNames;
    }
    [param:
      In()]
      set
      {
        SetLangNames(value);
      }
  }
  [BrowsableAttribute(true)]
  public string Language
  {
    get
    {
      return FLanguage;
    }
    [param:
      In()]
      set
      {
        // Throws ELanguageError for a name that is not in a non-empty LangNames.
        SetLanguage(value);
      }
  }
  [BrowsableAttribute(true)]
  public TTestModeInfo TestModeInfo
  {
    get
    {
      return FTestModeInfo;
    }
    set
    {
      // Stores the reference as given; Dispose frees whichever object is held at that time.
      FTestModeInfo = value;
    }
  }
  [SpecialName]
  public bool get_TestMode()
  {
    return FTestMode;
  }
  [SpecialName]
  public void set_TestMode(bool Value)
  {
    FTestMode = Value;
  }
  public bool stored_TestMode()
  {
    return false;
  }
  [SpecialName]
  public int get_TestPercentage()
  {
    return FTestPercentage;
  }
  [SpecialName]
  public void set_TestPercentage(int Value)
  {
    FTestPercentage = Value;
  }
  public bool stored_TestPercentage()
  {
    return false;
  }
  [BrowsableAttribute(false)]
  public int SiLangsCount
  {
    get
    {
      return GetSiLangsCount();
    }
  }
  /// <summary>
  /// Named SiLangs for other .NET languages; an entry that is not a TsiCustomLang comes back null.
  /// </summary>
  [IndexerName("SiLangs")]
  [BrowsableAttribute(false)]
  public TsiCustomLang this[int Index]
  {
    get
    {
      return GetSiLangs(Index);
    }
  }
  [BrowsableAttribute(true)]
  [DefaultValueAttribute((short)0)]
  public bool UseDefaultLanguage
  {
    get
    {
      return FUseDefaultLanguage;
    }
    [param:
      In()]
      set
      {
        SetUseDefaultLanguage(value);
      }
  }
  [BrowsableAttribute(true)]
  [Borland.Vcl.Variants.Variant]
  public object Tag
  {
    [return:
      Borland.Vcl.Variants.Variant]
      get
      {
        return GetTag();
      }
    [param:
      Borland.Vcl.Variants.Variant]
      set
      {
        SetTag(value);
      }
  }
}
}
