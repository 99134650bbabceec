/*
 * Keeps a per-user table of default fonts, each entry pairing a language name with a font name and
 * a charset, stored under a fixed key in HKEY_CURRENT_USER. The constructor loads the table, and
 * Dispose writes it back only when it changed. PopulateListView and CopyFromListView move the
 * table to and from a list view whose caption is the language, first sub-item the font and second
 * sub-item the charset identifier. Lookups match language names case-insensitively and use the
 * first match.
 */
using System;
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Registry;
using static Borland.Delphi.System.Unit;
using static Borland.Vcl.Graphics.Unit;
using static Borland.Vcl.SysUtils.Unit;

namespace _deffonts {
	public class TDefFontsList : TList, IDisposable {
		internal bool FWasChanged;
		protected internal bool Disposed_;
		
		const string sRootDefFontsKey = "\\Software\\LanveVel\\TsiLang\\EditorForm";
		const uint HKEY_CURRENT_USER = 0x80000001;

		public TDefFontsList() {
			ReadFromRegistry(sRootDefFontsKey);
			// ReadFromRegistry adds every loaded entry through AddDefFontItem, which sets the
			// flag, so it is cleared here and loading alone never triggers a save.
			FWasChanged = false;
		}
		public virtual void Dispose() {
			if (!Disposed_) {
				if (FWasChanged) {
					// Saving must come before Clear, because Clear frees the items and would leave
					// nothing to write.
					WriteToRegistry(sRootDefFontsKey);
				};
				Clear();
				Disposed_ = true;
			}
		}
		public override void Clear() {
			// The list owns its items, so each one is freed before the base drops the pointers;
			// the list is marked changed even if it was already empty.
			for(int i = Count-1; i >= 0; --i) {
				TObjectHelper.Free(get_Items(i));
			};
			FWasChanged = true;
			base.Clear();
		}
    
		public void AddDefFontItem(TLangName ALanguage,
			[TFontName]string AFontName, TFontCharset ACharset
		) {
			// The caller's bytes are cloned, and the name is then copied into the item's own
			// 33-byte buffer with a limit of 32.
			ALanguage.Data = (byte[])ALanguage.Data.Clone();
			var Item = new TDefFontListItem();
			ShortStrCopy(ref Item.FLanguage.Data, ALanguage.Data, 32);
			Item.FFontName = AFontName;
			Item.FCharset = ACharset;
			Add(Item);
			FWasChanged = true;
		}
		public void RemoveDefFontItem(TLangName ALanguage) {
			ALanguage.Data = (byte[])ALanguage.Data.Clone();
			for(int i = 0; i < Count; ++i) {
				if (AnsiCompareText( ShortStrToStr((get_Items(i) as TDefFontListItem).FLanguage.Data), ShortStrToStr(ALanguage.Data) ) == 0) {
					TObjectHelper.Free(get_Items(i));
					Remove(get_Items(i));
					FWasChanged = true;
				}
			}
		}
		/// <summary>
		/// Returns the font of the first entry whose language matches case-insensitively, or an
		/// empty string when none does.
		/// </summary>
		[return:TFontName]
		public string GetLangFontName(TLangName ALanguage) {
			ALanguage.Data = (byte[])ALanguage.Data.Clone();
			string Result = "";
			for(int i = 0; i < Count; ++i) {
				if (AnsiCompareText( ShortStrToStr((get_Items(i) as TDefFontListItem).FLanguage.Data), ShortStrToStr(ALanguage.Data) ) == 0) {
					Result = (get_Items(i) as TDefFontListItem).FFontName;
					break;
				}
			}
			return Result;
		}
                
		/// <summary>
		/// Same lookup as GetLangFontName, but returns the charset, falling back to charset value 1
		/// when nothing matches.
		/// </summary>
		public TFontCharset GetLangCharset(TLangName ALanguage) {
			ALanguage.Data = (byte[])ALanguage.Data.Clone();
			TFontCharset Result = (TFontCharset)(1);
			for(int i = 0; i < Count; ++i) {
				if (AnsiCompareText(ShortStrToStr((get_Items(i) as TDefFontListItem).FLanguage.Data), ShortStrToStr(ALanguage.Data) ) == 0) {
					Result = (get_Items(i) as TDefFontListItem).FCharset;
					break;
				}
			}
			return Result;
		}
		public void PopulateListView(TListView ListView) {
			ListView.Items.Clear();
			string Tmp = null;
			for(int i = 0; i < Count; ++i) {
				var Item = ListView.Items.Add();
				Item.Caption = ShortStrToStr((get_Items(i) as TDefFontListItem).FLanguage.Data);
				Item.SubItems.Add((get_Items(i) as TDefFontListItem).FFontName);
				// The numeric charset is shown as its identifier text, which CopyFromListView
				// turns back with IdentToCharset.
				CharsetToIdent((int)(get_Items(i) as TDefFontListItem).FCharset, ref Tmp);
				Item.SubItems.Add(Tmp);
			}
		}
		public void CopyFromListView(TListView ListView) {
			// The table is rebuilt from scratch, so existing items are freed first and each row is
			// re-added in list view order.
			Clear();
			TListItems items = ListView.Items;
			int Tmp = 0;
			for(int i = 0; i < items.Count; ++i) {
				IdentToCharset(items[i].SubItems.get_Strings(1), ref Tmp);
				TLangName tmp_s;
				byte[] tmp_d = new byte[256];
				StrToShortStr(ref tmp_d, 255, items[i].Caption);
				tmp_s.Data = tmp_d;
				AddDefFontItem(tmp_s, items[i].SubItems.get_Strings(0), (TFontCharset)(byte)Tmp);
			}
		}

		public void WriteToRegistry(string AKey) {
			TRegistry Reg = new TRegistry();
			try {
				Reg.RootKey = HKEY_CURRENT_USER;
				Reg.OpenKey(AKey, true);
				
				// Values are stored flat: the count plus three values per index, such as
				// FontInfoLang0, FontInfoFont0 and FontInfoCharset0.
				Reg.WriteInteger("FontInfoCount", Count);
				for(int i = 0; i < Count; ++i) {
					Reg.WriteString("FontInfoLang" + IntToStr(i), ShortStrToStr((get_Items(i) as TDefFontListItem).FLanguage.Data));
					Reg.WriteString("FontInfoFont" + IntToStr(i), (get_Items(i) as TDefFontListItem).FFontName);
					Reg.WriteInteger("FontInfoCharset" + IntToStr(i), (int)(get_Items(i) as TDefFontListItem).FCharset);
				}
				// Deletes values left over from a longer earlier table: with 3 entries now and 5
				// saved before, indexes 3 and 4 are removed and the loop stops at 5, where none of
				// the three deletions succeeds.
				int ii = Count;
				bool LangDeleted, FontDeleted, CharsetDeleted;
				do {
					LangDeleted = Reg.DeleteValue("FontInfoLang" + IntToStr(ii));
					FontDeleted = Reg.DeleteValue("FontInfoFont" + IntToStr(ii));
					CharsetDeleted = Reg.DeleteValue("FontInfoCharset" + IntToStr(ii));
					++ii;
				} while(LangDeleted || FontDeleted || CharsetDeleted);
				Reg.CloseKey();
			} finally {
				Reg.Free();
			}
		}
    	
		public void ReadFromRegistry(string AKey) {
			TRegistry Reg = new TRegistry();
			try {
				Reg.RootKey = HKEY_CURRENT_USER;
				// The key is opened without creating it, so a missing key just leaves the table
				// empty.
				if (Reg.OpenKey(AKey, false)) {
					if (Reg.ValueExists("FontInfoCount")) {
						int Cnt = Reg.ReadInteger("FontInfoCount");
						for(int i = 0; i < Cnt; ++i) {
							// An index missing any of its three values is skipped, and the stored
							// charset integer is cut to a byte.
							if (Reg.ValueExists("FontInfoLang" + IntToStr(i)) &&
									Reg.ValueExists("FontInfoFont" + IntToStr(i)) &&
									Reg.ValueExists("FontInfoCharset" + IntToStr(i))
							) {
								TLangName tmp_s;
								byte[] tmp_d = new byte[256];
								StrToShortStr(ref tmp_d, 255, Reg.ReadString("FontInfoLang" + IntToStr(i)));
								tmp_s.Data = tmp_d;
								AddDefFontItem(tmp_s, Reg.ReadString("FontInfoFont" + IntToStr(i)), (TFontCharset)((byte)Reg.ReadInteger("FontInfoCharset" + IntToStr(i))) );
							}
						}
					}
					Reg.CloseKey();
				}
			} finally {
				Reg.Free();
			}
		}
	}
}
