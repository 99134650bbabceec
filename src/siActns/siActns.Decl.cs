using raltaLia;

namespace siActns
{
    /// <summary>The declaration part of TsiLangAction: its two links, of which one at most is set.</summary>
    public partial class TsiLangAction
    {
        internal TsiCustomLang FsiLang;
        internal TsiLangDispatcher FsiLangDispatcher;
    }
}

namespace siActns
{
    public partial class TsiLangChangeLanguage
    {
        /// <summary>class of TsiLangChangeLanguage, as sireg registers the action.</summary>
        public class ChangeLanguageActionFactory : Borland.Vcl.Classes.TBasicAction.BasicActionRef
        {
            public static ChangeLanguageActionFactory changeLanguageActionSingleton = new ChangeLanguageActionFactory();

            public ChangeLanguageActionFactory()
            {
                FInstanceTypeHandle = typeof(TsiLangChangeLanguage).TypeHandle;
            }
        }
    }
}
