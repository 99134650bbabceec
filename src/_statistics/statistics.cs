/*
 * Declares two collections of statistics records. One holds per-language counts of empty items,
 * non-empty items and words, and the other holds per-translation counts of words to translate,
 * translated items and words in the translation. Each record is a TCollectionItem whose properties
 * just read and write their backing fields. Each collection wraps TCollection with a typed Add and
 * an Items indexer that cast the base results.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Vcl.Classes;

namespace _statistics {

	public partial class TLanguageStats : TCollectionItem {
		internal int FNonEmptyItems;
		internal int FEmptyItems;
		internal int FWordsCount;
		internal string FName;
    
		/// <summary>
		/// Passing the collection to the base constructor adds the new record to it; all counts
		/// start at zero and the name starts empty.
		/// </summary>
		public TLanguageStats(TCollection Col) : base(Col) {
			FNonEmptyItems = 0;
			FEmptyItems = 0;
			FWordsCount = 0;
			FName = "";
		}
    
		[Browsable(true)]
		public string Name {
			get { return FName; }
			set { FName = value; }
		}
		/// <summary>
		/// DefaultValue(0) matches the zero the constructor assigns.
		/// </summary>
		[Browsable(true)]
		[DefaultValue((int)(0))]
		public int NonEmptyItems {
			get { return FNonEmptyItems; }
			set { FNonEmptyItems = value; }
		}
		[Browsable(true)]
		[DefaultValue((int)(0))]
		public int EmptyItems {
			get { return FEmptyItems; }
			set { FEmptyItems = value; }
		}
		[Browsable(true)]
		[DefaultValue((int)(0))]
		public int WordsCount {
			get { return FWordsCount; }
			set { FWordsCount = value; }
		}
  
	}
  
	public class TLanguageStatsList : TCollection {
		internal TLanguageStats GetItems(int Index) {
			return base.get_Items(Index) as TLanguageStats;
		}
    
		internal void SetItems(int Index, TLanguageStats Value) {
			base.set_Items(Index, Value);
		}
		/// <summary>
		/// The factory handed to TCollection decides which class base.Add creates, and Add below
		/// casts that result to TLanguageStats.
		/// </summary>
		public TLanguageStatsList() : base(TLanguageStats.LanguageStatsFactory.languageStatsSingleton) {}

		public TLanguageStats Add() {
			return base.Add() as TLanguageStats;
		}
    
		[IndexerName("Items")]
		[Browsable(false)]
		public TLanguageStats this[int Index] {
			get { return GetItems(Index); }
			set { SetItems(Index, value); }
		}
  
	}
	public partial class TTranslationInfo : TCollectionItem {
		internal int FWordsToTranslate;
		internal int FTranslatedCount;
		internal int FWordsInTranslation;
		internal string FName;
    
		/// <summary>
		/// Joins the given collection with zeroed counts and an empty name, like TLanguageStats.
		/// </summary>
		public TTranslationInfo(TCollection Col) : base(Col) {
			FName = "";
			FTranslatedCount = 0;
			FWordsToTranslate = 0;
			FWordsInTranslation = 0;
		}
    
		[Browsable(true)]
		public string Name {
			get { return FName; }
			set { FName = value; }
		}
		[Browsable(true)]
		[DefaultValue((int)(0))]
		public int TranslatedCount {
			get { return FTranslatedCount; }
			set { FTranslatedCount = value; }
		}
		[Browsable(true)]
		[DefaultValue((int)(0))]
		public int WordsInTranslation {
			get { return FWordsInTranslation; }
			set { FWordsInTranslation = value; }
		}
		[Browsable(true)]
		[DefaultValue((int)(0))]
		public int WordsToTranslate {
			get { return FWordsToTranslate; }
			set { FWordsToTranslate = value; }
		}
  
	}
  
	public class TTranslationInfos : TCollection {
		internal TTranslationInfo GetItems(int Index) {
			return base.get_Items(Index) as TTranslationInfo;
		}
    
		internal void SetItems(int Index, TTranslationInfo Value) {
			base.set_Items(Index, Value);
		}
		/// <summary>
		/// Built with the TTranslationInfo factory so that Add yields TTranslationInfo records.
		/// </summary>
		public TTranslationInfos() : base(TTranslationInfo.TranslationInfoFactory.translationInfoSingleton) {}

		public TTranslationInfo Add() {
			return base.Add() as TTranslationInfo;
		}
    
		[IndexerName("Items")]
		[Browsable(false)]
		public TTranslationInfo this[int Index] {
			get { return GetItems(Index); }
			set { SetItems(Index, value); }
		}
  
	}
}
