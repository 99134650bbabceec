/*
 * Loads, merges and saves the component's per-language translation tables, either one property
 * type at a time or for every type in `TStringsType` order, from text INI-style files, `.sib`
 * binary files and streams. It also looks up, adds and deletes translated strings by ID. List
 * entries are built as an ID followed by one `FLangDelim`-closed field per language, in
 * `FLangNames` order. The `FDontChange` flag is shared state: bulk loaders set it so that each
 * per-type call skips its own `DelOldNames`/`ChangeLanguage` refresh, then refresh once
 * themselves. Lookups that fall back to another language swap `FActLang` for one call and then put
 * it back.
 */
using System;
using Borland.Vcl.Classes;

namespace raltaLia
{
	public partial class TsiCustomLang : System.ComponentModel.Component, System.IDisposable
	{
		/// <summary>
		/// Merges one property type from a file into the current list. Entries read from the file
		/// replace entries with the same ID, and IDs found only in the old list are kept. Returns
		/// false when the file is missing or the merge throws.
		/// </summary>
		public virtual bool MergeFromFile ( [System.Runtime.InteropServices.In] TStringsType PropType, [System.Runtime.InteropServices.In] string AFileName )
		{
			TStrings pList, saveProp;
			int i;
			TStringList LangNames; //list of language names from actual file in the caller PropList
			
			bool Result = false ;
			if ( Borland.Vcl.SysUtils.Unit.FileExists ( AFileName ) ) 
			{
				int langIndex;
				bool DC;
				// Picks the loader: text files go through `LoadFromFile`, binary ones through
				// `LoadPropFromBinaryFile`.
				bool binFile = Unit.siIsBinaryFile ( AFileName );
				
				// `saveProp` keeps a copy of the list before loading, used both to roll back on
				// failure and to re-add IDs the file lacks.
				saveProp = new TStringList (  );
				LangNames = new TStringList (  );
				
				try {
					pList = GetPropListByType ( PropType );
					// A property type with no list has nothing to merge and counts as success; the
					// finally block still frees both temporary lists.
					if ( pList == null ) 
					{
						Result = true ;
						return Result;
					}
					
					saveProp.Assign ( pList );
					
					// The caller's `FDontChange` value is kept in `DC`, held true while loading
					// and reordering, and put back before the re-add step.
					DC = FDontChange ;
					try {
						FDontChange = true;
						
						// The file's language order is read before loading, so the loaded columns
						// can be matched to `FLangNames` afterwards.
						GetLanguageNamesFromFile ( AFileName, LangNames );
						
						if ( (!binFile) )
							LoadFromFile ( PropType, AFileName, true ) ;
						else
							LoadPropFromBinaryFile ( PropType, AFileName ) ;
						
						// Reordering runs only when the file's language list differs from the
						// component's, compared after trimming and without regard to case.
						if ( Borland.Vcl.SysUtils.Unit.SameText ( Borland.Vcl.SysUtils.Unit.Trim ( LangNames.Text ), Borland.Vcl.SysUtils.Unit.Trim ( FLangNames.Text ) ) != true ) //check languages order
						{
							for (i = LangNames.Count - 1; i >= 0 ; i--)
							{
								// Walks the file's languages from last to first so that deleting
								// entry i from LangNames never shifts an index still to be
								// visited; a language missing from FLangNames is dropped from
								// pList.
								langIndex = FLangNames.IndexOf(LangNames.get_Strings(i));  //fix order!!!
								// Only a language absent from `FLangNames` is removed; the list
								// routine takes the one-based column `i + 1`.
								if ( langIndex != i)
								  if (langIndex == -1)
								  {
									Unit.siRemoveLanguageInList ( pList, i + 1, FLangDelim );
									LangNames.Delete(i);
								  }
							}
							// The others are then moved to their FLangNames position, first to
							// last, LangNames following each move; a language the file lacks
							// gets an empty field.
							for (i = 0; i <= FLangNames.Count - 1; i++)
							{
								langIndex = LangNames.IndexOf(FLangNames.get_Strings(i));
								if ( langIndex == -1 ) langIndex = LangNames.Add ( "" );
								if ( langIndex != i )
								{
									// Example: with `FLangNames` [en, de] and a file holding [de,
									// en], at `i` = 0 en is found at 1, so column 2 moves to
									// column 1 and `LangNames` becomes [en, de]; at `i` = 1 de is
									// already in place.
									Unit.siMoveLanguageInList ( pList, langIndex + 1, i + 1, FLangDelim ) ;
									LangNames.Move ( langIndex, i );
								}
							}
						}
						// `FDontChange` is restored here, so the re-add loop below runs under the
						// caller's setting.
						FDontChange = DC;
						
						// Each saved entry whose ID, as `ExtractLangId` gives it, has no match in
						// the merged list is appended again, so nothing the file lacks is lost.
						for (i = 0; i <= saveProp.Count - 1; i++)
						{
							if ( !LangIdExists(this, ExtractLangId(this, saveProp.get_Strings(i)), pList) )
							  pList.Add ( saveProp.get_Strings(i) );
						}
						
					} catch ( Exception ) {
						// On any exception the list reverts to the snapshot and false is returned.
						pList.Assign(saveProp) ;
						FDontChange = DC;
						return Result;
					}
					
					
					// The refresh runs only when the caller did not hold `FDontChange`; the list
					// is fetched again before old names are pruned.
					if ( FDontChange == false )
					{
						pList = GetPropListByType ( PropType );
						if ( pList != null ) DelOldNames ( pList, PropType );
						if ( PropType == TStringsType.stStrings)
							UpdateStrCollections ( );
						ChangeLanguage ( );
					}
				} finally { 
				LangNames.Free ();
				saveProp.Free ();
				}
				
				Result = true ;
			}
			
			return Result;
		}
		
		public virtual bool MergeAllFromFile ( [System.Runtime.InteropServices.In] string AFileName )
		{
			// `ChangeLanguage` runs whether or not the merge succeeded.
			bool Result = MergeAllFromFileDNC ( AFileName );
			ChangeLanguage ( );
			return Result;
		}
		/// <summary>
		/// Replaces every property list and the extended translations from a text file.
		/// `ChangeLanguage` is left to the caller; `FDontChange` ends false rather than at its
		/// earlier value.
		/// </summary>
		public virtual void LoadAllFromFileDNC ( [System.Runtime.InteropServices.In] string AFileName, bool CanRewrite )
		{
			TStrings pList;
			
			FDontChange = true ;
			TStringsType FPropType = TStringsType.stCaptions;
			do {
				LoadFromFile ( FPropType, AFileName, CanRewrite );
				pList = GetPropListByType ( FPropType );
				if ( pList != null ) DelOldNames ( pList, FPropType );
				// Steps through the property types from stCaptions until StringsTypeCount, relying
				// on the enum order; adding a type after position 11 would leave it unloaded.
				FPropType = ( TStringsType ) ( ( byte ) FPropType + 1 ) ; 
				
			} while ( FPropType != ( TStringsType )StringsTypeCount );
			
			// Extended translations are loaded after all property types, and the string
			// collections are rebuilt once at the end.
			LoadExtendedFromFile ( AFileName, CanRewrite );
			UpdateStrCollections ( );
			
			FDontChange = false ;
			
			return;
		}
		/// <summary>
		/// Merges every property type. Since `FDontChange` is set first, each `MergeFromFile` sees
		/// `DC` as true and skips its own refresh, so old names are pruned here instead. A missing
		/// file fails on the first type and returns false.
		/// </summary>
		public virtual bool MergeAllFromFileDNC ( [System.Runtime.InteropServices.In]  string AFileName )
		{
			TStrings pList;
			TStringsType FPropType;
			bool Result = true ;
			
			FDontChange = true ;
			FPropType = TStringsType.stCaptions;
			do {
				// Stops at the first property type that fails to merge and returns false with
				// FDontChange cleared.
				if ( !MergeFromFile ( FPropType, AFileName ) ) {  Result = false ;  FDontChange = false ;  return Result; } 
				pList = GetPropListByType ( FPropType );
				if ( pList != null ) DelOldNames ( pList, FPropType );
				FPropType = ( TStringsType ) ( ( byte ) FPropType + 1 ) ; 
				
			} while ( FPropType != ( TStringsType )StringsTypeCount );
			// The string collections are rebuilt once for all types; `ChangeLanguage` is left to
			// the caller.
			UpdateStrCollections ( );
			
			FDontChange = false ;
			
			return Result;
		}
		public void LoadPropFromBinaryFile ( TStringsType PropType, [System.Runtime.InteropServices.In] string FileName )
		{
			TSIBFileManager sibMgr;
			sibMgr = new TSIBFileManager ();
			try {
				// The owner's class name is passed along with the property type, so the manager
				// reads the data stored under that name.
				sibMgr.LoadPropFromFile ( PropType, FileName, this, Borland.Delphi.System.TObjectHelper.ClassName ( TComponentHelper.get_Owner ( this ) ) );
			 
				if ( PropType == TStringsType.stStrings )
					UpdateStrCollections ( );
			} finally { 
			sibMgr.Free ();
			}
			return;
		}
		/// <summary>
		/// Does nothing when the component has no owner. A manager already held by the dispatcher
		/// is reused when its file name matches under `siCompareText`; otherwise a temporary one is
		/// created and freed.
		/// </summary>
		public void LoadAllFromBinaryFile ( [System.Runtime.InteropServices.In] string FileName )
		{
			if ( TComponentHelper.get_Owner ( this ) != null ) {
				if ( FLangDispatcher != null && ( FLangDispatcher.FSIBManager != null ) && Unit.siCompareText ( FLangDispatcher.FileName, FileName ) == 0) {
					FLangDispatcher.FSIBManager.LoadFromFile ( this, Borland.Delphi.System.TObjectHelper.ClassName ( TComponentHelper.get_Owner ( this ) ), FileName );
				} else {
					TSIBFileManager sibMgr;
					sibMgr = new TSIBFileManager ();
					try {
						sibMgr.LoadFromFile ( this, Borland.Delphi.System.TObjectHelper.ClassName ( TComponentHelper.get_Owner ( this ) ), FileName );
					} finally { 
					sibMgr.Free ();
					}
				}
				// Both file paths end by rebuilding the string collections and switching the
				// visible language.
				UpdateStrCollections ( );
				ChangeLanguage ( );
			}
			return;
		}
		/// <summary>
		/// Stream counterpart of `LoadAllFromBinaryFile`; it always uses a temporary manager and
		/// does nothing without an owner.
		/// </summary>
		public void LoadAllFromBinaryStream ( TStream AStream )
		{
			if ( TComponentHelper.get_Owner ( this ) != null ) {
				TSIBFileManager sibMgr;
				sibMgr = new TSIBFileManager ();
				try {
					sibMgr.LoadFromStream ( this, Borland.Delphi.System.TObjectHelper.ClassName ( TComponentHelper.get_Owner ( this ) ), AStream );
				} finally { 
				sibMgr.Free ();
				}
				UpdateStrCollections ( );
				ChangeLanguage ( );
			}
			return;
		}
		/// <summary>
		/// Reads one named language from a text file into one property list, adding the language to
		/// the component when it is new. Other languages' fields are left in place.
		/// </summary>
		public virtual void LoadLanguageByProp ( TStringsType PropType, [System.Runtime.InteropServices.In] string AFileName, [System.Runtime.InteropServices.In] string LangName )
		{
			if ( Borland.Vcl.SysUtils.Unit.FileExists ( AFileName ) ) 
			{
			  if ( !string.IsNullOrEmpty(LangName) )
			  {
				int Poz, i, j, fileLangIndex;
				string Str, AStr;
				TStringList TmpValues;
				// The INI section for this property type is picked from `IniNames` by its enum
				// value.
				string sect = Unit.IniNames[ (int) PropType ];
				TStrings pList;
				pList = GetPropListByType ( PropType );
				if ( pList != null ) 
				{
					TmpValues = new TStringList (  );
					TStrings SL = new TStringList (  );
					
					bool found;
					int lIndex, sCount;
					MemIni.TsiMemIniFile memIni = new MemIni.TsiMemIniFile(AFileName);
					try {
						// Errors in this block are swallowed unless `FRaiseExc` is set, so changes
						// made before a failure stay in the list and in `FLangNames`.
						try {
						// When OPTIONS has no DELIMITER key, "~!@#" separates the language fields
						// in the values.
						string DELIMIT = memIni.ReadString ( "OPTIONS", "DELIMITER", "~!@#" );
						
						fileLangIndex = 0;
						found = false;
						// find the language
						do  {
							// Probes `Language_1`, `Language_2` and so on until an empty name or
							// an exact, case-sensitive match. `fileLangIndex` ends at the match's
							// one-based column in the file.
							fileLangIndex++;
							Str = memIni.ReadString ( "Language names - for internal use only!", "Language_" + Borland.Vcl.SysUtils.Unit.IntToStr ( fileLangIndex ), "" );
							if ( string.Equals(Str, LangName) )
								found = true;
						}  while ( ( !string.IsNullOrEmpty(Str) ) &&  (!found) ) ;
						
						if ( !found ) {
							// With `FRaiseExc` set this throw reaches the catch below and is
							// rethrown; otherwise the method just returns, and the finally still
							// frees the objects.
							if ( FRaiseExc ) throw new System.Exception ( LangName + " not found in " + AFileName );
							return;
						}
						
						lIndex = FLangNames.IndexOf(LangName);
						if ( lIndex == -1 ) {
							FNumLang ++;
							FLangNames.Add ( LangName );
							// The Strings list's caches take a field for it, as NumOfLanguages
							// gives them at run time.
							UpdateStrCollections ( );
							// A new language is the last one, FNumLang after the increment; an
							// existing language maps from its zero-based index to its one-based
							// number.
							lIndex = FNumLang;
	
						} else  lIndex ++;
						
						// Keys and values are read as two lists and paired by index `i`, so both
						// must come back in the same order.
						memIni.ReadSection ( sect, SL );
						memIni.ReadSectionValues ( sect, TmpValues );
							j = 0;
							sCount = SL.Count - 1;
							for (i = j; i <= sCount; i++)
							{
								Str = SL.get_Strings ( i );
								
								// Only keys that start with the owner's class name and a dot are
								// taken; keys for other forms are skipped.
								if ( Borland.Delphi.System.Unit.Pos ( Borland.Delphi.System.TObjectHelper.ClassName ( TComponentHelper.get_Owner ( this ) ) + ".", Str ) == 1 ) { 
									// joker code !!! - begin
									if ( PropType == TStringsType.stCollections || PropType == TStringsType.stListView_TreeView_Items) {
											// In collection and list or tree item keys, every '-'
											// becomes '[' and every '+' becomes ']'.
											Str = Unit.ReplaceStr ( Str, "-", "[", false );
											Str = Unit.ReplaceStr ( Str, "+", "]", false );
									}
									// joker code !!! - end
									AStr = TmpValues.get_Strings ( i );
									// Drops the first `fileLangIndex - 1` delimited fields, then
									// cuts from the next delimiter on. For column 3, two leading
									// fields go and the third remains.
									for (j = 0; j <= fileLangIndex - 2; j++)
									{
										Poz = Borland.Delphi.System.Unit.Pos ( DELIMIT, AStr );
										if ( Poz > 0 ) Borland.Delphi.System.Unit.Delete ( ref AStr, 1, Poz + DELIMIT.Length - 1 );
									}
									Poz = Borland.Delphi.System.Unit.Pos ( DELIMIT, AStr );
									if ( Poz > 0 ) Borland.Delphi.System.Unit.Delete ( ref AStr, Poz, 0xFFFF );
									int prefixStart = 1;
									string ownerPrefix = Borland.Delphi.System.TObjectHelper.ClassName ( TComponentHelper.get_Owner ( this ) ) + ".";
									// The owner prefix is removed so the key matches IDs as stored
									// in the list.
									Borland.Delphi.System.Unit.Delete ( ref Str, prefixStart, ownerPrefix.Length );
									
									// search the id of pList
									found = false;
									for (j = 0; j <= pList.Count - 1; j++)
									{
										// An entry matches when it begins with the ID immediately
										// followed by `FLangDelim`; the comparison is
										// case-sensitive.
										if ( Borland.Delphi.System.Unit.Pos ( Str + ((char)FLangDelim).ToString(), pList.get_Strings ( j ) ) == 1) { found = true; break; }
									}
									
									// An existing ID gets its field `lIndex` replaced; an unknown
									// ID becomes a new entry built by `BuildStringByOne` with the
									// text in field `lIndex`.
									if ( found == true ) // ID already exists
									  //Move string from TmpValues to FStrings (to the langIndex position)
									  ReplaceStringValue ( pList, AStr, Str, lIndex ) ;
									else   //ID doesn't exist
									    pList.Add ( Str + ((char)FLangDelim).ToString() + BuildStringByOne(AStr, lIndex) );
								}
							}
							
						// As in `MergeFromFile`, the refresh is skipped while a bulk loader holds
						// `FDontChange`.
						if ( FDontChange == false )
						{
							pList = GetPropListByType ( PropType );
							if ( pList != null ) DelOldNames ( pList, PropType );
							if ( PropType == TStringsType.stStrings)
								UpdateStrCollections ( );
							ChangeLanguage ( );
						}
						} catch ( Exception ) { if ( FRaiseExc ) throw; }
					}
					finally { memIni.Free () ; 
						
						SL.Free () ;
						TmpValues.Free () ; 
					}
				}
			  }
			}
		}
		/// <summary>
		/// Extended-translation counterpart of `LoadLanguageByProp`, reading the "Extended" section
		/// into `FExtendedTranslations` items rather than a property list.
		/// </summary>
		public virtual void LoadLanguageByExt ( [System.Runtime.InteropServices.In] string AFileName, [System.Runtime.InteropServices.In] string LangName )
		{
		  if ( Borland.Vcl.SysUtils.Unit.FileExists ( AFileName ) ) 
		  {
			if ( !string.IsNullOrEmpty(LangName) )
			{
				int Poz, i, fileLangIndex, j, langIndex;
				string Str, AStr;
				string DELIMIT;
				string sct;
				sct = "Extended";
				TsiExtendedItem exItem;
				TStringList SL;
				TStringList TmpValues;
				TmpValues = new TStringList ();
				SL = new TStringList (  );
				MemIni.TsiMemIniFile memIni = new MemIni.TsiMemIniFile(AFileName);
				try {
					try {
						DELIMIT = memIni.ReadString ( "OPTIONS", "DELIMITER", "~!@#" );
						
						fileLangIndex = 0;
						bool found;
						found = false;
						// find the language
						do  {
							fileLangIndex++;
							Str = memIni.ReadString ( "Language names - for internal use only!", "Language_" + Borland.Vcl.SysUtils.Unit.IntToStr ( fileLangIndex ), "" );
							if ( string.Equals(Str, LangName) )
								found = true;
						}  while ( ( !string.IsNullOrEmpty(Str) ) &&  (!found) ) ;
						
						if ( !found ) {
							if ( FRaiseExc ) throw new System.Exception ( LangName + " not found in " + AFileName );
							return;
						}
						
						// A new language is appended as number `FNumLang`; an existing one maps
						// its zero-based index to a one-based number.
						langIndex  = FLangNames.IndexOf(LangName);
						if ( langIndex == -1 ) {
							FNumLang ++;
							FLangNames.Add ( LangName );
							langIndex  = FNumLang;
						} else   langIndex ++;
						memIni.ReadSection ( sct, SL );
						memIni.ReadSectionValues ( sct, TmpValues );
							j = 0;
							int sCount = SL.Count - 1;
							for (i = j; i <= sCount; i++)
							{
								Str = SL.get_Strings ( i );
								// Besides the owner-prefix test, a key is skipped when the first
								// "_TypeKind" in it occupies its last nine characters.
								if ( Borland.Delphi.System.Unit.Pos ( Borland.Delphi.System.TObjectHelper.ClassName ( TComponentHelper.get_Owner ( this ) ) + ".", Str ) == 1) if ( Borland.Delphi.System.Unit.Pos ( "_TypeKind", Str ) != Str.Length - 9 + 1 ) {
									AStr = TmpValues.get_Strings ( i );
									for (j = 0; j <= fileLangIndex - 2; j++)
									{
										Poz = Borland.Delphi.System.Unit.Pos ( DELIMIT, AStr );
										if ( Poz > 0 ) Borland.Delphi.System.Unit.Delete ( ref AStr, 1, Poz + DELIMIT.Length - 1 );
									}
									Poz = Borland.Delphi.System.Unit.Pos ( DELIMIT, AStr );
									if ( Poz > 0 ) Borland.Delphi.System.Unit.Delete ( ref AStr, Poz, 0xFFFF );
									int prefixStart = 1;
									string ownerPrefix = Borland.Delphi.System.TObjectHelper.ClassName ( TComponentHelper.get_Owner ( this ) ) + ".";
									Borland.Delphi.System.Unit.Delete ( ref Str, prefixStart, ownerPrefix.Length );
									// Items are looked up by the stripped key; a new item gets its
									// property type from `GetPropTypeByPath` on that key.
									exItem = FExtendedTranslations.Find ( Str );
									if ( exItem == null ) {
										exItem = FExtendedTranslations.Add ();
										exItem.Identifier = Str;
										exItem.Values = BuildStringByOne(AStr, langIndex);
										exItem.PropertyType = GetPropTypeByPath ( exItem.Identifier );
									} else {
										// Rebuilds `Values` with `FNumLang` fields. For example,
										// with 3 languages and `langIndex` 2, it holds
										// `ExtractField` 1, the new text, then `ExtractField` 3,
										// each closed by `FLangDelim`.
										Str = exItem.Values;
										exItem.Values = "";
										
										int jCount = FNumLang;
										for (j = 1; j <= jCount; j++)
										{
											if ( j == langIndex )
											    exItem.Values = exItem.Values + AStr + ((char)FLangDelim).ToString() ;
											else exItem.Values = exItem.Values + Unit.ExtractField ( j, Str, ((char)FLangDelim).ToString() ) + ((char)FLangDelim).ToString() ;
										}
									}
								}
							}
						// Only a language switch is needed here; the string collections are not
						// touched by extended items.
						if ( FDontChange == false ) ChangeLanguage ( );
					}  catch ( Exception ) { if ( FRaiseExc ) throw; }
				}
				finally { memIni.Free (); 
						
						SL.Free () ;
						TmpValues.Free () ; 
				}
			}
		  }
		}
		/// <summary>
		/// Loads one language for every property type and then for the extended items, switching
		/// the display once at the end.
		/// </summary>
		public virtual void LoadLanguage ( [System.Runtime.InteropServices.In] string AFileName, [System.Runtime.InteropServices.In] string LangName )
		{
			FDontChange = true ;
			TStringsType FPropType = TStringsType.stCaptions;
			TStrings pList;
			try {
			do {
				LoadLanguageByProp ( FPropType, AFileName, LangName );
				pList = GetPropListByType ( FPropType );
				if ( pList != null ) DelOldNames ( pList, FPropType );
				FPropType = ( TStringsType ) ( ( byte ) FPropType + 1 ) ; 
			} while ( FPropType != ( TStringsType )StringsTypeCount );
			LoadLanguageByExt ( AFileName, LangName ) ;
			UpdateStrCollections ( );
			
			ChangeLanguage ( );
			} finally {
			// `FDontChange` is cleared even when a load throws, but it is set to false rather than
			// to its earlier value; after an exception `ChangeLanguage` has not run.
			FDontChange = false ;
			}
		}
		public void LoadExtendedFromFile ( [System.Runtime.InteropServices.In] string FileName, [System.Runtime.InteropServices.In] bool CanRewrite )
		{
			if ( Borland.Vcl.SysUtils.Unit.FileExists ( FileName ) ) { 
				// A missing file is ignored; an existing one is opened read-only and always freed.
				TFileStream fs = new TFileStream ( FileName, Borland.Vcl.SysUtils.Unit.fmOpenRead);
				try {
					LoadExtendedFromStream ( fs, CanRewrite );
				} finally { 
				fs.Free ();
				}
			}
			return;
		}
		public void SaveAllToBinaryFile ( [System.Runtime.InteropServices.In] string FileName )
		{
			TSIBFileManager sibMgr;
			// The manager is created for this file name with the default `SettingKind`, then given
			// this component and written to the file.
			sibMgr = new TSIBFileManager ( FileName, default ( SettingKind ) );
			try {
				sibMgr.Add ( this );
			 
				sibMgr.SaveToFile ( FileName );
			} finally { 
			sibMgr.Free ();
			}
			
			return;
		}
		public void SaveExtendedToFile ( [System.Runtime.InteropServices.In] string FileName, [System.Runtime.InteropServices.In] string Delimiter )
		{
			TFileStream fs;
			if ( Borland.Vcl.SysUtils.Unit.FileExists ( FileName ) ) { 
				// An existing file is opened for reading and writing: SaveExtendedToStream merges
				// into its text, then empties it before writing the result.
				fs = new TFileStream ( FileName, Borland.Vcl.SysUtils.Unit.fmOpenReadWrite); 
			} else { 
				// A missing file is created with `fmCreate`.
				fs = new TFileStream ( FileName, Borland.Vcl.Classes.Unit.fmCreate); 
			}
			
			try {
				SaveExtendedToStream ( fs, Delimiter );
			} finally { 
			fs.Free ();
			}
			return;
		}
		public string GetText ( [System.Runtime.InteropServices.In] string TextID )
		{
			// The third argument is true only when `FTranslateType` is `ttGetDefault`. When
			// `UsedInCPP` is set, escape sequences in the result are converted.
			string Result = GetTextFrom(FStrings, TextID, FTranslateType == TTranslateType.ttGetDefault);
			if ( UsedInCPP ) Result = Unit.StrEscapedToString ( Result );
			return Result;
		}
		public string GetTextOrDefault ( [System.Runtime.InteropServices.In] string TextID )
		{
			string Result;
			int actIndex;
			// Tries the active language first, then `FDefaultLanguage` by swapping `FActLang` for
			// one call. Last of all it asks `GetTextFrom` with the default flag, and `FActLang` is
			// restored after.
			if ( FUseDefaultLanguage ) {
				Result = GetText ( TextID );
				if ( string.IsNullOrEmpty ( Result ) ) {
					actIndex = FActLang; FActLang = FDefaultLanguage;
					Result = GetText ( TextID );
					if ( string.IsNullOrEmpty ( Result ) ) Result = GetTextFrom ( FStrings, TextID, true );
					
					FActLang = actIndex;
				}
			}
			else {
				// Without the default-language option, the text comes from the call with the
				// default flag set.
				Result = GetTextFrom ( FStrings, TextID, true );
				if ( UsedInCPP ) Result = Unit.StrEscapedToString ( Result );
			}
			return Result;
		}

		
		public string GetTextW ( [System.Runtime.InteropServices.In] string TextID )
		{
			Borland.Delphi.System.AnsiString ansiStr;
			// A null result becomes empty; its characters are taken as bytes and decoded with the
			// code page of `CurrentCharset`.
			ansiStr.Data = Borland.Delphi.System.Unit.BytesOf ( GetText ( TextID ) ?? "" );
			return Unit.AnsiStringToWideStringCP ( ansiStr, CurrentCharset );
		}
		public string GetTextOrDefaultW ( [System.Runtime.InteropServices.In] string TextID )
		{
			Borland.Delphi.System.AnsiString ansiStr;
			ansiStr.Data = Borland.Delphi.System.Unit.BytesOf ( GetTextOrDefault ( TextID ) ?? "" );
			return Unit.AnsiStringToWideStringCP ( ansiStr, CurrentCharset );
		}
		public string GetTextOrDefined ( [System.Runtime.InteropServices.In] string TextID, [System.Runtime.InteropServices.In] int ADefined )
		{
			int actIndex;
			
			// Falls back only when the active text is empty and `ADefined` is a valid one-based
			// language (1 to `FNumLang`); otherwise the first result is returned as is.
			string Result = GetText ( TextID );
			if ( string.IsNullOrEmpty ( Result ) )
				if ( ADefined >= 1 && ADefined <= FNumLang ) 
				{
					actIndex = FActLang;
					FActLang = ADefined;
					Result = GetText ( TextID );
					FActLang = actIndex;
				}
			return Result;
		}
		public string GetTextOrDefinedW ( [System.Runtime.InteropServices.In] string TextID, [System.Runtime.InteropServices.In] int ADefined )
		{
			int actIndex;
			
			string Result = GetTextW ( TextID );
			if ( string.IsNullOrEmpty ( Result ) )
				if ( ADefined >= 1 && ADefined <= FNumLang ) 
				{
					actIndex = FActLang;
					FActLang = ADefined;
					Result = GetTextW ( TextID );
					FActLang = actIndex;
				}
			return Result;
		}
		public string GetTextbyInt ( int ID )
		{
			// The numeric ID is looked up as its decimal text, so `GetTextbyInt(12)` reads ID
			// "12".
			return GetText ( Borland.Vcl.SysUtils.Unit.IntToStr ( ID ) );
		}
		/// <summary>
		/// Replaces or adds the ID in `FStrings` and mirrors it into `FStringsColl`. Returns false
		/// on any exception, even if `FStrings` was already changed.
		/// </summary>
		public bool AddString 
		( 
		[System.Runtime.InteropServices.In] string TextID,
		[System.Runtime.InteropServices.In] params string[] AStrings )
		{
			int i;
			bool Result;
			try {
				// remove the string ID if it already exists
				int iCount = FStrings.Count - 1;
				for (i = 0; i <= iCount; i++)
				{
					// Only the first entry starting with the ID and `FLangDelim` is removed; the
					// match is case-sensitive.
					if ( Borland.Delphi.System.Unit.Pos ( TextID + ((char)FLangDelim).ToString(), FStrings.get_Strings ( i ) ) == 1) { 
						FStrings.Delete ( i );
						break;
					}
				}
				
				// add the id in FStrings list
				string sw = TextID + ((char)FLangDelim).ToString();
				int valuesLast = (AStrings != null ? AStrings.Length : 0) - 1;
				for (i = 0; i <= valuesLast; i++)
				{
					// Values beyond `FNumLang` are ignored.
					if ( i+1 > FNumLang) break;
					if ( FStoreAsUTF8 )
					{
						Borland.Delphi.System.AnsiString ansiStr;
						ansiStr.Data = Borland.Delphi.System.Unit.BytesOf ( AStrings[ i ] ?? "" );
						// With `FStoreAsUTF8` set, each value is converted using the charset of
						// its own language (`i + 1`).
						sw = sw + Unit.siAnsiToUTF8 ( ansiStr, (byte) GetCharsetForLanguage ( i + 1 ) ) + ((char)FLangDelim).ToString();
					}
					else
						sw = sw + AStrings[ i ] + ((char)FLangDelim).ToString();
				}
				
				// Pads to one closed field per language: this loop runs `FNumLang` minus the value
				// count times. With 3 languages and one value "a", `sw` becomes ID, delim, a,
				// delim, then two more delimiters.
				int padLast = FNumLang - 2;
				for (i = (AStrings != null ? AStrings.Length : 0) - 1; i <= padLast; i++)
				{
					sw = sw + ((char)FLangDelim).ToString() ;
				}
				FStrings.Add ( sw );
				
				// verify if the text id already exists in the sw collection
				int collLast = FStringsColl.Count - 1;
				for (i = 0; i <= collLast; i++)
				{
					// The collection is searched with `siCompareText`, while the `FStrings`
					// removal above used a case-sensitive prefix.
					if ( Unit.siCompareText ( FStringsColl[i].ID, TextID ) == 0) {
						Borland.Delphi.System.Unit.Delete ( ref sw, 1, TextID.Length + 1 );
						// After the ID and its delimiter are cut, each `FLangDelim` becomes a line
						// break, giving one line per language.
						sw = Unit.ReplaceStr ( sw, ((char)FLangDelim).ToString(), "\r\n", true );
						FStringsColl[i].Values.Text = sw;
						Result = true;
						return Result;
					}
				}
				TsiStringsCollectionItem scItem;
				scItem = FStringsColl.Add ();
				scItem.ID = TextID;
				Borland.Delphi.System.Unit.Delete ( ref sw, 1, TextID.Length + 1 );
				sw = Unit.ReplaceStr ( sw, ((char)FLangDelim).ToString(), "\r\n", true );
				scItem.Values.Text = sw;
				// Only a newly added item triggers a sort; updating an existing item returns
				// before this point.
				FStringsColl.Sort ();
			} catch ( Exception ) {
				Result = false;
				return Result; } 
			
			Result = true;
			return Result;
		}

		/// <summary>
		/// Removes the first `FStrings` entry starting with the ID and `FLangDelim`, and returns
		/// whether one was found. `FStringsColl` is not changed here.
		/// </summary>
		public bool DeleteString ( [System.Runtime.InteropServices.In] string TextID )
		{
			int i;
			bool Result = false;
			for (i = 0; i <= FStrings.Count - 1; i++)
			{
				if ( Borland.Delphi.System.Unit.Pos ( TextID + ((char)FLangDelim).ToString(), FStrings.get_Strings ( i ) ) == 1) { 
					FStrings.Delete ( i );
					Result = true;
					break;
				}
			}
			return Result;
		}
	}
}
