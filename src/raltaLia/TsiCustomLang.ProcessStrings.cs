/*
 * Keeps a translation string list in step with the live property values of the components owned by
 * a TsiCustomLang's owner. ProcessStrings walks those components, and in the other-strings mode
 * the owner itself, reading values through run-time type information. For each key it either finds
 * the row that starts with the key and the language delimiter, or appends a new row. A matching
 * row is passed to ReplaceStringValue for the active language only at design time, and only when
 * its text differs and is not an empty entry for a language other than the first. The TStringsType
 * argument picks which properties are visited and how keys are built, and the font mode also keeps
 * the FCharSets list in step with AStrings.
 */
namespace raltaLia {
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Messages;
using Borland.Vcl.Dialogs;
using Borland.Vcl.SysUtils;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.TypInfo;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.Graphics;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Menus;
using Borland.Vcl.Forms;
using SysUtils = Borland.Vcl.SysUtils.Unit;
using TypInfo = Borland.Vcl.TypInfo.Unit;

public partial class TsiCustomLang : Component {
  /// <summary>
  /// Bit set of every property kind the list walkers fetch for components and collection items, so
  /// that class, string and ordinal properties all appear and are sorted by kind inside the loops.
  /// </summary>
  private static readonly TTypeKinds PropertyKinds = KindsOf(TTypeKind.tkInteger, TTypeKind.tkChar, TTypeKind.tkEnumeration, TTypeKind.tkFloat, TTypeKind.tkString, TTypeKind.tkSet, TTypeKind.tkClass, TTypeKind.tkWChar, TTypeKind.tkLString, TTypeKind.tkWString, TTypeKind.tkVariant, TTypeKind.tkArray, TTypeKind.tkRecord, TTypeKind.tkInterface, TTypeKind.tkInt64, TTypeKind.tkDynArray);
  /// <summary>
  /// Only class-typed properties, used where just nested objects matter, such as the Font check and
  /// the collections inside a Properties object.
  /// </summary>
  private static readonly TTypeKinds ClassKinds = KindsOf(TTypeKind.tkClass);
  /// <summary>
  /// String kinds taken from the library's tkStrings set and reinterpreted as a TTypeKinds bit
  /// mask; IsStringKind tests against it, and it limits nested-object property lists to string
  /// properties.
  /// </summary>
  private static readonly TTypeKinds StringKinds = (TTypeKinds)(int)(uint)Unit.tkStrings;

  /// <summary>
  /// Builds a mask with one bit per kind, at the position of the kind's ordinal value: kinds with
  /// ordinals 1 and 3 give 2 | 8 = 10. An empty argument list gives 0.
  /// </summary>
  private static TTypeKinds KindsOf(params TTypeKind[] Kinds) {
    int Bits = 0;
    foreach (TTypeKind Kind in Kinds) Bits |= 1 << (int)Kind;
    return (TTypeKinds)Bits;
  }

  /// <summary>
  /// True when the kind's bit is set in StringKinds, using the same ordinal-to-bit layout as
  /// KindsOf.
  /// </summary>
  private static bool IsStringKind(TTypeKind Kind) {
    return ((int)StringKinds & 1 << (int)Kind) != 0;
  }

  /// <summary>
  /// Ordinal, case-sensitive equality in which null and the empty string count as equal, so
  /// SameStr(null, "") is true.
  /// </summary>
  private static bool SameStr(string S1, string S2) {
    return String.CompareOrdinal(S1 == null ? "" : S1, S2 == null ? "" : S2) == 0;
  }

  /// <summary>
  /// Rows have the form key, delimiter, then language fields. Propty selects one of three passes,
  /// and the method returns after the pass it runs. Any exception that escapes a pass is caught at
  /// the outer level and ends the call, while rows already added or replaced stay as they are.
  /// </summary>
  private static void ProcessStrings(TsiCustomLang Self, TStrings AStrings, TStringsType Propty) {
    string Temp = null;
    try {
      int I;
      int Index;
      int SaveLang;
      TsiPropInfoList L;
      TsiPropInfoList K;
      TsiPropInfoList K1;
      string Base;
      string TSE;
      string W;
      string CompName;
      object Obj;
      bool F;
      Component O;
      Component Comp;
      Component Target;
      TCollectionItem B;
      TCollection O1;
      TFont D;
      // Single-character field separator built from FLangDelim. Every key lookup appends it, so a
      // key such as Button1 does not match a row for Button10.
      string Delim = ((char)Self.FLangDelim).ToString();
      // Collection mode: keys are ComponentName.CollectionProperty[index].ItemProperty, with
      // deeper paths for objects held by items and for collections inside a Properties object.
      if (Propty == TStringsType.stCollections) {
        O = TComponentHelper.get_Owner(Self);
        for (int Q = 0; Q < TComponentHelper.get_ComponentCount(O); Q++) {
          Comp = TComponentHelper.get_Components(O, Q);
          CompName = TComponentHelper.get_Name(Comp);
          // Language components, dispatchers and names listed in FDoNotList are skipped.
          if (!(Comp is TsiCustomLang) && !(Comp is TsiLangDispatcher) && Self.FDoNotList.IndexOf(CompName) < 0) {
            // Property list of the component; it is freed in the finally block even when a nested
            // step throws.
            L = new TsiPropInfoList(Comp, PropertyKinds);
            try {
              for (int G = 0; G < L.Count; G++) {
                // Only class properties whose value is a TCollection are walked. An excluded
                // collection property has its rows removed through RemoveSmartExcl, with the
                // property name followed by "[" as the pattern, which is the prefix of every item
                // key built below.
                if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(L[G])) == TTypeKind.tkClass && Unit.siGetObjectProp(Comp, L[G]) != null && Unit.siGetObjectProp(Comp, L[G]) is TCollection) if (Self.NotHandledProperty(CompName, L[G].Name)) Self.RemoveSmartExcl(AStrings, CompName, L[G].Name + "[", Propty); else {
                  O1 = Unit.siGetObjectProp(Comp, L[G]) as TCollection;
                  // Items are addressed by position A, so keys depend on item order: reordering a
                  // collection makes existing rows line up with different items.
                  for (int A = 0; A < O1.Count; A++) {
                    B = O1.get_Items(A);
                    K = new TsiPropInfoList(B, PropertyKinds);
                    try {
                      for (int C = 0; C < K.Count; C++) {
                        if (IsStringKind(TTypeInfoHelper.Kind(TPropInfoHelper.PropType(K[C])))) {
                          if (K[C] == null) {
                            continue;
                          }
                          if (Self.NotHandledProperty(CompName, K[C].Name)) {
                            // Item-level exclusion passes the full item path, for example
                            // Grid1.Columns[0], as the owner part and the property name
                            // separately.
                            Self.RemoveSmartExcl(AStrings, SysUtils.Format("%s.%s[%d]", new object[]{CompName, L[G].Name, A}), K[C].Name, Propty);
                            continue;
                          }
                          // Read failures are swallowed so that one unreadable property does not
                          // stop the walk.
                          try {
                            Temp = Self.siGetStrprop(B, K[C]);
                          } catch {
                          }
                          F = false;
                          // For component Grid1, collection Columns, item 2 and property Caption,
                          // Base is Grid1.Columns[2].Caption.
                          Base = CompName + "." + L[G].Name + SysUtils.Format("[%d].", new object[]{A}) + K[C].Name;
                          for (I = 0; I < AStrings.Count; I++) {
                            // AnsiPos == 1 means the row begins with the key and the
                            // delimiter. The first matching row wins.
                            if (SysUtils.AnsiPos(Base + Delim, AStrings.get_Strings(I)) == 1) {
                              F = true;
                              // The row is left as it is outside design time, when it already
                              // holds Temp, or when it is empty and the active language is not the
                              // first. Only otherwise is ReplaceStringValue called for FActLang.
                              if ((TComponentHelper.get_ComponentState(O) & TComponentState.csDesigning) == 0 || SameStr(Self.GetTextFromByIndex(AStrings, I, false), Temp) || SameStr(Self.GetTextFromByIndex(AStrings, I, false), "") && Self.FActLang != 1) {
                                break;
                              }
                              Self.ReplaceStringValue(AStrings, Temp, Base, Self.FActLang);
                              break;
                            }
                          }
                          if (!F) {
                            // When RetComp returns a row, its fields are reused under the new key.
                            // AnsiPos is 1-based, so Substring at that index drops everything up
                            // to and including the first delimiter. For example, with ";" and
                            // "X;a;b", AnsiPos is 2 and Substring(2) is "a;b", giving Base +
                            // ";a;b".
                            TSE = RetComp(Self, Temp);
                            // SameStr treats a null result like an empty one, so both fall through
                            // to the fallback row.
                            if (!SameStr(TSE, "")) {
                              TSE = Base + Delim + TSE.Substring(SysUtils.AnsiPos(Delim, TSE));
                              AStrings.Add(TSE);
                              continue;
                            }
                            // With no reusable row, the new row holds the current value followed
                            // by FNumLang delimiters: with three languages, value Hello and
                            // delimiter ";", it becomes Grid1.Columns[2].Caption;Hello;;;.
                            for (I = 1; I <= Self.FNumLang; I++) Temp = Temp + Delim;
                            Temp = Base + Delim + Temp;
                            AStrings.Add(Temp);
                          }
                        }
                        // Class-typed item properties are followed into the object they hold.
                        if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(K[C])) == TTypeKind.tkClass) {
                          Obj = Unit.siGetObjectProp(B, K[C]) as MarshalByRefObject;
                          // The object is handled only when it is not a component owned by the
                          // same owner, which the outer loop visits as a row of its own, and when
                          // the property is not excluded.
                          if (Obj != null) if (!(Obj is Component) || !Object.Equals(TComponentHelper.get_Owner((Component)Obj), O)) if (!Self.NotHandledProperty(CompName, K[C].Name)) if (Obj is TStrings) {
                            // A TStrings value is stored as a single entry taken from its Text,
                            // line breaks included.
                            Temp = ((TStrings)Obj).Text;
                            Base = CompName + "." + L[G].Name + SysUtils.Format("[%d].", new object[]{A}) + K[C].Name;
                            F = false;
                            for (I = 0; I < AStrings.Count; I++) {
                              if (SysUtils.AnsiPos(Base + Delim, AStrings.get_Strings(I)) == 1) {
                                F = true;
                                if ((TComponentHelper.get_ComponentState(O) & TComponentState.csDesigning) == 0 || SameStr(Self.GetTextFromByIndex(AStrings, I, false), Temp) || SameStr(Self.GetTextFromByIndex(AStrings, I, false), "") && Self.FActLang != 1) {
                                  break;
                                }
                                Self.ReplaceStringValue(AStrings, Temp, Base, Self.FActLang);
                                break;
                              }
                            }
                            if (!F) {
                              // Same reuse-or-fallback rule as for plain string properties of
                              // items.
                              TSE = RetComp(Self, Temp);
                              if (!SameStr(TSE, "")) {
                                TSE = Base + Delim + TSE.Substring(SysUtils.AnsiPos(Delim, TSE));
                                AStrings.Add(TSE);
                              } else {
                                for (I = 1; I <= Self.FNumLang; I++) Temp = Temp + Delim;
                                Temp = Base + Delim + Temp;
                                AStrings.Add(Temp);
                              }
                            }
                          } else {
                            // Any other object contributes its string properties, keyed one level
                            // deeper, as in Grid1.Columns[2].Title.Caption.
                            K1 = new TsiPropInfoList(Obj, StringKinds);
                            try {
                              for (int H = 0; H < K1.Count; H++) {
                                if (K1[H] != null) if (Self.NotHandledProperty(CompName, K1[H].Name)) {
                                  // Exclusion here passes the path up to the nested object as the
                                  // owner part.
                                  Self.RemoveSmartExcl(AStrings, SysUtils.Format("%s.%s[%d].%s", new object[]{CompName, L[G].Name, A, K[C].Name}), K1[H].Name, Propty);
                                } else {
                                  try {
                                    Temp = Self.siGetStrprop(Obj as MarshalByRefObject, K1[H]);
                                  } catch {
                                  }
                                  Base = CompName + "." + L[G].Name + SysUtils.Format("[%d].", new object[]{A}) + K[C].Name + "." + K1[H].Name;
                                  F = false;
                                  for (I = 0; I < AStrings.Count; I++) {
                                    if (SysUtils.AnsiPos(Base + Delim, AStrings.get_Strings(I)) == 1) {
                                      F = true;
                                      if ((TComponentHelper.get_ComponentState(O) & TComponentState.csDesigning) == 0 || SameStr(Self.GetTextFromByIndex(AStrings, I, false), Temp) || SameStr(Self.GetTextFromByIndex(AStrings, I, false), "") && Self.FActLang != 1) {
                                        break;
                                      }
                                      Self.ReplaceStringValue(AStrings, Temp, Base, Self.FActLang);
                                      break;
                                    }
                                  }
                                  if (!F) {
                                    TSE = RetComp(Self, Temp);
                                    if (!SameStr(TSE, "")) {
                                      TSE = Base + Delim + TSE.Substring(SysUtils.AnsiPos(Delim, TSE));
                                      AStrings.Add(TSE);
                                    } else {
                                      for (I = 1; I <= Self.FNumLang; I++) Temp = Temp + Delim;
                                      Temp = Base + Delim + Temp;
                                      AStrings.Add(Temp);
                                    }
                                  }
                                }
                              }
                            } finally {
                              K1.Free();
                            }
                          }
                        }
                      }
                    } finally {
                      K.Free();
                    }
                  }
                }
              }
              // Components with a published Properties object are also searched for collections
              // held inside that object.
              if ((object)L.Find("Properties") != null) {
                Obj = Unit.siGetObjectProp(Comp, TypInfo.GetPropInfo(Comp.GetType(), "Properties"));
                if (Obj != null) {
                  // Only class properties of the Properties object are listed, and only those
                  // holding a TCollection are walked.
                  K1 = new TsiPropInfoList(Obj, ClassKinds);
                  try {
                    for (int G = 0; G < K1.Count; G++) {
                      if (Unit.siGetObjectProp(Obj, K1[G]) is TCollection) {
                        O1 = Unit.siGetObjectProp(Obj, K1[G]) as TCollection;
                        for (int A = 0; A < O1.Count; A++) {
                          B = O1.get_Items(A);
                          K = new TsiPropInfoList(B, PropertyKinds);
                          try {
                            for (int C = 0; C < K.Count; C++) {
                              // This branch makes no NotHandledProperty check, so every string
                              // property of these items gets a row.
                              if (IsStringKind(TTypeInfoHelper.Kind(TPropInfoHelper.PropType(K[C]))) && K[C] != null) {
                                try {
                                  Temp = Self.siGetStrprop(B, K[C]);
                                } catch {
                                }
                                F = false;
                                // Keys take the form Comp.Properties.Collection[index].Property.
                                Base = CompName + "." + "Properties." + K1[G].Name + SysUtils.Format("[%d].", new object[]{A}) + K[C].Name;
                                for (I = 0; I < AStrings.Count; I++) {
                                  if (SysUtils.AnsiPos(Base + Delim, AStrings.get_Strings(I)) == 1) {
                                    F = true;
                                    if ((TComponentHelper.get_ComponentState(O) & TComponentState.csDesigning) == 0 || SameStr(Self.GetTextFromByIndex(AStrings, I, false), Temp) || SameStr(Self.GetTextFromByIndex(AStrings, I, false), "") && Self.FActLang != 1) {
                                      break;
                                    }
                                    Self.ReplaceStringValue(AStrings, Temp, Base, Self.FActLang);
                                    break;
                                  }
                                }
                                if (!F) {
                                  TSE = RetComp(Self, Temp);
                                  if (!SameStr(TSE, "")) {
                                    TSE = Base + Delim + TSE.Substring(SysUtils.AnsiPos(Delim, TSE));
                                    AStrings.Add(TSE);
                                  } else {
                                    for (I = 1; I <= Self.FNumLang; I++) Temp = Temp + Delim;
                                    Temp = Base + Delim + Temp;
                                    AStrings.Add(Temp);
                                  }
                                }
                              }
                            }
                          } finally {
                            K.Free();
                          }
                        }
                      }
                    }
                  } finally {
                    K1.Free();
                  }
                }
              }
            } finally {
              L.Free();
            }
          }
        }
        // The collection pass ends here; the code below serves the other modes.
        return;
      }
      // In the fonts mode, TSE carries the font's charset text.
      TSE = "";
      // Named-property modes: each mode maps through PropNames to one property name. Rows are
      // keyed by the component name alone, or by ComponentName.Property for multi-line lists.
      if (Propty != TStringsType.stOtherStrings) {
        O = TComponentHelper.get_Owner(Self);
        for (int Q = 0; Q < TComponentHelper.get_ComponentCount(O); Q++) {
          Comp = TComponentHelper.get_Components(O, Q);
          CompName = TComponentHelper.get_Name(Comp);
          if (!(Comp is TsiCustomLang) && !(Comp is TsiLangDispatcher) && Self.FDoNotList.IndexOf(CompName) < 0) {
            L = new TsiPropInfoList(Comp, PropertyKinds);
            try {
              for (int G = 0; G < L.Count; G++) {
                Obj = null;
                // In multi-line mode the object value is fetched first, so a TStrings instance is
                // recognised even when its declared type name is not listed.
                if (Propty == TStringsType.stMultiLines && TTypeInfoHelper.Kind(TPropInfoHelper.PropType(L[G])) == TTypeKind.tkClass) Obj = Unit.siGetObjectProp(Comp, L[G]);
                // A property qualifies when its name equals the mode's property name, or, in
                // multi-line mode, when its class type matches by name, is accepted by
                // IsHandledTStrings, or holds a TStrings. Rows for excluded properties, and for
                // fonts of controls whose ParentFont is set, are removed from AStrings, and for
                // fonts from FCharSets as well.
                if (SameStr(L[G].Name, Unit.PropNames[(int)Propty]) || Propty == TStringsType.stMultiLines && TTypeInfoHelper.Kind(TPropInfoHelper.PropType(L[G])) == TTypeKind.tkClass && (SysUtils.CompareText(TPropInfoHelper.PropType(L[G]).Name, Unit.PropNames[(int)Propty]) == 0 || Self.IsHandledTStrings(TPropInfoHelper.PropType(L[G]).Name) || Obj != null && Obj is TStrings)) if (!SameStr(CompName, "")) if (Self.NotHandledProperty(CompName, L[G].Name) || Propty == TStringsType.stFonts && Comp is TControl && TypInfo.GetPropInfo(Comp.GetType(), "ParentFont") != null && TypInfo.GetOrdProp(Comp, TypInfo.GetPropInfo(Comp.GetType(), "ParentFont")) != 0) {
                  Self.RemoveSmartExcl(AStrings, CompName, L[G].Name, Propty);
                  if (Propty == TStringsType.stFonts) Self.RemoveSmartExcl(Self.FCharSets, CompName, L[G].Name, TStringsType.stCharSets);
                } else if (L[G] != null) {
                  // For fonts, Temp becomes the typeface name and TSE the charset text found by
                  // matching the value in the 19-entry CHARSETVALS and CHARSETSTR tables, followed
                  // by FNumLang delimiters.
                  if (Propty == TStringsType.stFonts && Self.ObjectHasProperty(Comp, "Font", "TFont", ClassKinds)) {
                    D = Unit.siGetObjectProp(Comp, L.Find(Unit.PropNames[(int)Propty])) as TFont;
                    Temp = D.Name;
                    for (I = 0; I < 19; I++) {
                      if (Unit.CHARSETVALS[I] == (int)D.Charset) {
                        TSE = Unit.CHARSETSTR[I];
                        break;
                      }
                    }
                    for (I = 1; I <= Self.FNumLang; I++) TSE = TSE + Delim;
                  }
                  // Multi-line lists are stored as CommaText, which keeps every line in one field.
                  if (Propty == TStringsType.stMultiLines && TTypeInfoHelper.Kind(TPropInfoHelper.PropType(L[G])) == TTypeKind.tkClass) if (SysUtils.CompareText(TPropInfoHelper.PropType(L[G]).Name, Unit.PropNames[(int)Propty]) == 0 || Self.IsHandledTStrings(TPropInfoHelper.PropType(L[G]).Name) || Obj != null && Obj is TStrings) {
                    if (Self.NotHandledProperty(CompName, L[G].Name)) continue;
                    Temp = (Unit.siGetObjectProp(Comp, L[G]) as TStrings).CommaText;
                  }
                  // The multi-line and font modes have already set Temp above. Every other mode
                  // reads the mode's property as a string, with Temp cleared first so that a
                  // failed read yields an empty value.
                  switch (Propty) {
                    case TStringsType.stMultiLines:
                    break;
                    case TStringsType.stFonts:
                    break;
                    default:
                    try {
                      Temp = "";
                      Temp = Self.siGetStrprop(Comp, L.Find(Unit.PropNames[(int)Propty]));
                    } catch {
                    }
                    break;
                  }
                  // Menu separator captions "-" on TMenuItem and multi-line properties of
                  // TFormStorage produce no row.
                  if (!SameStr(Temp, "-") || Propty != TStringsType.stCaptions || !SameStr(Comp.GetType().Name, "TMenuItem")) if (Propty != TStringsType.stMultiLines || !SameStr(Comp.GetType().Name, "TFormStorage")) {
                    Index = -1;
                    // Outside multi-line mode the search key is the component name plus the
                    // delimiter; multi-line rows are matched on the ComponentName.Property prefix.
                    for (I = 0; I < AStrings.Count; I++) {
                      if (Propty != TStringsType.stMultiLines) {
                        if (SysUtils.AnsiPos(CompName + Delim, AStrings.get_Strings(I)) != 1) continue;
                      } else if (SysUtils.AnsiPos(CompName + "." + L[G].Name, AStrings.get_Strings(I)) != 1) continue;
                      // Index records the match, and the same keep-or-replace rule as in the
                      // collection pass then applies.
                      Index = I;
                      if ((TComponentHelper.get_ComponentState(O) & TComponentState.csDesigning) == 0 || SameStr(Self.GetTextFromByIndex(AStrings, Index, false), Temp) || SameStr(Self.GetTextFromByIndex(AStrings, Index, false), "") && Self.FActLang != 1) {
                        break;
                      }
                      if (Propty != TStringsType.stMultiLines) W = CompName; else W = CompName + "." + L[G].Name;
                      Self.ReplaceStringValue(AStrings, Temp, W, Self.FActLang);
                      break;
                    }
                    // No row exists yet for this component.
                    if (Index == -1) {
                      W = RetComp(Self, Temp);
                      if (!SameStr(W, "")) {
                        // The fields of the reused row after its first delimiter are attached
                        // under the new key.
                        if (Propty == TStringsType.stMultiLines) W = CompName + "." + L[G].Name + Delim + W.Substring(SysUtils.AnsiPos(Delim, W)); else {
                          // For a font row with Charset handled, a charset row is built for the
                          // new component. FActLang is set to each language in turn, so
                          // GetTextFrom looks up that language's text in FCharSets under the
                          // reused row's first field (for "Label1;Arial;Arial" that is Label1).
                          // FActLang is then restored so that later calls see the original
                          // language. Math.Max turns a missing delimiter into an empty key.
                          if (Propty == TStringsType.stFonts && !Self.NotHandledProperty(CompName, "Charset")) {
                            SaveLang = Self.FActLang;
                            Temp = CompName + Delim;
                            for (I = 1; I <= Self.FNumLang; I++) {
                              Self.FActLang = I;
                              Temp = Temp + Self.GetTextFrom(Self.FCharSets, W.Substring(0, Math.Max(SysUtils.AnsiPos(Delim, W) - 1, 0)), false) + Delim;
                            }
                            Self.FActLang = SaveLang;
                            // One row per component: the key, then one charset text per language,
                            // each followed by the delimiter.
                            Self.FCharSets.Add(Temp);
                          }
                          W = CompName + Delim + W.Substring(SysUtils.AnsiPos(Delim, W));
                        }
                        // For captions and hints the row is left out when the component's Action
                        // property holds a component, unless FOverrideActionsValues is set or the
                        // component is a TControl with no action. Other modes always add the row.
                        if (Propty != TStringsType.stCaptions && Propty != TStringsType.stHints || Self.FOverrideActionsValues || (Comp is TControl && ((TControl)Comp).Action == null || (TypInfo.GetPropInfo(Comp.GetType(), "Action") == null || !(Unit.siGetObjectProp(Comp, TypInfo.GetPropInfo(Comp.GetType(), "Action")) is Component)))) AStrings.Add(W);
                      } else {
                        // Fallback row: the current value plus FNumLang delimiters, keyed as
                        // above. For fonts a charset row is recorded in FCharSets whenever TSE is
                        // non-empty.
                        for (I = 1; I <= Self.FNumLang; I++) Temp = Temp + Delim;
                        if (Propty == TStringsType.stMultiLines) Temp = CompName + "." + L[G].Name + Delim + Temp; else Temp = CompName + Delim + Temp;
                        if (Propty != TStringsType.stCaptions && Propty != TStringsType.stHints || Self.FOverrideActionsValues || (Comp is TControl && ((TControl)Comp).Action == null || (TypInfo.GetPropInfo(Comp.GetType(), "Action") == null || !(Unit.siGetObjectProp(Comp, TypInfo.GetPropInfo(Comp.GetType(), "Action")) is Component)))) AStrings.Add(Temp);
                        if (!SameStr(TSE, "")) Self.FCharSets.Add(CompName + Delim + TSE);
                      }
                    } else if (Propty == TStringsType.stFonts && !Self.NotHandledProperty(CompName, "Charset")) {
                      Index = -1;
                      for (I = 0; I < Self.FCharSets.Count; I++) {
                        if (SysUtils.AnsiPos(CompName + Delim, Self.FCharSets.get_Strings(I)) > 0) {
                          Index = I;
                          break;
                        }
                      }
                      if (Index == -1 && !SameStr(TSE, "")) Self.FCharSets.Add(CompName + Delim + TSE);
                    }
                  }
                }
              }
            } finally {
              L.Free();
            }
          }
        }
      } else {
        // Other-strings mode: every string property except Name and the hooked properties, on the
        // owner and on each component, keyed as Base.Property.
        O = TComponentHelper.get_Owner(Self);
        // Q starts at -1 so the owner itself is processed first, keyed by its class name rather
        // than a component name.
        for (int Q = -1; Q < TComponentHelper.get_ComponentCount(O); Q++) {
          if (Q == -1) {
            Target = TComponentHelper.get_Owner(Self);
            Base = Target.GetType().Name;
          } else {
            if (TComponentHelper.get_Components(O, Q) is TsiCustomLang || TComponentHelper.get_Components(O, Q) is TsiLangDispatcher) {
              continue;
            }
            Target = TComponentHelper.get_Components(O, Q);
            Base = TComponentHelper.get_Name(Target);
          }
          // FDoNotList is checked against the key base, so the owner is excluded through its class
          // name.
          if (Self.FDoNotList.IndexOf(Base) < 0) {
            L = new TsiPropInfoList(Target, PropertyKinds);
            try {
              for (int G = 0; G < L.Count; G++) {
                if (IsStringKind(TTypeInfoHelper.Kind(TPropInfoHelper.PropType(L[G]))) && !SameStr(L[G].Name, "Name")) {
                  F = false;
                  // Properties matching any of the first three HookedProps entries, ignoring case,
                  // are left out of this mode.
                  for (I = 0; I < 3; I++) {
                    if (SysUtils.CompareText(L[G].Name, Unit.HookedProps[I].ToString()) == 0) {
                      F = true;
                      break;
                    }
                  }
                  if (!F) if (Self.NotHandledProperty(Base, L[G].Name)) Self.RemoveSmartExcl(AStrings, Base, L[G].Name, Propty); else if (L[G] != null && !SameStr(Base, "")) {
                    try {
                      Temp = Self.siGetStrprop(Target, L[G]);
                    } catch {
                    }
                    F = false;
                    for (I = 0; I < AStrings.Count; I++) {
                      // For component Edit1 and property Text, the search key is Edit1.Text
                      // followed by the delimiter.
                      if (SysUtils.AnsiPos(Base + "." + L[G].Name + Delim, AStrings.get_Strings(I)) == 1) {
                        F = true;
                        if ((TComponentHelper.get_ComponentState(O) & TComponentState.csDesigning) == 0 || SameStr(Self.GetTextFromByIndex(AStrings, I, false), Temp) || SameStr(Self.GetTextFromByIndex(AStrings, I, false), "") && Self.FActLang != 1) {
                          break;
                        }
                        W = Base + "." + L[G].Name;
                        Self.ReplaceStringValue(AStrings, Temp, W, Self.FActLang);
                        break;
                      }
                    }
                    if (!F) {
                      W = RetComp(Self, Temp);
                      if (!SameStr(W, "")) {
                        W = Base + "." + L[G].Name + Delim + W.Substring(SysUtils.AnsiPos(Delim, W));
                        AStrings.Add(W);
                      } else {
                        // The value is placed before the FNumLang delimiters, giving the same row
                        // shape as the other passes.
                        Temp = Base + "." + L[G].Name + Delim + Temp;
                        for (I = 1; I <= Self.FNumLang; I++) Temp = Temp + Delim;
                        AStrings.Add(Temp);
                      }
                    }
                  }
                } else if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(L[G])) == TTypeKind.tkClass && SameStr(L[G].Name, "Properties")) {
                  K1 = new TsiPropInfoList(Unit.siGetObjectProp(Target, L[G]), StringKinds);
                  try {
                    for (int H = 0; H < K1.Count; H++) {
                      // Exclusion checks pass the sub-property as Properties.SubName and take the
                      // name from the component at position Q.
                      if (K1[H] != null) if (Self.NotHandledProperty(TComponentHelper.get_Name(TComponentHelper.get_Components(O, Q)), "Properties." + K1[H].Name)) Self.RemoveSmartExcl(AStrings, TComponentHelper.get_Name(TComponentHelper.get_Components(O, Q)), "Properties." + K1[H].Name, Propty); else {
                        // Temp is cleared first so that a failed read stores an empty value.
                        Temp = "";
                        try {
                          Temp = Self.siGetStrprop(Unit.siGetObjectProp(Target, L[G]), K1[H]);
                        } catch {
                        }
                        F = false;
                        for (I = 0; I < AStrings.Count; I++) {
                          if (SysUtils.AnsiPos(Base + "." + L[G].Name + "." + K1[H].Name + Delim, AStrings.get_Strings(I)) == 1) {
                            F = true;
                            if ((TComponentHelper.get_ComponentState(O) & TComponentState.csDesigning) == 0 || SameStr(Self.GetTextFromByIndex(AStrings, I, false), Temp) || SameStr(Self.GetTextFromByIndex(AStrings, I, false), "") && Self.FActLang != 1) {
                              break;
                            }
                            W = Base + "." + L[G].Name + "." + K1[H].Name;
                            Self.ReplaceStringValue(AStrings, Temp, W, Self.FActLang);
                            break;
                          }
                        }
                        if (!F) {
                          W = RetComp(Self, Temp);
                          if (!SameStr(W, "")) {
                            W = Base + "." + L[G].Name + "." + K1[H].Name + Delim + W.Substring(SysUtils.AnsiPos(Delim, W));
                            AStrings.Add(W);
                          } else {
                            Temp = Base + "." + L[G].Name + "." + K1[H].Name + Delim + Temp;
                            for (I = 1; I <= Self.FNumLang; I++) Temp = Temp + Delim;
                            AStrings.Add(Temp);
                          }
                        }
                      }
                    }
                  } finally {
                    K1.Free();
                  }
                }
              }
            } finally {
              // The list is freed for each target even when a step throws; the exception then
              // reaches the outer catch and ends the call.
              L.Free();
            }
          }
        }
      }
    } catch {
    }
  }
}

}
