/*
 * Keeps a collection of string-table items, each holding an ID and a list of per-language values,
 * and looks up translations by ID or by the text in one language column. Sort orders the items by
 * ID when SortID is 0 and otherwise by value column SortID, which is 1-based. The binary searches
 * in GetTranslationByID and GetTranslationByLang only work if the collection was sorted by the
 * same key. The owner, read as a TsiCustomLang, decides two things: whether values are unescaped
 * before comparison (UsedInCPP) and whether results are converted from UTF-8 to the language's
 * charset (FStoreAsUTF8).
 */
using System;
using System.Runtime.CompilerServices;
using Borland.Vcl;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Classes;
using Borland.Delphi.System;
namespace raltaLia {
public partial class TsiStringsCollection
  : TsiSortCollection
{
  internal TsiStringsCollectionItem GetItems(int Index)
  {
    // The `as` cast gives null when the item at Index is not a TsiStringsCollectionItem.
    return base[Index] as TsiStringsCollectionItem;
  }

  internal void SetItems(int Index, TsiStringsCollectionItem Value)
  {
    base[Index] = Value;
  }

  protected internal override MarshalByRefObject GetOwner()
  {
    // This is the component passed to the constructor; instances built through
    // MetaTsiStringsCollection have null here.
    return FOwner;
  }

  protected internal int SortByID(TCollectionItem Item1, TCollectionItem Item2)
  {
    int Result;
    Result = Unit.siCompareText((Item1 as TsiStringsCollectionItem).FID, (Item2 as TsiStringsCollectionItem).FID);
    return Result;
  }

  /// <summary>
  /// When SortID is 0, every pair compares as equal. An item with fewer than SortID values compares
  /// as a null string. When UsedInCPP is set, both sides are unescaped first, so the order matches
  /// what the lookup methods compare against.
  /// </summary>
  protected internal int SortByLang(TCollectionItem Item1, TCollectionItem Item2)
  {
    int Result;
    String Str1 = default, Str2 = default;
    if (SortID == 0)
      return 0;
    else
    {
      if ((Item1 as TsiStringsCollectionItem).Values.Count >= SortID)
        Str1 = (Item1 as TsiStringsCollectionItem).Values[SortID - 1];
      if ((Item2 as TsiStringsCollectionItem).Values.Count >= SortID)
        Str2 = (Item2 as TsiStringsCollectionItem).Values[SortID - 1];
      if ((FOwner as TsiCustomLang).UsedInCPP)
        Result = Unit.siCompareStr(Unit.StrEscapedToString(Str1), Unit.StrEscapedToString(Str2));
      else
        Result = Unit.siCompareStr(Str1, Str2);
    }
    return Result;
  }

  /// <summary>The SortID column of item Index, compared as SortByLang does when the item has fewer values.</summary>
  private String SortValue(int Index)
  {
    return this[Index].Values.Count >= SortID ? this[Index].Values[SortID - 1] : default;
  }

  public TsiStringsCollection([TAliasType(typeof(TsiStringsCollectionClass))] TsiStringsCollectionItem.StringsCollectionItemFactory ItemClass, System.ComponentModel.Component AOwner)
    : base(ItemClass)
  {
    FOwner = AOwner;
    SortID = 0;
  }

  public TsiStringsCollectionItem Add()
  {
    return base.Add() as TsiStringsCollectionItem;
  }

  /// <summary>
  /// Runs a binary search over items sorted by ID, with Max as the low bound and Last as the high
  /// bound; RetLang is a 1-based index into Values. When the bounds are adjacent, Mid never reaches
  /// Last, so the Cmp &lt; 0 branch tests item Mid + 1 directly. Example: with IDs A, B, C and a
  /// search for C, Mid 1 gives B &lt; C so Max becomes 1; Mid is 1 again, so item 2 is checked and
  /// matches. Returns "" when nothing matches.
  /// </summary>
  public string GetTranslationByID(string ID, int RetLang)
  {
    int Last;
    int Mid;
    int Max;
    String RetStr = "";
    Max = 0;
    Last = Count - 1;
    if (Count != 0)
    {
      do {
        Mid = (Last + Max) / 2;
        int Cmp = Unit.siCompareText(this[Mid].ID, ID);
        if (Cmp == 0)
        {
          RetStr = this[Mid].Values[RetLang - 1];
          break;
        }
        if (Cmp < 0)
        {
          // In a do-while, `continue` jumps to the loop test, so the search also stops here once
          // Max reaches Last.
          if (Max != Mid)
          {
            Max = Mid;
            continue;
          }
          if (Mid + 1 >= Count)
            break;
          if (Borland.Vcl.SysUtils.Unit.SameText(this[Mid + 1].ID, ID))
          {
            RetStr = this[Mid + 1].Values[RetLang - 1];
            break;
          }
          break;
        }
        if (Cmp > 0)
          Last = Mid;
      } while (!( Max >= Last));
    }
    // The conversion runs only for a non-empty result, and it uses the charset of the requested
    // language.
    if (!string.IsNullOrEmpty(RetStr) && (FOwner as TsiCustomLang).FStoreAsUTF8)
      RetStr = Borland.Delphi.System.Unit.StringOf(Unit.siUTF8ToAnsi(RetStr, (byte)(FOwner as TsiCustomLang).GetCharsetForLanguage(RetLang)).Data);
    return RetStr;
  }

  /// <summary>
  /// Uses the same search as GetTranslationByID but keys it on the SortID column. RetStr starts as
  /// LangValue, so an unmatched value comes back as given. A matched but empty translation goes
  /// through GetTestString.
  /// </summary>
  public string GetTranslationByLang(string LangValue, int RetLang)
  {
    int Mid;
    int Max;
    String RetStr = LangValue;
    Max = 0;
    int Last = Count - 1;
    if (Count != 0)
    {
      bool Exited = false;
      do {
        Mid = (Last + Max) / 2;
        int X;
        if ((FOwner as TsiCustomLang).UsedInCPP)
          X = Unit.siCompareStr(Unit.StrEscapedToString(SortValue(Mid)), LangValue);
        else
          X = Unit.siCompareStr(SortValue(Mid), LangValue);
        if (X == 0)
        {
          RetStr = this[Mid].Values[RetLang - 1];
          RetStr = GetTestString(this, RetStr, Mid, RetLang);
          break;
        }
        if (X < 0)
        {
          if (Max != Mid)
          {
            Max = Mid;
            continue;
          }
          // Exited records that the search ran past the last item. In that case the unescaping
          // below is skipped, but the UTF-8 conversion still applies.
          if (Mid + 1 >= Count)
          {
            Exited = true;
            break;
          }
          if ((FOwner as TsiCustomLang).UsedInCPP)
            X = Unit.siCompareStr(Unit.StrEscapedToString(SortValue(Mid + 1)), LangValue);
          else
            X = Unit.siCompareStr(SortValue(Mid + 1), LangValue);
          if (X != 0)
            break;
          RetStr = this[Mid + 1].Values[RetLang - 1];
          RetStr = GetTestString(this, RetStr, Mid + 1, RetLang);
          break;
        }
        if (X > 0)
          Last = Mid;
      } while (!( Max >= Last));
      if (!Exited && (FOwner as TsiCustomLang).UsedInCPP)
        RetStr = Unit.StrEscapedToString(RetStr);
      if (!string.IsNullOrEmpty(RetStr) && (FOwner as TsiCustomLang).FStoreAsUTF8)
        RetStr = Borland.Delphi.System.Unit.StringOf(Unit.siUTF8ToAnsi(RetStr, (byte)(FOwner as TsiCustomLang).GetCharsetForLanguage(RetLang)).Data);
    }
    return RetStr;
  }

  /// <summary>
  /// Works like GetTranslationByLang, except that it returns "" when nothing matches and never
  /// substitutes test text.
  /// </summary>
  public string GetTranslationByLang2(string LangValue, int RetLang)
  {
    int Last;
    int Mid;
    int Max;
    String RetStr = "";
    Max = 0;
    Last = Count - 1;
    if (Count != 0)
    {
      bool Exited = false;
      do {
        Mid = (Last + Max) / 2;
        int Cmp;
        if ((FOwner as TsiCustomLang).UsedInCPP)
          Cmp = Unit.siCompareStr(Unit.StrEscapedToString(SortValue(Mid)), LangValue);
        else
          Cmp = Unit.siCompareStr(SortValue(Mid), LangValue);
        if (Cmp == 0)
        {
          RetStr = this[Mid].Values[RetLang - 1];
          break;
        }
        if (Cmp < 0)
        {
          if (Max != Mid)
          {
            Max = Mid;
            continue;
          }
          if (Mid + 1 >= Count)
          {
            Exited = true;
            break;
          }
          if ((FOwner as TsiCustomLang).UsedInCPP)
            Cmp = Unit.siCompareStr(Unit.StrEscapedToString(SortValue(Mid + 1)), LangValue);
          else
            Cmp = Unit.siCompareStr(SortValue(Mid + 1), LangValue);
          if (Cmp != 0)
            break;
          RetStr = this[Mid + 1].Values[RetLang - 1];
          break;
        }
        if (Cmp > 0)
          Last = Mid;
      } while (!( Max >= Last));
      if (!Exited && (FOwner as TsiCustomLang).UsedInCPP)
        RetStr = Unit.StrEscapedToString(RetStr);
      if (!string.IsNullOrEmpty(RetStr) && (FOwner as TsiCustomLang).FStoreAsUTF8)
        RetStr = Borland.Delphi.System.Unit.StringOf(Unit.siUTF8ToAnsi(RetStr, (byte)(FOwner as TsiCustomLang).GetCharsetForLanguage(RetLang)).Data);
    }
    return RetStr;
  }

  public int GetIDIndex(string TextID)
  {
    int Result = -1;
    int First = 0;
    int Last = Count - 1;
    int I = First;
    if (Last >= I)
    {
      Last++;
      do {
        if (Unit.siCompareText(TextID, this[I].ID) == 0)
        {
          Result = I;
          break;
        }
        I++;
      } while (!( I == Last));
    }
    return Result;
  }

  /// <summary>
  /// SortID picks the comparer, so the lookup method a caller uses must match the key the
  /// collection was last sorted by.
  /// </summary>
  public void Sort()
  {
    if (SortID == 0)
      Sort(SortByID);
    else
      Sort(SortByLang);
  }

  [IndexerName("Items")]
  [System.ComponentModel.Browsable(false)]
  public new TsiStringsCollectionItem this[int Index]
  {
    get
    {
      return GetItems(Index);
    }
    set
    {
      SetItems(Index, value);
    }
  }

  /// <summary>
  /// Replaces S only when it is empty, the owner has a dispatcher whose TestModeInfo is Active, and
  /// RetLang is above 1. The replacement is built by the owner's CreateTestFromString from the
  /// item's first value.
  /// </summary>
  private static string GetTestString(TsiStringsCollection Self, string S, int AIndex, int RetLang)
  {
    TsiCustomLang Lang;
    if (string.IsNullOrEmpty(S))
    {
      Lang = Self.FOwner as TsiCustomLang;
      if (Lang != null && Lang.FLangDispatcher != null && Lang.FLangDispatcher.TestModeInfo.Active && string.IsNullOrEmpty(S) && RetLang > 1)
        S = Lang.CreateTestFromString(Self[AIndex].Values[0]);
    }
    return S;
  }
  [CLSCompliant(false)]
  [System.Runtime.InteropServices.ComVisible(false)]
  public class MetaTsiStringsCollection
    : TsiSortCollection.SortCollectionClass
  {
    public static new MetaTsiStringsCollection Instance;
    /// <summary>
    /// Setting the parent to TsiSortCollection's class reference chains the class references.
    /// </summary>
    public MetaTsiStringsCollection() { FInstanceTypeHandle = typeof(TsiStringsCollection).TypeHandle; FClassParent = TsiSortCollection.SortCollectionClass.Instance;  }
    static MetaTsiStringsCollection()
    {
      Instance = new TsiStringsCollection.MetaTsiStringsCollection();
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TsiStringsCollection).TypeHandle);
    }
    /// <summary>
    /// Creates a collection with no owner; the item class is cast to the factory type the
    /// constructor expects.
    /// </summary>
    public override Object CreateInstance(TCollectionItem.CollectionItemClass ItemClass)
    {
      return new TsiStringsCollection((TsiStringsCollectionItem.StringsCollectionItemFactory)ItemClass, null);
    }
  }
  /// <summary>
  /// Makes Unit's static constructor run before this type is used.
  /// </summary>
  static TsiStringsCollection()
  {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
  }
}
}
