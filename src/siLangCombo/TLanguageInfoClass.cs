/*
 * Alias type whose GetOriginalType reports TLanguageInfo's nested LanguageInfoFactory as the type
 * it stands for.
 */
using System;
using Borland.Delphi.System;

namespace siLangCombo
{
    public class TLanguageInfoClass : TAliasTypeBase
    {
        public TLanguageInfoClass()
        {
        }

        public Type GetOriginalType()
        {
            return typeof(TLanguageInfo.LanguageInfoFactory);
        }
    }
}
