namespace _WidthsTooltip
{
    /// <summary>
    /// The declaration part of TfrmWidthsTooltip: the embedded TsiLangLinked holding its UI texts.
    /// </summary>
    public partial class TfrmWidthsTooltip
    {
        public siLngLnk.TsiLangLinked siLangLinked1;
    }
}
