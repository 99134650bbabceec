using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;
using Borland.Vcl.SysUtils;
using Microsoft.Win32;

namespace raltaLia
{
	public partial class TsiCustomLang : Component, IDisposable, IComponentHooks, ILanguageNotifier
	{
		/// <summary>
		/// Registers the inherited component properties first, then a binary "TranslationData"
		/// property streamed by ReadOurStrProps and WriteOurStrProps. Whether it is written is
		/// decided by HasChangesFromAncestor, which gets the filer wrapped in a context.
		/// </summary>
		protected internal virtual void DefineProperties(TFiler Filer)
		{
			FilerContext context = default(FilerContext);
			context.Filer = Filer;
			TComponentHelper.DefineProperties(this, context.Filer);
			context.Filer.DefineBinaryProperty("TranslationData", new TStreamProc(this.ReadOurStrProps), new TStreamProc(this.WriteOurStrProps), HasChangesFromAncestor(this, ref context));
		}

		/// <summary>
		/// Forwards to the virtual method, so overrides also run when the call comes through the
		/// interface.
		/// </summary>
		void ILanguageNotifier.DefineProperties(TFiler Filer)
		{
			this.DefineProperties(Filer);
		}

		/// <summary>
		/// All post-load work is skipped while FSIBLoading is set or when there is no owner.
		/// Delimiter fixes run before strings are loaded and before ChangeLanguage, so those later
		/// steps read records in the final delimiter.
		/// </summary>
		protected internal virtual void Loaded()
		{
			TComponentHelper.Loaded(this);
			if (!this.FSIBLoading && TComponentHelper.get_Owner(this) != null)
			{
				this.FillNewDialogs();
				if ((this.fOptions & TsiLangOptions.loUseExtCommonStrings) != 0)
				{
					this.FDlgsCaptions.Clear();
					this.FSystem.Clear();
				}
				// A delimiter of 9 is replaced by 1, and ChangeLangDelim rewrites the existing
				// records from the old delimiter to the new one.
				if (this.LangDelim == 9)
				{
					this.LangDelim = 1;
					this.ChangeLangDelim(9, 1);
				}
				// Converting to 9 and back re-encodes every record with the same current delimiter
				// when NeedsDelimiterRefresh asks for it.
				if (NeedsDelimiterRefresh(this))
				{
					this.ChangeLangDelim(this.LangDelim, 9);
					this.ChangeLangDelim(9, this.LangDelim);
				}
				// Only a list of exactly 11 entries is extended. The loop runs for indexes 12 to
				// 15 and appends four entries, each made of a LocalesNames item and a MyLocales
				// item, each followed by the delimiter character.
				if (this.FSystem.Count == 11)
				{
					int index = 12;
					do
					{
						this.FSystem.Add(Unit.LocalesNames[index - 1] + Borland.Delphi.System.Unit.Chr((char)this.FLangDelim) + MyLocales[index - 1] + Borland.Delphi.System.Unit.Chr((char)this.FLangDelim));
						index++;
					}
					while (index != 16);
				}
				if (this.FLangDispatcher != null && TComponentHelper.get_Owner(this) != null && !this.FSIBLoading)
				{
					this.FLangDispatcher.AddReference(this);
				}
				this.ExcludeProperties();
				// Strings are normalized at design time, while at run time the strings collection
				// is loaded from position 0 instead.
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
				{
					this.NormalizeStrings();
				}
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)
				{
					this.LoadStringsColl(this.FStringsColl, 0);
				}
				if (this.FOnInher)
				{
					this.ChangeLanguage();
				}
				if ((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) != 0)
				{
					// The part of Identifier before its first dot names the related component; for
					// "Form1.Button1.Caption" it is "Form1". If it equals the owner's class name
					// the owner is used, otherwise the owner's child with that name, and entries
					// with no match are freed.
					int index = this.FExtendedTranslations.Count - 1;
					if (index >= 0)
					{
						do
						{
							if (Borland.Delphi.System.Unit.CompareStr(Borland.Delphi.System.Unit.Copy(this.FExtendedTranslations[index].Identifier, 1, Borland.Delphi.System.Unit.Pos(".", this.FExtendedTranslations[index].Identifier) - 1), TObjectHelper.ClassName(Borland.Delphi.System.Unit.as_TObject((object)TComponentHelper.get_Owner(this)))) == 0)
							{
								this.FExtendedTranslations[index].RelComponent = TComponentHelper.get_Owner(this);
							}
							else
							{
								Component component = TComponentHelper.FindComponent(TComponentHelper.get_Owner(this), Borland.Delphi.System.Unit.Copy(this.FExtendedTranslations[index].Identifier, 1, Borland.Delphi.System.Unit.Pos(".", this.FExtendedTranslations[index].Identifier) - 1));
								if (component == null)
								{
									this.FExtendedTranslations[index].Free();
								}
								else
								{
									this.FExtendedTranslations[index].RelComponent = component;
								}
							}
							index--;
						}
						while (index != -1);
					}
				}
			}
		}

		void IComponentHooks.Loaded()
		{
			this.Loaded();
		}

		/// <summary>
		/// Entries whose path no longer resolves are deleted, walking backward so Delete does not
		/// skip any. For the rest, if the live property value differs from the stored text for
		/// FActLang, FValues is rebuilt: the active slot takes the live value and every other slot
		/// keeps its old text. Example: three languages, active 2, "a|b|c|" and live "x" give
		/// "a|x|c|".
		/// </summary>
		protected internal void UpdateExtended()
		{
			int index = this.FExtendedTranslations.Count - 1;
			if (index >= 0)
			{
				do
				{
					if (this.GetObjByPath(this.FExtendedTranslations[index].Identifier) == null)
					{
						this.FExtendedTranslations.Delete(index);
					}
					else
					{
						string translation = Unit.ExtractWord(this.FActLang, this.FExtendedTranslations[index].Values, Borland.Delphi.System.Unit.SetExpand(Borland.Delphi.System.Unit.SetElem((int)this.FLangDelim, 32), 32, 0, 32, 0));
						string currentValue = this.GetPropValueByPath(this.FExtendedTranslations[index].Identifier);
						if (Borland.Delphi.System.Unit.CompareStr(currentValue, translation) != 0)
						{
							translation = "";
							int i = 1;
							int limit = this.FNumLang;
							int lang = i;
							if (limit >= lang)
							{
								limit++;
								do
								{
									if (lang == this.FActLang)
									{
										translation = translation + currentValue + Borland.Delphi.System.Unit.Chr((char)this.FLangDelim);
									}
									else
									{
										translation = translation + Unit.ExtractWord(lang, this.FExtendedTranslations[index].FValues, Borland.Delphi.System.Unit.SetExpand(Borland.Delphi.System.Unit.SetElem((int)this.FLangDelim, 32), 32, 0, 32, 0)) + Borland.Delphi.System.Unit.Chr((char)this.FLangDelim);
									}
									lang++;
								}
								while (lang != limit);
							}
							this.FExtendedTranslations[index].FValues = translation;
						}
					}
					index--;
				}
				while (index != -1);
			}
		}

		/// <summary>
		/// Starts from DEFAULT_CHARSET and looks up the charset name stored for the owner's class
		/// and the active language. It then scans CHARSETSTR entries 1 to 19 for a case-sensitive
		/// match and takes the paired CHARSETVALS value; with no match the default stays.
		/// </summary>
		protected internal void UpdateCurrentCharset()
		{
			this.CurrentCharset = TFontCharset.DEFAULT_CHARSET;
			string charsetName = this.GetStringValue(this.FCharSets, TObjectHelper.ClassName(Borland.Delphi.System.Unit.as_TObject((object)TComponentHelper.get_Owner(this))), this.FActLang);
			int index = 1;
			do
			{
				if (Borland.Delphi.System.Unit.CompareStr(Unit.CHARSETSTR[index - 1], charsetName) == 0)
				{
					this.CurrentCharset = (TFontCharset)Unit.CHARSETVALS[index - 1];
					break;
				}
				index++;
			}
			while (index != 20);
		}

		/// <summary>
		/// When the requested slot is empty, FUseDefaultLanguage is set and the request is not
		/// already for the default language, the default language's slot is used instead. The
		/// result can still be empty.
		/// </summary>
		protected internal string IntExtractTranslation([In] string AStrRec, [In] byte ADelim, [In] int ALangID)
		{
			string translation = MemIni.Unit.ExtractTranslation(AStrRec, ADelim, ALangID);
			if (this.FUseDefaultLanguage && Borland.Delphi.System.Unit.CompareStr(translation, Borland.Vcl.SysUtils.Unit.EmptyStr) == 0 && ALangID != this.FDefaultLanguage)
			{
				translation = MemIni.Unit.ExtractTranslation(AStrRec, ADelim, this.FDefaultLanguage);
			}
			return translation;
		}
	}
}
