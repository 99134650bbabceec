/*
 * Setters behind the dispatcher's language properties. Each stores its value in a field and then
 * pushes it to every TsiCustomLang in FSIComponents, so linked components follow the dispatcher.
 * The 1-based ActiveLanguage and the Language name are kept in step through FLangNames, where
 * index N names FLangNames[N - 1]. Changing LangNames resizes NumOfLanguages to match.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Vcl.Classes;
using Borland.Vcl.SysUtils;
using Borland.Delphi.System;
namespace raltaLia
{
public partial class TsiLangDispatcher
{
  internal void SetActiveLanguage([In()]
        int Value)
  {
    int I, stop;
    FActiveLanguage = Value;
    I = 0;
    stop = FSIComponents.Count - 1;
    if (stop >= I)
    {
      stop++;
      do
      {
        ((TsiCustomLang)FSIComponents[I]).ActiveLanguage = FActiveLanguage;
        I = I + 1;
      } while (!(I == stop));
    }
    // The name is read only outside loading and when the index lies within the list; with 3 names,
    // a value of 5 leaves FLanguage at its old name.
    if (((int)TComponentHelper.get_ComponentState(this) & ComponentStateLoading) == 0 && FLangNames.Count >= FActiveLanguage)
    {
      FLanguage = FLangNames[FActiveLanguage - 1];
    }
  }
  internal void SetNumOfLanguages([In()]
        int Value)
  {
    int I, stop;
    FNumOfLanguages = Value;
    // Pads with generated names and trims from the end: with 2 names, a value of 4 adds "Language
    // N3" and "Language N4", while a value of 1 deletes the second name.
    while (FNumOfLanguages > FLangNames.Count)
    {
      FLangNames.Add(string.Concat("Language N", Borland.Vcl.SysUtils.Unit.IntToStr(FLangNames.Count + 1)));
    }
    while (FNumOfLanguages < FLangNames.Count)
    {
      FLangNames.Delete(FLangNames.Count - 1);
    }
    I = 0;
    stop = FSIComponents.Count - 1;
    if (stop >= I)
    {
      stop++;
      do
      {
        ((TsiCustomLang)FSIComponents[I]).NumOfLanguages = FNumOfLanguages;
        I = I + 1;
      } while (!(I == stop));
    }
  }
  internal void SetLangNames([In()]
        TStrings Value)
  {
    int I, stop;
    // Passing the dispatcher's own list back in does nothing.
    if (!object.Equals(FLangNames, Value))
    {
      FLangNames.Assign(Value);
      if (FLangNames.Count > 0)
      {
        // An active index beyond the new list moves to its last entry.
        if (FActiveLanguage > FLangNames.Count)
        {
          FActiveLanguage = FLangNames.Count;
        }
        // Example: with 5 names and active index 4, a new list of 2 names moves the index to 2 and
        // takes the second name.
        FLanguage = FLangNames[FActiveLanguage - 1];
      }
      I = 0;
      stop = FSIComponents.Count - 1;
      if (stop >= I)
      {
        stop++;
        do
        {
          ((TsiCustomLang)FSIComponents[I]).LangNames.Assign(FLangNames);
          ((TsiCustomLang)FSIComponents[I]).Language = FLanguage;
          I = I + 1;
        } while (!(I == stop));
      }
      // Goes through the NumOfLanguages setter to resize and push the count; an empty list gives
      // 1, so the setter adds "Language N1" back.
      if (FLangNames.Count > 0)
      {
        NumOfLanguages = FLangNames.Count;
      }
      else
      {
        NumOfLanguages = 1;
      }
    }

  }
  internal void SetLanguage([In()]
        string Value)
  {
    // Null and empty count as the same name, and an unchanged name returns at once; with an empty
    // list any new name is accepted.
    if (string.CompareOrdinal(FLanguage ?? string.Empty, Value ?? string.Empty) != 0)
    {
      if (FLangNames.IndexOf(Value) < 0 && FLangNames.Count > 0)
      {
        throw new ELanguageError("Language name shall be included in LangNames property!");
      }
      FLanguage = Value;
      if (((int)TComponentHelper.get_ComponentState(this) & ComponentStateLoading) == 0 && FLangNames.Count > 0)
      {
        // Goes through the ActiveLanguage setter, so components receive the new 1-based index.
        ActiveLanguage = FLangNames.IndexOf(FLanguage) + 1;
      }
    }
  }
  internal TsiCustomLang GetSiLangs(int Index)
  {
    return FSIComponents[Index] as TsiCustomLang;
  }
  internal int GetSiLangsCount()
  {
    return FSIComponents.Count;
  }
  internal void SetFileName([In()]
        [TFileName]
        string Value)
  {
    FFileName = Value;
  }
  internal void SetOnLinkToDispatcher([In()]
        TLinkToDispatcherEvent Value)
  {
    FOnLinkToDispatcher = Value;
  }
  /// <summary>
  /// Values outside 1..NumOfLanguages and unchanged values are dropped silently; with 3 languages,
  /// a value of 4 changes nothing.
  /// </summary>
  internal void SetDefaultLanguage([In()]
        int Value)
  {
    int I, stop;
    if (Value >= 1 && Value <= FNumOfLanguages && FDefaultLanguage != Value)
    {
      FDefaultLanguage = Value;
      I = 0;
      stop = FSIComponents.Count - 1;
      if (stop >= I)
      {
        stop++;
        do
        {
          ((TsiCustomLang)FSIComponents[I]).DefaultLanguage = FDefaultLanguage;
          I = I + 1;
        } while (!(I == stop));
      }
    }

  }
  internal void SetUseDefaultLanguage([In()]
        bool Value)
  {
    int I, stop;
    if (FUseDefaultLanguage != Value)
    {
      FUseDefaultLanguage = Value;
      I = 0;
      stop = FSIComponents.Count - 1;
      if (stop >= I)
      {
        stop++;
        do
        {
          ((TsiCustomLang)FSIComponents[I]).UseDefaultLanguage = FUseDefaultLanguage;
          I = I + 1;
        } while (!(I == stop));
      }
    }

  }
}
}
