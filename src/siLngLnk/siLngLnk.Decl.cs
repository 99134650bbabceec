using raltaLia;

namespace siLngLnk
{
    /// <summary>
    /// The declaration part of TsiLangLinked: the linked container and the factory singleton.
    /// </summary>
    public partial class TsiLangLinked
    {
        internal TsiCustomLang FCommonContainer;

        public partial class LinkedComponentFactory
        {
            public static LinkedComponentFactory linkedComponentSingleton;
        }
    }
}
