using System.Runtime.CompilerServices;
using Borland.Vcl.Classes;

namespace _statistics
{
    /// <summary>
    /// The declaration part of TTranslationsStats: its counters, names and the two owned lists.
    /// </summary>
    public partial class TTranslationsStats
    {
        internal int FLanguages;
        internal string FLangNames;
        internal int FProperties;
        internal string FPropNames;
        internal int FStdItems;
        internal int FEmptyStd;
        internal int FTranslatedStd;
        internal int FPartialSdt;
        internal int FExtItems;
        internal int FTranslatedExt;
        internal int FPartialExt;
        internal int FEmptyExt;
        internal TLanguageStatsList FLanguageStats;
        internal TTranslationInfos FTranslationInfos;
        protected internal bool Disposed_;

        public partial class StatsClass
        {
            public static StatsClass statsPrototype;
        }
    }

    public partial class TLanguageStats
    {
        public class LanguageStatsFactory : TCollectionItem.CollectionItemClass
        {
            public static LanguageStatsFactory languageStatsSingleton = new LanguageStatsFactory();

            public LanguageStatsFactory() => FInstanceTypeHandle = typeof(TLanguageStats).TypeHandle;

            public override object CreateInstance(TCollection Collection) => new TLanguageStats(Collection);
        }
    }

    public partial class TTranslationInfo
    {
        public class TranslationInfoFactory : TCollectionItem.CollectionItemClass
        {
            public static TranslationInfoFactory translationInfoSingleton = new TranslationInfoFactory();

            public TranslationInfoFactory() => FInstanceTypeHandle = typeof(TTranslationInfo).TypeHandle;

            public override object CreateInstance(TCollection Collection) => new TTranslationInfo(Collection);
        }
    }

    public partial class Unit
    {
        /// <summary>
        /// Number of words in a translation: runs of characters between blanks (spaces, tabs, line
        /// breaks) and the punctuation marks , . ; : ! ? ( ) ". Example: "Save &amp;all, then quit."
        /// gives 4; an empty or blank text gives 0.
        /// </summary>
        internal static int WordCount(string S)
        {
            int Result = 0;
            bool InWord = false;
            foreach (char C in S ?? "") {
                bool Delim = char.IsWhiteSpace(C) || " ,.;:!?()\"".IndexOf(C) >= 0;
                if (!Delim && !InWord)
                    Result = Result + 1;
                InWord = !Delim;
            }
            return Result;
        }
    }
}
