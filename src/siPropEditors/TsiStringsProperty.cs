/*
 * Provides a property editor for the string collections of a TsiCustomLang. Edit maps the
 * property's name to a TStringsType and opens the translation editor on that string type. If the
 * dialog returns true, it marks the designer modified and calls ChangeLanguage. The component is
 * kept in the static Unit.Comp, the same field that TTranslationsEditor writes.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.Design.DesignIntf;
using raltaLia;
using siTransEditor;
using Borland.Delphi.System;

namespace siPropEditors {
	public partial class TsiStringsProperty : TClassProperty {
		
		static TsiStringsProperty()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siPropEditors.Unit).TypeHandle);
		}
		
		public TsiStringsProperty([In] IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
		{
		}
		
		public override TPropertyAttributes GetAttributes()
		{
			TPropertyAttributes RESULT = default(TPropertyAttributes);
			RESULT = (base.GetAttributes() | TPropertyAttributes.paDialog) & ~TPropertyAttributes.paSubProperties;
			return RESULT;
		}
		
		public override void Edit()
		{
			// Unit.Comp is shared static state, so the last editor that ran decides which
			// component it refers to.
			Unit.Comp = (base.GetComponent(0) as TsiCustomLang);
			Unit.Comp.BuildList();
			TStringsType LType = default(TStringsType);
			string s = GetName();
			// CompareOrdinal is case-sensitive, so "hints" does not match "Hints".
			if (String.CompareOrdinal(s, "Hints") == 0)
			{
				LType = TStringsType.stHints;
			}
			else
			{
				if (String.CompareOrdinal(s, "DisplayLabels") == 0)
				{
					LType = TStringsType.stDisplayLabels;
				}
				else
				{
					if (String.CompareOrdinal(s, "OtherStrings") == 0)
					{
						LType = TStringsType.stOtherStrings;
					}
					else
					{
						if (String.CompareOrdinal(s, "Strings") == 0)
						{
							LType = TStringsType.stStrings;
						}
						else
						{
							if (String.CompareOrdinal(s, "OtherStrings") == 0)
							{
								LType = TStringsType.stOtherStrings;
							}
							else
							{
								if (String.CompareOrdinal(s, "Fonts") == 0)
								{
									LType = TStringsType.stFonts;
								}
								else
								{
									if (String.CompareOrdinal(s, "CharSets") == 0)
									{
										LType = TStringsType.stCharSets;
									}
									else
									{
										if (String.CompareOrdinal(s, "MultiLines") == 0)
										{
											LType = TStringsType.stMultiLines;
										}
										else
										{
											if (String.CompareOrdinal(s, "DlgsCaptions") == 0)
											{
												LType = TStringsType.stDlgsCaptions;
											}
											else
											{
												if (String.CompareOrdinal(s, "Locales") == 0)
												{
													LType = TStringsType.stLocales;
												}
												else
												{
													if (String.CompareOrdinal(s, "Collections") == 0)
													{
														LType = TStringsType.stCollections;
													}
													else
													{
														if (String.CompareOrdinal(s, "ListView_TreeView_Items") == 0)
														{
															LType = TStringsType.stListView_TreeView_Items;
														}
														else
														{
															// Any name not listed, such as "Captions", falls
															// back to stCaptions.
															LType = TStringsType.stCaptions;
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Without sfExtended the dialog is limited to the selected string type, unlike the
			// extended property editor.
			if (siTransEditor.Unit.TransEditorDlg(Unit.Comp, LType, 0, TShowFlags.sfSelected | TShowFlags.sfDesignTime, null))
			{
				// Modified is skipped when no designer is attached, but ChangeLanguage still runs.
				if (base.Designer != null)
				{
					(base.Designer as IDesigner60).Modified();
				}
				Unit.Comp.ChangeLanguage();
			}
		}
	}
}
