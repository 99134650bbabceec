using raltaLia;

namespace siDialog
{
    /// <summary>The declaration part of the picture dialogs: the language component they take their texts from.</summary>
    public partial class TsiOpenPictureDialog
    {
        internal TsiCustomLang FsiCustomLang;
    }

    public partial class TsiSavePictureDialog
    {
        internal TsiCustomLang FsiCustomLang;
    }
}
