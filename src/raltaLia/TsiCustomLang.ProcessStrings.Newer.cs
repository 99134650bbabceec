/*
 * Builds and updates language rows in AStrings from the string properties of the components that
 * share Self's owner. Each row starts with an ident, such as a component name or a dotted property
 * path, followed by the language delimiter, the value and one more delimiter per language. Propty
 * picks one of three passes: collection items, every other string property (the owner included),
 * or the single property that PropNames names for that type, where fonts also write charset rows
 * into FCharSets. Each pass first looks for a row with the same ident. At design time a changed
 * value goes to ReplaceStringValue for FActLang; with no matching row, RetComp or a fresh row
 * supplies one.
 */
namespace raltaLia
{
	using System;
	using System.Runtime.InteropServices;

	using Borland.Delphi.System;

	using Borland.Vcl.Classes;
	using Borland.Vcl.Controls;
	using Borland.Vcl.Graphics;
	using Borland.Vcl.TypInfo;

	public partial class TsiCustomLang : System.ComponentModel.Component
	{
		private static void ProcessStrings([In]TsiCustomLang Self, Borland.Vcl.Classes.TStrings AStrings, TStringsType Propty)
		{
			string OldVal = "";
			// Any exception from any pass is caught here and ignored, so processing stops at that
			// point and AStrings keeps whatever rows were already added or changed.
			try
			{
				int i = 0;
				int j = 0;
				int k = 0;
				int l = 0;
				int n = 0;
				int s = 0;
				int Found = 0;
				int SaveLang = 0;
				TsiPropInfoList plist = null;
				TsiPropInfoList plist2 = null;
				TsiPropInfoList plist3 = null;
				string IdentTag = "";
				string c = "";
				string CharSetStr = "";
				string CompName = "";
				bool Handled = false;
				TCollectionItem ColItem = null;
				object Obj = null;
				TCollection Coll = null;
				TFont Font = null;
				System.ComponentModel.Component AOwner = null;
				System.ComponentModel.Component Comp = null;
				TTypeKind Kind;
				// Bits 0 through tkDynArray are set by (1 << (tkDynArray + 1)) - 1, then the
				// tkUnknown and tkMethod bits are cleared. Property lists built with this mask
				// therefore hold every kind in that range except those two. ClassKinds keeps only
				// tkClass, and StringKinds reuses the tkStrings mask.
				TTypeKinds PropKinds = (TTypeKinds) (((1 << ((int) TTypeKind.tkDynArray + 1)) - 1) & ~(1 << (int) TTypeKind.tkUnknown) & ~(1 << (int) TTypeKind.tkMethod));
				TTypeKinds ClassKinds = (TTypeKinds) (1 << (int) TTypeKind.tkClass);
				TTypeKinds StringKinds = (TTypeKinds) (int) (uint) Unit.tkStrings;

				// Collection pass: string properties of items in TCollection properties, plus
				// collections reached through a component's Properties object. It returns at the
				// end without running the other passes.
				if (Propty == TStringsType.stCollections)
				{
					// The components to scan are taken from Self's owner, so Self needs an owner
					// for any pass to do work.
					AOwner = TComponentHelper.get_Owner(Self);
					for (i = 0; i < TComponentHelper.get_ComponentCount(AOwner); i++)
					{
						Comp = TComponentHelper.get_Components(AOwner, i);
						// Language components and dispatchers are skipped, as is any component
						// whose name is in FDoNotList or whose class name with a leading "!" is
						// there. For example, an entry of "!TLabel" excludes every TLabel.
						if ((Comp is TsiCustomLang) || (Comp is TsiLangDispatcher) || (Self.FDoNotList.IndexOf(TComponentHelper.get_Name(Comp)) >= 0) || (Self.FDoNotList.IndexOf("!" + TObjectHelper.ClassName(TObjectHelper.ClassType(Comp))) >= 0))
							continue;
						// Each property list is freed in a finally block, so a continue or an
						// exception inside still releases it.
						plist = new TsiPropInfoList(Comp, PropKinds);
						try
						{
							for (j = 0; j < plist.Count; j++)
							{
								// Only class-typed properties whose current value is a TCollection
								// are walked. Other kinds, and class properties holding something
								// else, are passed over here.
								if ((TTypeInfoHelper.Kind(TPropInfoHelper.PropType(plist[j])) != TTypeKind.tkClass) || !(Unit.siGetObjectProp(Comp, plist[j]) is TCollection))
									continue;
								if (Self.NotHandledProperty(TComponentHelper.get_Name(Comp), plist[j].Name))
								{
									// The second argument is the property name followed by "[",
									// which begins every item ident built below, such as
									// Columns[3].Caption.
									Self.RemoveSmartExcl(AStrings, TComponentHelper.get_Name(Comp), plist[j].Name + "[", Propty);
									continue;
								}
								Coll = Unit.siGetObjectProp(Comp, plist[j]) as TCollection;
								for (k = 0; k < Coll.Count; k++)
								{
									ColItem = Coll.get_Items(k);
									// Each collection item gets its own property list, freed once
									// all of that item's properties are handled.
									plist2 = new TsiPropInfoList(ColItem, PropKinds);
									try
									{
										for (l = 0; l < plist2.Count; l++)
										{
											Kind = TTypeInfoHelper.Kind(TPropInfoHelper.PropType(plist2[l]));
											// The (byte)Kind < 32 test keeps the shift inside the
											// 32-bit tkStrings mask. A kind whose bit is set in
											// that mask counts as a string property.
											if (((byte) Kind < 32) && ((((uint) Unit.tkStrings) & (1u << (byte) Kind)) != 0))
											{
												if (plist2[l] == null)
													continue;
												if (Self.NotHandledProperty(TComponentHelper.get_Name(Comp), plist2[l].Name))
												{
													Self.RemoveSmartExcl(AStrings, Borland.Vcl.SysUtils.Unit.Format("%s.%s[%d]", new object[] {TComponentHelper.get_Name(Comp), plist[j].Name, k}), plist2[l].Name, Propty);
													continue;
												}
												// Resetting OldVal first means a read that throws
												// leaves an empty value rather than the previous
												// property's value.
												OldVal = "";
												try
												{
													OldVal = Self.siGetStrprop(ColItem, plist2[l]);
												}
												catch (System.Exception)
												{
												}
												Handled = false;
												// For component ListView1, collection Columns, k = 2
												// and item property Caption, the ident is
												// "ListView1.Columns[2].Caption".
												IdentTag = TComponentHelper.get_Name(Comp) + "." + plist[j].Name + Borland.Vcl.SysUtils.Unit.Format("[%d].", new object[] {k}) + plist2[l].Name;
												for (n = 0; n < AStrings.Count; n++)
												{
													// Pos returning 1 means the row starts with the
													// ident. Only the first such row is considered,
													// because both branches below break out of the loop.
													if (Borland.Delphi.System.Unit.Pos(IdentTag, AStrings.get_Strings(n)) == 1)
													{
														Handled = true;
														c = Self.GetTextFromByIndex(AStrings, n, false);
														// No update is made outside design time, when the
														// stored text for the active language already equals
														// the live value, or when that text is empty and the
														// active language is not 1. Otherwise the live value
														// goes to ReplaceStringValue.
														if ((((int) TComponentHelper.get_ComponentState(AOwner) & (int) TComponentState.csDesigning) == 0) || (String.CompareOrdinal(c ?? "", OldVal ?? "") == 0) || (String.IsNullOrEmpty(c) && (Self.FActLang != 1)))
															break;
														Self.ReplaceStringValue(AStrings, OldVal, IdentTag, Self.FActLang);
														break;
													}
												}
												if (!Handled)
												{
													c = RetComp(Self, OldVal);
													if (!String.IsNullOrEmpty(c))
													{
														// The value that RetComp returns is used only from its
														// first delimiter onward. The ident of the current
														// property is put in front, so the row gets this
														// property's ident and the language columns that RetComp
														// supplied.
														c = IdentTag + (char) Self.FLangDelim + c.Substring(Borland.Delphi.System.Unit.Pos(((char) Self.FLangDelim).ToString(), c));
														AStrings.Add(c);
														continue;
													}
													// With FAutoSkipEmpties set, an empty value produces
													// no row at all.
													if (Self.FAutoSkipEmpties && String.IsNullOrEmpty(OldVal))
														continue;
													// With FNumLang = 2 and value "OK", the row becomes
													// ident, delimiter, "OK" and then two more
													// delimiters.
													for (s = 1; s <= Self.FNumLang; s++)
														OldVal = OldVal + (char) Self.FLangDelim;
													OldVal = IdentTag + (char) Self.FLangDelim + OldVal;
													AStrings.Add(OldVal);
												}
											}
											// This test runs for every property, string-kind or
											// not; a string property has a non-class kind, so it
											// falls through here.
											if (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(plist2[l])) == TTypeKind.tkClass)
											{
												// The value is cast to MarshalByRefObject, so a null
												// value or one that is not such an object ends up
												// null and is skipped.
												Obj = Unit.siGetObjectProp(ColItem, plist2[l]) as System.MarshalByRefObject;
												if (Obj == null)
													continue;
												// A component with the same owner as Self is skipped
												// here, because the outer component loop reaches it
												// on its own.
												if ((Obj is System.ComponentModel.Component) && object.Equals(TComponentHelper.get_Owner(Obj as System.ComponentModel.Component), TComponentHelper.get_Owner(Self)))
													continue;
												if (Self.NotHandledProperty(TComponentHelper.get_Name(Comp), plist2[l].Name))
													continue;
												if (Obj is TStrings)
												{
													// A string list is stored as one value through its
													// Text, so all its lines share a single row.
													OldVal = (Obj as TStrings).Text;
													IdentTag = TComponentHelper.get_Name(Comp) + "." + plist[j].Name + Borland.Vcl.SysUtils.Unit.Format("[%d].", new object[] {k}) + plist2[l].Name;
													Handled = false;
													for (s = 0; s < AStrings.Count; s++)
													{
														if (Borland.Delphi.System.Unit.Pos(IdentTag, AStrings.get_Strings(s)) == 1)
														{
															Handled = true;
															c = Self.GetTextFromByIndex(AStrings, s, false);
															// This also compares the stored text with a CRLF
															// appended. A row whose text lacks only the trailing
															// line break that Text gives therefore counts as
															// unchanged.
															if ((((int) TComponentHelper.get_ComponentState(AOwner) & (int) TComponentState.csDesigning) == 0) || (String.CompareOrdinal(c ?? "", OldVal ?? "") == 0) || (String.CompareOrdinal(c + "\r\n", OldVal ?? "") == 0) || (String.IsNullOrEmpty(c) && (Self.FActLang != 1)))
																break;
															Self.ReplaceStringValue(AStrings, OldVal, IdentTag, Self.FActLang);
															break;
														}
													}
													if (!Handled)
													{
														c = RetComp(Self, OldVal);
														if (!String.IsNullOrEmpty(c))
														{
															c = IdentTag + (char) Self.FLangDelim + c.Substring(Borland.Delphi.System.Unit.Pos(((char) Self.FLangDelim).ToString(), c));
															AStrings.Add(c);
														}
														else if (!Self.FAutoSkipEmpties || !String.IsNullOrEmpty(OldVal))
														{
															for (s = 1; s <= Self.FNumLang; s++)
																OldVal = OldVal + (char) Self.FLangDelim;
															OldVal = IdentTag + (char) Self.FLangDelim + OldVal;
															AStrings.Add(OldVal);
														}
													}
												}
												else
												{
													// Any other nested object has its string properties
													// listed. Each one gets an ident one level deeper
													// than the item property.
													plist3 = new TsiPropInfoList(Obj, StringKinds);
													try
													{
														for (n = 0; n < plist3.Count; n++)
														{
															if (plist3[n] == null)
																continue;
															if (Self.NotHandledProperty(TComponentHelper.get_Name(Comp), plist3[n].Name))
															{
																Self.RemoveSmartExcl(AStrings, Borland.Vcl.SysUtils.Unit.Format("%s.%s[%d].%s", new object[] {TComponentHelper.get_Name(Comp), plist[j].Name, k, plist2[l].Name}), plist3[n].Name, Propty);
																continue;
															}
															try
															{
																// The nested object is read again from the
																// collection item rather than taken from Obj. OldVal
																// is not reset before this read.
																OldVal = Self.siGetStrprop(Unit.siGetObjectProp(ColItem, plist2[l]) as System.MarshalByRefObject, plist3[n]);
															}
															catch (System.Exception)
															{
															}
															// For example, "Grid1.Columns[0].Title.Caption" for
															// the Caption of a Title object inside the first
															// column of Grid1.
															IdentTag = TComponentHelper.get_Name(Comp) + "." + plist[j].Name + Borland.Vcl.SysUtils.Unit.Format("[%d].", new object[] {k}) + plist2[l].Name + "." + plist3[n].Name;
															Handled = false;
															for (s = 0; s < AStrings.Count; s++)
															{
																if (Borland.Delphi.System.Unit.Pos(IdentTag, AStrings.get_Strings(s)) == 1)
																{
																	Handled = true;
																	c = Self.GetTextFromByIndex(AStrings, s, false);
																	if ((((int) TComponentHelper.get_ComponentState(AOwner) & (int) TComponentState.csDesigning) == 0) || (String.CompareOrdinal(c ?? "", OldVal ?? "") == 0) || (String.IsNullOrEmpty(c) && (Self.FActLang != 1)))
																		break;
																	Self.ReplaceStringValue(AStrings, OldVal, IdentTag, Self.FActLang);
																	break;
																}
															}
															if (!Handled)
															{
																c = RetComp(Self, OldVal);
																if (!String.IsNullOrEmpty(c))
																{
																	c = IdentTag + (char) Self.FLangDelim + c.Substring(Borland.Delphi.System.Unit.Pos(((char) Self.FLangDelim).ToString(), c));
																	AStrings.Add(c);
																}
																else if (!Self.FAutoSkipEmpties || !String.IsNullOrEmpty(OldVal))
																{
																	for (s = 1; s <= Self.FNumLang; s++)
																		OldVal = OldVal + (char) Self.FLangDelim;
																	OldVal = IdentTag + (char) Self.FLangDelim + OldVal;
																	AStrings.Add(OldVal);
																}
															}
														}
													}
													finally
													{
														plist3.Free();
													}
												}
											}
										}
									}
									finally
									{
										plist2.Free();
									}
								}
							}
							// Some components expose a Properties object whose collection
							// properties are walked the same way. Their idents include
							// "Properties." after the component name.
							if (plist.Find("Properties") != null)
							{
								Obj = Unit.siGetObjectProp(Comp, Borland.Vcl.TypInfo.Unit.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(Comp)), "Properties"));
								// A null Properties value moves on to the next component. The
								// finally block below still frees plist.
								if (Obj == null)
									continue;
								plist3 = new TsiPropInfoList(Obj, ClassKinds);
								try
								{
									for (j = 0; j < plist3.Count; j++)
									{
										if (!(Unit.siGetObjectProp(Obj, plist3[j]) is TCollection))
											continue;
										Coll = Unit.siGetObjectProp(Obj, plist3[j]) as TCollection;
										for (k = 0; k < Coll.Count; k++)
										{
											ColItem = Coll.get_Items(k);
											plist2 = new TsiPropInfoList(ColItem, PropKinds);
											try
											{
												for (l = 0; l < plist2.Count; l++)
												{
													Kind = TTypeInfoHelper.Kind(TPropInfoHelper.PropType(plist2[l]));
													if (!(((byte) Kind < 32) && ((((uint) Unit.tkStrings) & (1u << (byte) Kind)) != 0)) || (plist2[l] == null))
														continue;
													// The exclusion check uses the path without the item
													// index. Excluding "Properties.Coll.Prop" therefore
													// covers that property in every item.
													if (Self.NotHandledProperty(TComponentHelper.get_Name(Comp), "Properties." + plist3[j].Name + "." + plist2[l].Name))
													{
														Self.RemoveSmartExcl(AStrings, Borland.Vcl.SysUtils.Unit.Format("%s.%s", new object[] {TComponentHelper.get_Name(Comp), "Properties." + plist3[j].Name + Borland.Vcl.SysUtils.Unit.Format("[%d]", new object[] {k})}), plist2[l].Name, Propty);
														continue;
													}
													try
													{
														OldVal = Self.siGetStrprop(ColItem, plist2[l]);
													}
													catch (System.Exception)
													{
													}
													Handled = false;
													// For example,
													// "Edit1.Properties.Items[1].Description" for item 1
													// of an Items collection in Edit1's Properties
													// object.
													IdentTag = TComponentHelper.get_Name(Comp) + "." + "Properties." + plist3[j].Name + Borland.Vcl.SysUtils.Unit.Format("[%d].", new object[] {k}) + plist2[l].Name;
													for (n = 0; n < AStrings.Count; n++)
													{
														if (Borland.Delphi.System.Unit.Pos(IdentTag, AStrings.get_Strings(n)) == 1)
														{
															Handled = true;
															c = Self.GetTextFromByIndex(AStrings, n, false);
															if ((((int) TComponentHelper.get_ComponentState(AOwner) & (int) TComponentState.csDesigning) == 0) || (String.CompareOrdinal(c ?? "", OldVal ?? "") == 0) || (String.IsNullOrEmpty(c) && (Self.FActLang != 1)))
																break;
															Self.ReplaceStringValue(AStrings, OldVal, IdentTag, Self.FActLang);
															break;
														}
													}
													if (!Handled)
													{
														c = RetComp(Self, OldVal);
														if (!String.IsNullOrEmpty(c))
														{
															c = IdentTag + (char) Self.FLangDelim + c.Substring(Borland.Delphi.System.Unit.Pos(((char) Self.FLangDelim).ToString(), c));
															AStrings.Add(c);
														}
														else if (!Self.FAutoSkipEmpties || !String.IsNullOrEmpty(OldVal))
														{
															for (s = 1; s <= Self.FNumLang; s++)
																OldVal = OldVal + (char) Self.FLangDelim;
															OldVal = IdentTag + (char) Self.FLangDelim + OldVal;
															AStrings.Add(OldVal);
														}
													}
												}
											}
											finally
											{
												plist2.Free();
											}
										}
									}
								}
								finally
								{
									plist3.Free();
								}
							}
						}
						finally
						{
							plist.Free();
						}
					}
					// The collection pass ends here, so the code below runs only for the other
					// string types.
					return;
				}
				CharSetStr = "";
				// Every type except stOtherStrings reads one named property per component, the
				// name coming from PropNames indexed by Propty.
				if (Propty != TStringsType.stOtherStrings)
				{
					AOwner = TComponentHelper.get_Owner(Self);
					for (i = 0; i < TComponentHelper.get_ComponentCount(AOwner); i++)
					{
						Comp = TComponentHelper.get_Components(AOwner, i);
						if ((Comp is TsiCustomLang) || (Comp is TsiLangDispatcher) || (Self.FDoNotList.IndexOf(TComponentHelper.get_Name(Comp)) >= 0) || (Self.FDoNotList.IndexOf("!" + TObjectHelper.ClassName(TObjectHelper.ClassType(Comp))) >= 0))
							continue;
						plist = new TsiPropInfoList(Comp, PropKinds);
						try
						{
							for (j = 0; j < plist.Count; j++)
							{
								Obj = null;
								if ((Propty == TStringsType.stMultiLines) && (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(plist[j])) == TTypeKind.tkClass))
									Obj = Unit.siGetObjectProp(Comp, plist[j]);
								// A property qualifies when its name equals the PropNames entry.
								// For stMultiLines, a class-typed property also qualifies if its
								// type name matches that entry, if IsHandledTStrings accepts the
								// type name, or if its value is a TStrings.
								if (!((String.CompareOrdinal(plist[j].Name, Unit.PropNames[(byte) Propty]) == 0) || ((Propty == TStringsType.stMultiLines) && (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(plist[j])) == TTypeKind.tkClass) && ((Unit.siCompareText(TPropInfoHelper.PropType(plist[j]).Name, Unit.PropNames[(byte) Propty]) == 0) || Self.IsHandledTStrings(TPropInfoHelper.PropType(plist[j]).Name) || ((Obj != null) && (Obj is TStrings))))))
									continue;
								// Rows are keyed by component name, so a component without a name
								// gets no row.
								if (String.IsNullOrEmpty(TComponentHelper.get_Name(Comp)))
									continue;
								// For fonts, a control whose ParentFont property reads nonzero is
								// handled like an excluded property. Its rows go to
								// RemoveSmartExcl, and for fonts its charset rows in FCharSets do
								// too.
								if (Self.NotHandledProperty(TComponentHelper.get_Name(Comp), plist[j].Name) || ((Propty == TStringsType.stFonts) && (Comp is TControl) && (Borland.Vcl.TypInfo.Unit.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(Comp)), "ParentFont") != null) && (Borland.Vcl.TypInfo.Unit.GetOrdProp(Comp, Borland.Vcl.TypInfo.Unit.GetPropInfo(TObjectHelper.ClassInfo(TObjectHelper.ClassType(Comp)), "ParentFont")) != 0)))
								{
									Self.RemoveSmartExcl(AStrings, TComponentHelper.get_Name(Comp), plist[j].Name, Propty);
									if (Propty == TStringsType.stFonts)
										Self.RemoveSmartExcl(Self.FCharSets, TComponentHelper.get_Name(Comp), plist[j].Name, TStringsType.stCharSets);
									continue;
								}
								if (plist[j] == null)
									continue;
								// For fonts, the stored value is the font name. CharSetStr gets
								// the charset's text from the CHARSETSTR table at the index where
								// CHARSETVALS matches Font.Charset, followed by one delimiter per
								// language.
								if ((Propty == TStringsType.stFonts) && Self.ObjectHasProperty(Comp, "Font", "TFont", ClassKinds))
								{
									Font = Unit.siGetObjectProp(Comp, plist.Find(Unit.PropNames[(byte) Propty])) as TFont;
									OldVal = Font.Name;
									for (l = 1; l <= 19; l++)
									{
										if (Unit.CHARSETVALS[l - 1] == (int) Font.Charset)
										{
											CharSetStr = Unit.CHARSETSTR[l - 1];
											break;
										}
									}
									for (l = 1; l <= Self.FNumLang; l++)
										CharSetStr = CharSetStr + (char) Self.FLangDelim;
								}
								// A qualifying string-list property is stored through CommaText,
								// so the whole list fits in one row value.
								if ((Propty == TStringsType.stMultiLines) && (TTypeInfoHelper.Kind(TPropInfoHelper.PropType(plist[j])) == TTypeKind.tkClass))
									if ((Unit.siCompareText(TPropInfoHelper.PropType(plist[j]).Name, Unit.PropNames[(byte) Propty]) == 0) || Self.IsHandledTStrings(TPropInfoHelper.PropType(plist[j]).Name) || ((Obj != null) && (Obj is TStrings)))
									{
										if (Self.NotHandledProperty(TComponentHelper.get_Name(Comp), plist[j].Name))
											continue;
										OldVal = (Unit.siGetObjectProp(Comp, plist[j]) as TStrings).CommaText;
									}
								// For multiline and font types OldVal is already set above. Every
								// other type reads the named property as a string, and a failing
								// read leaves OldVal empty.
								switch (Propty)
								{
									case TStringsType.stMultiLines:
									case TStringsType.stFonts:
									{
										break;
									}
									default:
									{
										try
										{
											OldVal = "";
											OldVal = Self.siGetStrprop(Comp, plist.Find(Unit.PropNames[(byte) Propty]));
										}
										catch (System.Exception)
										{
										}
										break;
									}
								}
								// Rows are skipped for a TMenuItem whose caption is "-", and for
								// multiline properties of a TFormStorage component.
								if (((String.CompareOrdinal(OldVal, "-") != 0) || (Propty != TStringsType.stCaptions) || (String.CompareOrdinal(TObjectHelper.ClassName(TObjectHelper.ClassType(Comp)), "TMenuItem") != 0)) && ((Propty != TStringsType.stMultiLines) || (String.CompareOrdinal(TObjectHelper.ClassName(TObjectHelper.ClassType(Comp)), "TFormStorage") != 0)))
								{
									Found = -1;
									for (l = 0; l < AStrings.Count; l++)
									{
										// Non-multiline rows match on the component name followed
										// by the delimiter. Multiline rows match on
										// "Name.Property" because one component can have several
										// list properties.
										if (Propty != TStringsType.stMultiLines)
										{
											if (Borland.Delphi.System.Unit.Pos(TComponentHelper.get_Name(Comp) + (char) Self.FLangDelim, AStrings.get_Strings(l)) != 1)
												continue;
										}
										else if (Borland.Delphi.System.Unit.Pos(TComponentHelper.get_Name(Comp) + "." + plist[j].Name, AStrings.get_Strings(l)) != 1)
											continue;
										Found = l;
										c = Self.GetTextFromByIndex(AStrings, Found, false);
										// Found keeps the matched index even when no update is
										// made. That is enough to stop a second row from being
										// added below.
										if ((((int) TComponentHelper.get_ComponentState(AOwner) & (int) TComponentState.csDesigning) == 0) || (String.CompareOrdinal(c ?? "", OldVal ?? "") == 0) || (String.IsNullOrEmpty(c) && (Self.FActLang != 1)))
											break;
										if (Propty != TStringsType.stMultiLines)
											IdentTag = TComponentHelper.get_Name(Comp);
										else
											IdentTag = TComponentHelper.get_Name(Comp) + "." + plist[j].Name;
										Self.ReplaceStringValue(AStrings, OldVal, IdentTag, Self.FActLang);
										break;
									}
									// With no existing row, RetComp is asked for a row with the
									// same value. If it returns one, its language columns are
									// reused under this component's ident.
									if (Found == -1)
									{
										IdentTag = RetComp(Self, OldVal);
										if (!String.IsNullOrEmpty(IdentTag))
										{
											if (Propty == TStringsType.stMultiLines)
												IdentTag = TComponentHelper.get_Name(Comp) + "." + plist[j].Name + (char) Self.FLangDelim + IdentTag.Substring(Borland.Delphi.System.Unit.Pos(((char) Self.FLangDelim).ToString(), IdentTag));
											else
											{
												if ((Propty == TStringsType.stFonts) && !Self.NotHandledProperty(TComponentHelper.get_Name(Comp), "Charset"))
												{
													// When RetComp supplies a font row, matching charset rows
													// are built one language at a time. GetTextFrom
													// reads the active language, so FActLang is stepped
													// through each language and then put back.
													SaveLang = Self.FActLang;
													OldVal = TComponentHelper.get_Name(Comp) + (char) Self.FLangDelim;
													for (l = 1; l <= Self.FNumLang; l++)
													{
														Self.FActLang = l;
														// The charsets are looked up by the ident that RetComp
														// returned, the part before its first delimiter.
														// They are copied under this component's name.
														OldVal = OldVal + Self.GetTextFrom(Self.FCharSets, IdentTag.Substring(0, Math.Max(Borland.Delphi.System.Unit.Pos(((char) Self.FLangDelim).ToString(), IdentTag) - 1, 0)), false) + (char) Self.FLangDelim;
													}
													Self.FActLang = SaveLang;
													// The charset row holds the component name and then,
													// for each language, the charset text found for
													// RetComp's ident, each followed by a delimiter.
													Self.FCharSets.Add(OldVal);
												}
												IdentTag = TComponentHelper.get_Name(Comp) + (char) Self.FLangDelim + IdentTag.Substring(Borland.Delphi.System.Unit.Pos(((char) Self.FLangDelim).ToString(), IdentTag));
											}
											// IsSameAsAction decides whether the row is kept. When
											// it returns true no row is added, though any charset
											// row above has already been added.
											if (!Self.IsSameAsAction(Comp, Propty))
												AStrings.Add(IdentTag);
										}
										else if (!Self.FAutoSkipEmpties || !String.IsNullOrEmpty(OldVal))
										{
											// With FNumLang = 3 and caption "Save", a Button1 row
											// becomes "Button1", delimiter, "Save" and then three
											// delimiters.
											for (l = 1; l <= Self.FNumLang; l++)
												OldVal = OldVal + (char) Self.FLangDelim;
											if (Propty == TStringsType.stMultiLines)
												OldVal = TComponentHelper.get_Name(Comp) + "." + plist[j].Name + (char) Self.FLangDelim + OldVal;
											else
												OldVal = TComponentHelper.get_Name(Comp) + (char) Self.FLangDelim + OldVal;
											if (!Self.IsSameAsAction(Comp, Propty))
												AStrings.Add(OldVal);
											if (!String.IsNullOrEmpty(CharSetStr))
												Self.FCharSets.Add(TComponentHelper.get_Name(Comp) + (char) Self.FLangDelim + CharSetStr);
										}
									}
									else if ((Propty == TStringsType.stFonts) && !Self.NotHandledProperty(TComponentHelper.get_Name(Comp), "Charset"))
									{
										Found = -1;
										for (l = 0; l < Self.FCharSets.Count; l++)
										{
											if (Borland.Delphi.System.Unit.Pos(TComponentHelper.get_Name(Comp) + (char) Self.FLangDelim, Self.FCharSets.get_Strings(l)) > 0)
											{
												Found = l;
												break;
											}
										}
										if ((Found == -1) && !String.IsNullOrEmpty(CharSetStr))
											Self.FCharSets.Add(TComponentHelper.get_Name(Comp) + (char) Self.FLangDelim + CharSetStr);
									}
								}
							}
						}
						finally
						{
							plist.Free();
						}
					}
				}
				else
				{
					AOwner = TComponentHelper.get_Owner(Self);
					// The loop starts at -1 so that the owner itself is handled first. It is named
					// by its class name, because its rows cannot be keyed by a component name
					// within itself.
					for (i = -1; i < TComponentHelper.get_ComponentCount(AOwner); i++)
					{
						if (i == -1)
						{
							Comp = TComponentHelper.get_Owner(Self);
							CompName = TObjectHelper.ClassName(TObjectHelper.ClassType(Comp));
						}
						else
						{
							if ((TComponentHelper.get_Components(AOwner, i) is TsiCustomLang) || (TComponentHelper.get_Components(AOwner, i) is TsiLangDispatcher))
								continue;
							Comp = TComponentHelper.get_Components(AOwner, i);
							CompName = TComponentHelper.get_Name(Comp);
						}
						if (Self.FDoNotList.IndexOf(CompName) >= 0)
							continue;
						// The "!"-class exclusion is checked only for owned components; the owner
						// is excluded only by its class name in FDoNotList.
						if ((i > -1) && (Self.FDoNotList.IndexOf("!" + TObjectHelper.ClassName(TObjectHelper.ClassType(Comp))) >= 0))
							continue;
						plist = new TsiPropInfoList(Comp, PropKinds);
						try
						{
							for (j = 0; j < plist.Count; j++)
							{
								Kind = TTypeInfoHelper.Kind(TPropInfoHelper.PropType(plist[j]));
								// Every string-kind property except Name is listed, unless it
								// appears in the three-entry HookedProps table compared with
								// siCompareText just below.
								if (((byte) Kind < 32) && ((((uint) Unit.tkStrings) & (1u << (byte) Kind)) != 0) && (String.CompareOrdinal(plist[j].Name, "Name") != 0))
								{
									Handled = false;
									for (l = 1; l <= 3; l++)
									{
										if (Unit.siCompareText(plist[j].Name, Unit.HookedProps[l - 1].ToString()) == 0)
										{
											Handled = true;
											break;
										}
									}
									if (Handled)
										continue;
									if (Self.NotHandledProperty(CompName, plist[j].Name))
										Self.RemoveSmartExcl(AStrings, CompName, plist[j].Name, Propty);
									else if ((plist[j] != null) && !String.IsNullOrEmpty(CompName))
									{
										try
										{
											OldVal = Self.siGetStrprop(Comp, plist[j]);
										}
										catch (System.Exception)
										{
										}
										Handled = false;
										for (l = 0; l < AStrings.Count; l++)
										{
											// Here the match needs the ident followed by the
											// delimiter. "Form1.Hint" therefore does not match a
											// row for "Form1.HintText".
											if (Borland.Delphi.System.Unit.Pos(CompName + "." + plist[j].Name + (char) Self.FLangDelim, AStrings.get_Strings(l)) == 1)
											{
												Handled = true;
												c = Self.GetTextFromByIndex(AStrings, l, false);
												if ((((int) TComponentHelper.get_ComponentState(AOwner) & (int) TComponentState.csDesigning) == 0) || (String.CompareOrdinal(c ?? "", OldVal ?? "") == 0) || (String.IsNullOrEmpty(c) && (Self.FActLang != 1)))
													break;
												IdentTag = CompName + "." + plist[j].Name;
												Self.ReplaceStringValue(AStrings, OldVal, IdentTag, Self.FActLang);
												break;
											}
										}
										if (!Handled)
										{
											IdentTag = RetComp(Self, OldVal);
											if (!String.IsNullOrEmpty(IdentTag))
											{
												IdentTag = CompName + "." + plist[j].Name + (char) Self.FLangDelim + IdentTag.Substring(Borland.Delphi.System.Unit.Pos(((char) Self.FLangDelim).ToString(), IdentTag));
												AStrings.Add(IdentTag);
											}
											else if (!Self.FAutoSkipEmpties || !String.IsNullOrEmpty(OldVal))
											{
												// The same row shape as elsewhere: ident, delimiter,
												// value, then FNumLang delimiters; here the
												// delimiters are appended after the ident is
												// prefixed.
												OldVal = CompName + "." + plist[j].Name + (char) Self.FLangDelim + OldVal;
												for (l = 1; l <= Self.FNumLang; l++)
													OldVal = OldVal + (char) Self.FLangDelim;
												AStrings.Add(OldVal);
											}
										}
									}
								}
								else if ((TTypeInfoHelper.Kind(TPropInfoHelper.PropType(plist[j])) == TTypeKind.tkClass) && (String.CompareOrdinal(plist[j].Name, "Properties") == 0))
								{
									Obj = Unit.siGetObjectProp(Comp, plist[j]);
									if (Obj != null)
									{
										plist2 = new TsiPropInfoList(Obj, StringKinds);
										try
										{
											for (l = 0; l < plist2.Count; l++)
											{
												if (plist2[l] == null)
													continue;
												if (Self.NotHandledProperty(CompName, "Properties." + plist2[l].Name))
												{
													Self.RemoveSmartExcl(AStrings, CompName, "Properties." + plist2[l].Name, Propty);
													continue;
												}
												OldVal = "";
												try
												{
													// The Properties object is read again from the
													// component for each property. A failing read leaves
													// OldVal as the empty string set just above.
													OldVal = Self.siGetStrprop(Unit.siGetObjectProp(Comp, plist[j]), plist2[l]);
												}
												catch (System.Exception)
												{
												}
												Handled = false;
												for (n = 0; n < AStrings.Count; n++)
												{
													if (Borland.Delphi.System.Unit.Pos(CompName + "." + plist[j].Name + "." + plist2[l].Name + (char) Self.FLangDelim, AStrings.get_Strings(n)) == 1)
													{
														Handled = true;
														c = Self.GetTextFromByIndex(AStrings, n, false);
														if ((((int) TComponentHelper.get_ComponentState(AOwner) & (int) TComponentState.csDesigning) == 0) || (String.CompareOrdinal(c ?? "", OldVal ?? "") == 0) || (String.IsNullOrEmpty(c) && (Self.FActLang != 1)))
															break;
														IdentTag = CompName + "." + plist[j].Name + "." + plist2[l].Name;
														Self.ReplaceStringValue(AStrings, OldVal, IdentTag, Self.FActLang);
														break;
													}
												}
												if (!Handled)
												{
													IdentTag = RetComp(Self, OldVal);
													if (!String.IsNullOrEmpty(IdentTag))
													{
														IdentTag = CompName + "." + plist[j].Name + "." + plist2[l].Name + (char) Self.FLangDelim + IdentTag.Substring(Borland.Delphi.System.Unit.Pos(((char) Self.FLangDelim).ToString(), IdentTag));
														AStrings.Add(IdentTag);
													}
													else if (!Self.FAutoSkipEmpties || !String.IsNullOrEmpty(OldVal))
													{
														OldVal = CompName + "." + plist[j].Name + "." + plist2[l].Name + (char) Self.FLangDelim + OldVal;
														for (n = 1; n <= Self.FNumLang; n++)
															OldVal = OldVal + (char) Self.FLangDelim;
														AStrings.Add(OldVal);
													}
												}
											}
										}
										finally
										{
											plist2.Free();
										}
									}
								}
							}
						}
						finally
						{
							plist.Free();
						}
					}
				}
			}
			catch (System.Exception)
			{
			}
		}
	}
}
