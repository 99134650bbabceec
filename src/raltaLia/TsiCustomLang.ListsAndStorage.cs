/*
 * Keeps an owner's translation string lists in step with its components, streams them, and reads
 * translations out of them. Each record is a line of fields, each field ended by the FLangDelim
 * character: field 0 is the key and fields 1 to FNumLang hold the languages. During loading, the
 * streaming system calls DefineProperties, which hooks ReadOurStrProps and WriteOurStrProps to the
 * binary "TranslationData" property. Loaded then repairs and completes the lists. At design time,
 * deleting a component sends Notification, which prunes every list through MakeNotification. The
 * lists, FLangDelim, FActLang and FNumLang are shared by all these methods.
 */
using Borland.Vcl.Classes;

namespace raltaLia
{
    /// <summary>Non-visual component to store, load, change an application's translations.</summary>
    public partial class TsiCustomLang : System.ComponentModel.Component, System.IDisposable, IComponentHooks, ILanguageNotifier
    {
        /// <summary>
        /// Bit mask that InDesignMode tests against the component state.
        /// </summary>
        private const int csDesigningFlag = 16;
        /// <summary>
        /// Upper bound for loops that step TStringsType upward from stCaptions; they stop before
        /// ordinal 12.
        /// </summary>
        private const int StringsTypeCount = 12;

        private bool InDesignMode()
        {
            return ((int)TComponentHelper.get_ComponentState(this) & csDesigningFlag) != 0;
        }

        /// <summary>
        /// Delphi-style Copy: Index is 1-based and out-of-range input is clamped instead of
        /// throwing. For example, ("Button1.Caption", 1, 7) gives "Button1". A Count of zero or
        /// less, or an Index past the end, gives "". A null string also gives "".
        /// </summary>
        private static string DelphiCopy(string S, int Index, int Count)
        {
            if (S == null) return "";
            if (Index < 1) Index = 1;
            if (Index > S.Length || Count <= 0) return "";
            if (Count > S.Length - Index + 1) Count = S.Length - Index + 1;
            return S.Substring(Index - 1, Count);
        }

        /// <summary>Performs clean-up related to removal of a linked strings object.</summary>
        /// <remarks> This is a helper routine for Notification.</remarks>
        protected internal virtual void MakeNotification(TStrings AStrings, System.ComponentModel.Component AComponent, TOperation Operation, TStringsType Propty)
        {
            // Only a design-time removal prunes anything, so the calls from Notification do
            // nothing for other operations or at run time.
            if ((Operation == TOperation.opRemove) && InDesignMode())
            {
                string S;
                // An empty list returns at once. A first line that is empty or cannot be read
                // leaves S empty, which skips the pruning below.
                try
                {
                    if (AStrings.Count == 0)
                    {
                        return;
                    };
                    S = AStrings.get_Strings(0);
                }
                catch (System.Exception)
                {
                    S = "";
                }
                if (!string.IsNullOrEmpty(S))
                {
                    // Entries for the owner itself are keyed by the owner's type name; entries for
                    // any other component are keyed by its Name.
                    if (!System.Object.Equals(AComponent, TComponentHelper.get_Owner(this)))
                    {
                        S = TComponentHelper.get_Name(AComponent);
                    }
                    else
                    {
                        S = TComponentHelper.get_Owner(this).GetType().Name;
                    };

                    // The suffix keeps names from matching as prefixes of longer names.
                    // Multi-line, other and collection entries are "Name.Property…", so "." is
                    // added. The rest are "Name" plus the delimiter. For example, "Button1" plus
                    // the delimiter does not match "Button10".
                    switch (Propty)
                    {
                        case TStringsType.stMultiLines:
                        case TStringsType.stOtherStrings:
                        case TStringsType.stCollections:
                            S += ".";
                            break;
                        default:
                            S += (char)FLangDelim;
                            break;
                    }

                    // Walks backwards so that deleting a line does not shift the lines still to be
                    // visited. A failed Delete is ignored and the walk continues.
                    for (int i = AStrings.Count - 1; i >= 0; i--)
                    {
                        if (Borland.Delphi.System.Unit.Pos(S, AStrings.get_Strings(i)) == 1)
                        {
                            try
                            {
                                AStrings.Delete(i);
                            }
                            catch (System.Exception)
                            {
                            }
                        };
                    }
                };
            };
        }

        /// <summary>Called when a linked component is deleted.</summary>
        /// <remarks>The e.g. translations for a TButton are removed when the button is deleted.</remarks>
        protected internal virtual void Notification(System.ComponentModel.Component AComponent, TOperation Operation)
        {
            // The inherited handling runs first. Then dropped references to the dispatcher or the
            // font holder are cleared so they are not used after removal.
            TComponentHelper.Notification(this, AComponent, Operation);
            if ((Operation == TOperation.opRemove) && System.Object.Equals(AComponent, FLangDispatcher))
            {
                FLangDispatcher = null;
            }

            else if ((Operation == TOperation.opRemove) && System.Object.Equals(AComponent, FFontsInfoHolder))
            {
                FFontsInfoHolder = null;
            }

            else if (!(AComponent is TsiCustomLang))
            {
                if ((Operation != TOperation.opRemove) ||
                    (!IgnoreRemoval) ||
                    !InDesignMode())
                {
                    if ((Operation == TOperation.opRemove) && FDoNotList.IndexOf(TComponentHelper.get_Name(AComponent)) >= 0)
                    {
                        FDoNotList.Delete(FDoNotList.IndexOf(TComponentHelper.get_Name(AComponent)));
                    };

                    MakeNotification(FCaptions, AComponent, Operation, TStringsType.stCaptions);
                    MakeNotification(FHints, AComponent, Operation, TStringsType.stHints);
                    MakeNotification(FDisplayLabels, AComponent, Operation, TStringsType.stDisplayLabels);
                    MakeNotification(FFonts, AComponent, Operation, TStringsType.stFonts);
                    MakeNotification(FMultiLines, AComponent, Operation, TStringsType.stMultiLines);
                    MakeNotification(FOthers, AComponent, Operation, TStringsType.stOtherStrings);
                    // FCharSets is pruned with stFonts rules (delimiter suffix), and FSmartProps
                    // with stOtherStrings rules ("." suffix).
                    MakeNotification(FCharSets, AComponent, Operation, TStringsType.stFonts);
                    MakeNotification(FCollections, AComponent, Operation, TStringsType.stCollections);
                    MakeNotification(FSmartProps, AComponent, Operation, TStringsType.stOtherStrings);
                    // Unlike the list pruning, extended translations are freed on any removal, at
                    // design time or run time. An entry is freed when its Identifier starts with
                    // the component's Name plus ".".
                    if ((Operation == TOperation.opRemove))
                    {
                        for (int i = FExtendedTranslations.Count - 1; i >= 0; i--)
                        {
                            string S = TComponentHelper.get_Name(AComponent) + ".";
                            string S1 = FExtendedTranslations[i].Identifier;
                            if (Borland.Delphi.System.Unit.Pos(S, S1) == 1)
                            {
                                FExtendedTranslations[i].Free();
                            };
                        }
                    };
                };

            };

        }

        /// <summary>
        /// The explicit interface member forwards to the virtual method so that overrides are
        /// honoured.
        /// </summary>
        void IComponentHooks.Notification(System.ComponentModel.Component AComponent, TOperation Operation)
        {
            Notification(AComponent, Operation);
        }

        /// <summary>Checks the strings for components that have been deleted.</summary>
        protected internal void CheckRmdProps()
        {
            // Each list is checked with the same TStringsType rules that Notification uses. For
            // example, FCharSets uses stFonts.
            CheckRemovedComps(this, FCaptions, TStringsType.stCaptions);
            CheckRemovedComps(this, FHints, TStringsType.stHints);
            CheckRemovedComps(this, FDisplayLabels, TStringsType.stDisplayLabels);
            CheckRemovedComps(this, FFonts, TStringsType.stFonts);
            CheckRemovedComps(this, FCharSets, TStringsType.stFonts);
            CheckRemovedComps(this, FMultiLines, TStringsType.stMultiLines);
            CheckRemovedComps(this, FOthers, TStringsType.stOtherStrings);
            CheckRemovedComps(this, FCollections, TStringsType.stCollections);
        }

        /// <summary>Adds the Borland dialog component properties, and their translations from Delphi to the strings for dialog components.</summary>
        protected internal void FillDialogs()
        {
            // Adds the first 15 dialog captions, each stored as key plus translation. The key has
            // its "&" removed, so a caption such as "&Open" is stored as "Open". The translation
            // comes from DelphiCaptions1.
            for (int i = 1; i <= 15; i++)
            {
                string S = Unit.ReplaceStr(Unit.DelphiCaptions[i - 1], "&", "", true);
                FDlgsCaptions.Add(S + (char)FLangDelim + Unit.DelphiCaptions1[i - 1] + (char)FLangDelim);
            };
        }

        /// <summary>Adds the new Borland dialog component properties, and their translations from Delphi to the strings for dialog components.</summary>
        protected internal void FillNewDialogs()
        {
            int i;
            if (FNeedAllDlgs)
            {
                // Tops the list up to 86 entries, continuing from the current count. This relies
                // on list position i-1 matching array index i-1. For example, with 15 entries
                // present, captions 16 to 86 are added, which is 71 records.
                if (FDlgsCaptions.Count < 86)
                {
                    for (i = FDlgsCaptions.Count + 1; i <= 86; i++)
                    {
                        string S = Unit.ReplaceStr(Unit.DelphiCaptions[i - 1], "&", "", true);
                        string S1;
                        // Only the first 15 have separate translations in DelphiCaptions1. Later
                        // entries repeat the caption, with its "&" kept, as their translation.
                        if (i <= 15)
                        {
                            S1 = Unit.DelphiCaptions1[i - 1];
                        }
                        else
                        {
                            S1 = Unit.DelphiCaptions[i - 1];
                        };
                        // In UTF-8 storage mode, the translation is converted from ANSI using the
                        // current charset before it is stored.
                        if (FStoreAsUTF8)
                        {
                            Borland.Delphi.System.AnsiString AnsiS1;
                            AnsiS1.Data = Borland.Delphi.System.Unit.BytesOf(S1);
                            S1 = Unit.siAnsiToUTF8(AnsiS1, (byte)CurrentCharset);
                        };
                        FDlgsCaptions.Add(S + (char)FLangDelim + S1 + (char)FLangDelim);
                    };
                }
            }
            else
            {
                // With all dialogs not needed, a full list of 86 is trimmed. Records whose key is
                // a new-dialog caption are removed, walking backwards so the indices stay valid.
                if (FDlgsCaptions.Count == 86)
                {
                    for (i = 85; i >= 0; i--)
                    {
                        if (IsNewDialogCaption(MemIni.Unit.ExtractTranslation(FDlgsCaptions.get_Strings(i), FLangDelim, 0)))
                        {
                            FDlgsCaptions.Delete(i);
                        };
                    };
                };
            };
        }

        /// <summary>Reports whether the named property is one of the handled strings types.</summary>
        protected internal virtual bool IsHandledTStrings(string PropName)
        {
            return FStringsTypes.IndexOf(PropName) >= 0;
        }

        /// <summary>Changes the delimiter in the strings.</summary>
        protected internal void ChangeDelimOnStrs(byte OldDelim, byte NewDelim, TStrings AStrings)
        {
            // Replaces every occurrence of OldDelim in every line, for example each 9 with 1. A
            // null line is written back unchanged.
            int Count = AStrings.Count;
            for (int i = 0; i < Count; i++)
            {
                string S = AStrings.get_Strings(i);
                if (S != null)
                {
                    char[] Chars = S.ToCharArray();
                    for (int j = 0; j < Chars.Length; j++)
                    {
                        if (Chars[j] == OldDelim)
                        {
                            Chars[j] = (char)NewDelim;
                        };
                    }
                    S = new string(Chars);
                };
                AStrings.set_Strings(i, S);
            }
        }

        /// <summary>Indicates whether the owner is to be translated.</summary>
        protected internal bool TranslateOwner
        {
            get
            {
                return GetTranslateOwner();
            }
        }


        /// <summary>Reports whether the property of the named component is excluded from translation.</summary>
        protected internal bool NotHandledProperty(string CompName, string PropName)
        {
            bool Excluded;
            // A dotted path is excluded if any one segment is in FExProps. For example,
            // "Font.Name" checks "Font" and then "Name", and "A.B.C" checks "A", "B" and "C" in
            // turn.
            int P = Borland.Delphi.System.Unit.Pos(".", PropName);
            if (P > 0)
            {
                string S = PropName;
                Excluded = false;
                while (P > 0 && !Excluded)
                {
                    Excluded = FExProps.IndexOf(S.Substring(0, P - 1)) >= 0;
                    if (!Excluded)
                    {
                        // Pos is 1-based, so Substring(P) drops the leading segment together with
                        // its dot.
                        S = S.Substring(P);
                        P = Borland.Delphi.System.Unit.Pos(".", S);
                        if (P == 0 && S != "")
                        {
                            Excluded = FExProps.IndexOf(S) >= 0;
                        };
                    };
                };
            }
            else
            {
                Excluded = FExProps.IndexOf(PropName) >= 0;
            };
            bool Result;
            // Also excluded: an explicit "Comp.Prop" entry in FSmartProps, and the Name property
            // itself.
            if (!Excluded && FSmartProps.IndexOf(CompName + "." + PropName) < 0 && PropName != "Name")
            {
                Result = false;
            }
            else
            {
                Result = true;
            };
            // Falls back to a class-wide rule. For example, Button1 of type TButton with "Caption"
            // is excluded if FSmartProps holds "!TButton.Caption". The component must be found on
            // the owner for this check.
            if (!Result && (TComponentHelper.get_Owner(this) != null))
            {
                System.ComponentModel.Component Comp = TComponentHelper.FindComponent(TComponentHelper.get_Owner(this), CompName);
                if (Comp != null)
                {
                    Result = FSmartProps.IndexOf("!" + Comp.GetType().Name + "." + PropName) >= 0;
                };
            };

            return Result;
        }

        /// <summary>Removes the entries of an excluded property from the given strings.</summary>
        protected internal void RemoveSmartExcl(TStrings AStrings, string CompName, string PropName, TStringsType st)
        {
            if (AStrings != null)
            {
                string ws;
                // Builds the line prefix for each list type. Multi-line and other entries use
                // "Comp.Prop" plus the delimiter. Collections use "Comp.Prop" with no terminator,
                // so item entries match too. The remaining lists are keyed by the component alone,
                // so the property name plays no part.
                switch (st)
                {
                    case TStringsType.stMultiLines:
                    case TStringsType.stOtherStrings:
                        ws = CompName + "." + PropName + (char)FLangDelim;
                        break;
                    default:
                        if (st == TStringsType.stCollections)
                        {
                            ws = CompName + "." + PropName;
                        }
                        else
                        {
                            ws = CompName + (char)FLangDelim;
                        };
                        break;
                }

                for (int i = AStrings.Count - 1; i >= 0; i--)
                {
                    if (Borland.Delphi.System.Unit.Pos(ws, AStrings.get_Strings(i)) == 1)
                    {
                        AStrings.Delete(i);
                        // Apart from collections, a key has one line, so the search stops at the
                        // first match. For collections, every matching line is removed.
                        if (st != TStringsType.stCollections)
                        {
                            break;
                        };
                    };
                }
            };
        }

        /// <summary>Adjusts all of the values in the strings to contain the same number of delimiters. </summary>
        protected internal void NormalizeStrings()
        {
            // Only FStrings, the dialog captions and the system strings are padded.
            PadLanguageColumns(this, FStrings);
            PadLanguageColumns(this, FDlgsCaptions);
            PadLanguageColumns(this, FSystem);
        }

        /// <summary>Returns a translation record that holds Value for one language and is empty for the others.</summary>
        /// <param name="Value">The text to place in the record</param>
        /// <param name="Lang">The language whose position receives Value</param>
        protected internal string BuildStringByOne(string Value, int Lang)
        {
            // The record has no key field; it starts at language 1. For example, with FNumLang 3,
            // Lang 2 and "Hallo", the result is delimiter, "Hallo", delimiter, delimiter. A Lang
            // outside 1 to FNumLang gives all fields empty.
            string result = "";
            int Count = FNumLang;
            for (int i = 1; i <= Count; i++)
            {
                if (i == Lang)
                {
                    result += Value + (char)FLangDelim;
                }
                else
                {
                    result += (char)FLangDelim;
                };
            }

            return result;
        }

        /// <summary>Fills the collection from the strings and sorts it by the specified language</summary>
        /// <param name="Ind">The language translation to sort by</param>
        protected internal void LoadStringsColl(TsiStringsCollection ACol, int Ind)
        {
            // Cleared first so that repeated calls do not duplicate items. Field 0 becomes the ID,
            // and fields 1 to FNumLang become Values in language order.
            ACol.Clear();
            int Count = FStrings.Count;
            for (int i = 0; i < Count; i++)
            {
                TsiStringsCollectionItem Item = ACol.Add();
                string S = FStrings.get_Strings(i);
                Item.ID = MemIni.Unit.ExtractTranslation(S, FLangDelim, 0);
                int LangCount = FNumLang;
                for (int j = 1; j <= LangCount; j++)
                {
                    Item.Values.Add(MemIni.Unit.ExtractTranslation(S, FLangDelim, j));
                }
            }
            ACol.SortID = Ind;
            ACol.Sort();
        }

        /// <summary>Reads our Translations properties from the stream.</summary>
        /// <remarks> This is a helper routine for DefineProperties.</remarks>
        protected internal void ReadOurStrProps(TStream Stream)
        {
            // The stream is a line list. A line naming a TStringsType value starts a section, and
            // the lines after it, up to the next such name, are that list's records.
            TReadPropsFrame Frame = new TReadPropsFrame();
            Frame.Lst = new TStringList();
            Frame.STList = new TStringList();
            Frame.UnicodeDFM = false;

            TStrings List;
            int Index;
            string S;
            Frame.STList_U = new TStringList();
            try
            {
                // Lookup tables of the stored section names, plus "_Unicode" variants, for
                // IndexOfStoredText.
                for (TStringsType st = TStringsType.stCaptions; (int)st < StringsTypeCount; st++)
                {
                    Frame.STList.Add(Borland.Vcl.TypInfo.Unit.GetEnumName(typeof(TStringsType), (int)st));
                    Frame.STList_U.Add(Borland.Vcl.TypInfo.Unit.GetEnumName(typeof(TStringsType), (int)st) + "_Unicode");
                }

                // Reads the whole stream into one buffer and splits it into lines through Text.
                int Size = (int)Stream.Size;
                byte[] Buffer = new byte[Size < 0 ? 0 : Size];
                Stream.Read(ref Buffer, (int)Stream.Size);
                Frame.Lst.Text = Borland.Delphi.System.Unit.StringOf(Buffer);
                Frame.I = 0;
                while (Frame.I < Frame.Lst.Count)
                {
                    Index = IndexOfStoredText(ref Frame, Frame.Lst.get_Strings(Frame.I));
                    // A section name on the last line has no records after it, so it is passed
                    // over.
                    if (Index > -1 && Frame.I < Frame.Lst.Count - 1)
                    {
                        Frame.I = Frame.I + 1;
                        // The stored name minus its first two characters is the property name; for
                        // example, "stCaptions" gives "Captions".
                        List = GetPropListByName(DelphiCopy(Frame.STList.get_Strings(Index), 3, int.MaxValue));
                        if (List == null)
                        {
                            // For an unknown list, the index has already moved past the header, so
                            // the following lines are re-examined from the top of the loop.
                            continue;
                        };
                        // At design time, for a non-inherited owner, or while FSIBLoading, the
                        // stored data replaces the list. Otherwise, inherited run-time data is
                        // merged into the list.
                        if (InDesignMode() || !IsInheritedOwner || FSIBLoading)
                        {
                            List.Clear();
                        };
                        while (Frame.I < Frame.Lst.Count && IndexOfStoredText(ref Frame, Frame.Lst.get_Strings(Frame.I)) <= -1)
                        {
                            if (List != null)
                            {
                                S = Unit.ReplaceStr(Frame.Lst.get_Strings(Frame.I), "\u0019", "\r", true);
                                S = Unit.ReplaceStr(S, "\u001A", "\n", true);
                                if (IsInheritedOwner && !FSIBLoading)
                                {
                                    // When merging, a record matching an existing translation
                                    // replaces it in place with the merged text. Records for the
                                    // owner itself, keyed by the owner's type name, go first.
                                    int AInd = Unit.IndexOfExistingTranslation(List, S, ((char)FLangDelim).ToString());
                                    if (AInd > -1)
                                    {
                                        string Existing = List.get_Strings(AInd);
                                        string AStr = Unit.MergeTranslation(Existing, S, ((char)FLangDelim).ToString());
                                        List.Delete(AInd);
                                        List.Insert(AInd, AStr);
                                    }
                                    else if ((TComponentHelper.get_Owner(this) != null) && Borland.Delphi.System.Unit.Pos(TComponentHelper.get_Owner(this).GetType().Name + (char)FLangDelim, S) == 1)
                                    {
                                        List.Insert(0, S);
                                    }
                                    else
                                    {
                                        List.Add(S);
                                    };
                                }
                                else if ((TComponentHelper.get_Owner(this) != null) && Borland.Delphi.System.Unit.Pos(TComponentHelper.get_Owner(this).GetType().Name + (char)FLangDelim, S) == 1)
                                {
                                    List.Insert(0, S);
                                }
                                else
                                {
                                    List.Add(S);
                                };
                            };
                            Frame.I = Frame.I + 1;
                        }
                        // Steps back so that the outer increment lands on the section header that
                        // ended the inner loop.
                        Frame.I = Frame.I - 1;
                    }

                    Frame.I = Frame.I + 1;
                }
                // Languages may have changed, so the charset is recomputed after reading.
                UpdateCurrentCharset();
            }
            finally
            {
                Frame.STList_U.Free();
                Frame.STList.Free();
                Frame.Lst.Free();
            };
        }

        /// <summary>Writes our Translations properties to the stream.</summary>
        /// <remarks>This is a helper routine for DefineProperties.</remarks>
        protected internal void WriteOurStrProps(TStream Stream)
        {
            // Writes a header line for every list that exists, even an empty one. The records
            // follow as CRLF-terminated lines.
            for (TStringsType st = TStringsType.stCaptions; (int)st < StringsTypeCount; st++)
            {
                TStrings List = GetPropListByType(st);
                if (List != null)
                {
                    string S = Borland.Vcl.TypInfo.Unit.GetEnumName(typeof(TStringsType), (int)st) + "\r\n";
                    byte[] Bytes = Borland.Delphi.System.Unit.BytesOf(S);
                    Stream.Write(Bytes, Bytes.Length);
                    S = "";
                    int Count = List.Count;
                    for (int i = 0; i < Count; i++)
                    {
                        string ws = Unit.ReplaceStr(List.get_Strings(i), "\r", "\u0019", true);
                        ws = Unit.ReplaceStr(ws, "\n", "\u001A", true);
                        S += ws + "\r\n";
                    }
                    if (S != "")
                    {
                        Bytes = Borland.Delphi.System.Unit.BytesOf(S);
                        Stream.Write(Bytes, Bytes.Length);
                    };
                };
            }
        }

        /// <summary>Called by the streaming system to register the binary translation data property.</summary>
        protected internal virtual void DefineProperties(TFiler Filer)
        {
            FilerContext Frame = new FilerContext();
            Frame.Filer = Filer;
            // The inherited properties are defined first. HasDataToStore decides whether
            // TranslationData is written.
            TComponentHelper.DefineProperties(this, Frame.Filer);
            Frame.Filer.DefineBinaryProperty("TranslationData", ReadOurStrProps, WriteOurStrProps, HasDataToStore(this, ref Frame));
        }

        void ILanguageNotifier.DefineProperties(TFiler Filer)
        {
            DefineProperties(Filer);
        }

        /// <summary>Called automatically after the properties have been loaded.</summary>
        /// <remarks>Adds missing dialog captions, repairs the delimiters, completes the locale names, excludes properties, prepares the strings for design or run time, registers with the dispatcher, applies the language or charset, and relinks the extended translations at design time.</remarks>
        protected internal virtual void Loaded()
        {
            TComponentHelper.Loaded(this);
            if ((!FSIBLoading && (TComponentHelper.get_Owner(this) != null)))
            {
                // Skipped entirely while FSIBLoading or when there is no owner. Dialog captions
                // are completed first, and the common lists are then emptied when external common
                // strings are used.
                FillNewDialogs();
                if ((FOptions & TsiLangOptions.loUseExtCommonStrings) != 0)
                {
                    FDlgsCaptions.Clear();
                    FSystem.Clear();
                };
                // A tab delimiter (9) is switched to 1: the property is set, and every stored
                // string is converted.
                if (LangDelim == 9)
                {
                    LangDelim = 1;
                    ChangeLangDelim(9, 1);
                };
                // Round-trips the strings through delimiter 9 and back to the current delimiter.
                if (NeedsDelimRefresh(this))
                {
                    ChangeLangDelim(LangDelim, 9);
                    ChangeLangDelim(9, LangDelim);
                };
                // A system list of exactly 11 entries is completed with locale names 12 to 15,
                // each with its MyLocales value.
                if (FSystem.Count == 11)
                {
                    for (int i = 12; i <= 15; i++)
                    {
                        FSystem.Add(Unit.LocalesNames[i - 1] + (char)FLangDelim + MyLocales[i - 1] + (char)FLangDelim);
                    };
                };
                ExcludeProperties();
                if (InDesignMode())
                {
                    NormalizeStrings();
                };
                // At run time the strings collection is built, sorted with SortID 0.
                if (!InDesignMode())
                {
                    LoadStringsColl(FStringsColl, 0);
                };
                if ((FLangDispatcher != null) && (TComponentHelper.get_Owner(this) != null) && !(FSIBLoading))
                {
                    FLangDispatcher.AddReference(this);
                };
                // With FOnInher set, the full language change is applied. Otherwise only the
                // charset is refreshed.
                if (FOnInher)
                {
                    ChangeLanguage();
                }
                else
                {
                    UpdateCurrentCharset();
                };
                // Relinks each extended translation using its Identifier up to the first dot; for
                // example, "Button1.Caption" gives "Button1". If that part is the owner's type
                // name, the owner is used; otherwise the named component is looked up on the
                // owner. If no component is found, the entry is freed.
                if (InDesignMode())
                {
                    for (int i = FExtendedTranslations.Count - 1; i >= 0; i--)
                    {
                        if (DelphiCopy(FExtendedTranslations[i].Identifier, 1, Borland.Delphi.System.Unit.Pos(".", FExtendedTranslations[i].Identifier) - 1) == TComponentHelper.get_Owner(this).GetType().Name)
                        {
                            FExtendedTranslations[i].RelComponent = TComponentHelper.get_Owner(this);
                        }
                        else
                        {
                            System.ComponentModel.Component Comp = TComponentHelper.FindComponent(TComponentHelper.get_Owner(this), DelphiCopy(FExtendedTranslations[i].Identifier, 1, Borland.Delphi.System.Unit.Pos(".", FExtendedTranslations[i].Identifier) - 1));
                            if (Comp == null)
                            {
                                FExtendedTranslations[i].Free();
                            }
                            else
                            {
                                FExtendedTranslations[i].RelComponent = Comp;
                            };
                        };
                    }
                };
            };
        }

        void IComponentHooks.Loaded()
        {
            Loaded();
        }

        /// <summary>
        /// Removes extended translations whose target is gone and stores the current property values for the active language.
        /// </summary>
        protected internal void UpdateExtended()
        {
            // Walks backwards so that deleting an entry does not shift the entries still to be
            // visited. Entries whose path no longer resolves are removed.
            for (int i = FExtendedTranslations.Count - 1; i >= 0; i--)
            {
                if (GetObjByPath(FExtendedTranslations[i].Identifier) == null)
                {
                    FExtendedTranslations.Delete(i);
                }
                else
                {
                    string Delim = ((char)FLangDelim).ToString();
                    string Values = Unit.ExtractField(FActLang, FExtendedTranslations[i].Values, Delim);
                    string CurValue = GetPropValueByPath(FExtendedTranslations[i].Identifier);
                    // When the live value differs from the stored active-language field, every
                    // field is rebuilt and only FActLang's field is replaced. For example, with
                    // FNumLang 3, FActLang 2, fields a, b, c and a live value x, the result is a,
                    // x, c.
                    if ((CurValue ?? "") != (Values ?? ""))
                    {
                        Values = "";
                        TsiExtendedItem Item = FExtendedTranslations[i];
                        int LangCount = FNumLang;
                        for (int Lang = 1; Lang <= LangCount; Lang++)
                        {
                            if (Lang == FActLang)
                            {
                                Values += CurValue + Delim;
                            }
                            else
                            {
                                Values += Unit.ExtractField(Lang, Item.FValues, Delim) + Delim;
                            };
                        }
                        Item.FValues = Values;
                    };
                };
            }
        }

        /// <summary>Sets the current charset to the one of the active language.</summary>
        /// <remarks>The charset table is prepared by InitCharsets. </remarks>
        protected internal void UpdateCurrentCharset()
        {
            InitCharsets();
            // Languages are numbered from 1, so language n uses CS_Array entry n-1.
            CurrentCharset = (Borland.Vcl.Graphics.TFontCharset)CS_Array[FActLang - 1];
        }

        /// <summary>Extracts the translation of a part of the string, using the default language if needed.</summary>
        /// <param name="AStrRec">The var to extract it from</param>
        /// <param name="ADelim">The language delimiter</param>
        /// <param name="ALangID">The language</param>
        protected internal string IntExtractTranslation(string AStrRec, byte ADelim, int ALangID)
        {
            string result = MemIni.Unit.ExtractTranslation(AStrRec, ADelim, ALangID);
            // Falls back to the default language only if that option is on, the requested field is
            // empty, and a different language was asked for. For example, an empty language 3 with
            // default 1 returns language 1.
            if (FUseDefaultLanguage && string.IsNullOrEmpty(result) && ALangID != FDefaultLanguage)
            {
                result = MemIni.Unit.ExtractTranslation(AStrRec, ADelim, FDefaultLanguage);
            };

            return result;
        }

        /// <summary>Returns the test mode form of the first language's translation.</summary>
        /// <param name="ATranslations">The translations to your variable</param>
        /// <param name="ALangDelim">The language delimiter</param>
        protected internal string CreateStrForTestMode(string ATranslations, byte ALangDelim)
        {
            // Always reads language 1. An empty result is returned as it is, without test-mode
            // conversion.
            string result = MemIni.Unit.ExtractTranslation(ATranslations, ALangDelim, 1);
            if (!string.IsNullOrEmpty(result))
            {
                result = CreateTestFromString(result);
            };

            return result;
        }

        /// <summary>Compares a component's property with the one of its action.</summary>
        /// <remarks>True if the TStrings Prop (Prop can be 0 for Captions, or 1 for Hints) is the same than the corresponding Prop in the TAction component.</remarks>
        ///<param name="Component">The component that contains the ActionLink</param>
        ///<param name="Prop">The property to check, Caption or Hint, to be compared to the Action's corresponding one</param>
        protected internal bool IsSameAsAction(System.ComponentModel.Component Component, TStringsType Prop)
        {
            System.ComponentModel.Component ActionComp;
            bool result = false;
            // Returns false when action values are overridden, the component is null, or Prop is
            // neither captions nor hints. It also returns false when the component has no Action
            // property or the action is not a component.
            if (!(FOverrideActionsValues))
            {
                if (Component != null)
                {
                    string Name;
                    if (Prop == TStringsType.stCaptions)
                    {
                        Name = "Caption";
                    }
                    else if (Prop == TStringsType.stHints)
                    {
                        Name = "Hint";
                    }
                    else return result;

                    if (Borland.Vcl.TypInfo.Unit.GetPropInfo(Component.GetType(), "Action") != null)
                    {
                        ActionComp = Unit.siGetObjectProp(Component, Borland.Vcl.TypInfo.Unit.GetPropInfo(Component.GetType(), "Action")) as System.ComponentModel.Component;
                        if (ActionComp != null)
                        {
                            string SPropVal = siGetStrprop(Component, Borland.Vcl.TypInfo.Unit.GetPropInfo(Component.GetType(), Name));
                            string S = siGetStrprop(ActionComp, Borland.Vcl.TypInfo.Unit.GetPropInfo(ActionComp.GetType(), Name));
                            // Null strings count as empty, so a null value and "" compare as
                            // equal.
                            result = (SPropVal ?? "") == (S ?? "");
                        };
                    };
                };
            };

            return result;
        }
    }
}
