using raltaLia;

// Placeholder until the translation editor issue brings siTransEditor and ExcludedEditor into the
// build (that issue deletes this file): TsiLangRT's EditProperty/EditAll/EditExtended call
// TransEditorDlg, and siDialog and siTransEditor's unit header name both namespaces.
namespace ExcludedEditor
{
}

namespace siTransEditor
{
    public static partial class Unit
    {
        /// <summary>The editor is not in the build yet: opening it fails.</summary>
        public static bool TransEditorDlg(TsiCustomLang AComp, TStringsType AProperty, int AStartIndex, TShowFlags AFlags, object AProjectSettings)
        {
            throw new System.NotSupportedException("The translation editor is not in the build yet");
        }
    }
}
