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
