/*
 * Holds the combo's links to a translation component or a dispatcher, and its language infos. It
 * also holds the class-reference singleton that Unit.siLangCombo registers for streaming.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi.System;
using raltaLia;

namespace siLangCombo
{
    /// <summary>
    /// The declaration part of TsiLangCombo: its links, the language infos and the factory
    /// singleton.
    /// </summary>
    public partial class TsiLangCombo
    {
        internal TsiCustomLang FsiLang;
        internal TsiLangDispatcher FsiLangDispatcher;
        internal TLanguageInfos FLanguageInfos;
        private bool Disposed_;

        [ComVisible(false), System.CLSCompliant(false)]
        public class LangComboFactory : ClassReference
        {
            public static LangComboFactory langComboSingleton;

            /// <summary>
            /// Creates the singleton, then runs TsiLangCombo's class constructor, so the combo's
            /// static setup is done before the reference is registered.
            /// </summary>
            static LangComboFactory()
            {
                langComboSingleton = new LangComboFactory();
                RuntimeHelpers.RunClassConstructor(typeof(TsiLangCombo).TypeHandle);
            }

            public LangComboFactory()
            {
                FInstanceTypeHandle = typeof(TsiLangCombo).TypeHandle;
            }
        }
    }
}
