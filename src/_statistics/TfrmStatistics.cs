/*
 * Fills a statistics dialog from a TTranslationsStats object that must be assigned before the form
 * is shown. FormShow formats the overall counts into labels and progress bars for standard items,
 * extended items and their totals. It then fills the language and translation combo boxes and
 * calls their change handlers directly to show the first entry. Those two handlers show
 * per-language counts and per-translation counts for the selected combo index. If nothing is
 * selected, they show zeros.
 */
namespace _statistics {
    using Borland.Vcl;
    using Borland.Vcl.Controls;
    using Borland.Vcl.ExtCtrls;
    using Borland.Vcl.Forms;
    using Borland.Vcl.StdCtrls;
    using Borland.Vcl.ComCtrls;

    public class TfrmStatistics : TForm {
        // progress bar message that sets the bar colour
        private const uint PBM_SETBARCOLOR = 0x0409;
        private const int RedColor = 0x0000FF;

        public Borland.Vcl.StdCtrls.TButton Button1;
        public Borland.Vcl.StdCtrls.TLabel Label1;
        public Borland.Vcl.ExtCtrls.TBevel Bevel1;
        public Borland.Vcl.StdCtrls.TLabel labLanguages;
        public Borland.Vcl.StdCtrls.TLabel labHandled;
        public Borland.Vcl.StdCtrls.TLabel labStandard;
        public Borland.Vcl.StdCtrls.TLabel labExtended;
        public Borland.Vcl.StdCtrls.TLabel labTranslatedStd;
        public Borland.Vcl.ComCtrls.TProgressBar pbStandard;
        public Borland.Vcl.ComCtrls.TProgressBar pbExtended;
        public Borland.Vcl.StdCtrls.TLabel labTranslatedExt;
        public Borland.Vcl.StdCtrls.TLabel labTotal;
        public Borland.Vcl.ComCtrls.TProgressBar pbTotal;
        public Borland.Vcl.StdCtrls.TLabel labTranslatedTotal;
        public Borland.Vcl.ExtCtrls.TBevel Bevel2;
        public Borland.Vcl.StdCtrls.TLabel Label10;
        public Borland.Vcl.StdCtrls.TLabel Label11;
        public Borland.Vcl.StdCtrls.TComboBox cbLanguages;
        public Borland.Vcl.StdCtrls.TLabel labNonEmpty;
        public Borland.Vcl.StdCtrls.TLabel labEmpty;
        public Borland.Vcl.ComCtrls.TProgressBar pbEmpty;
        public Borland.Vcl.StdCtrls.TLabel labWordCount;
        public Borland.Vcl.StdCtrls.TLabel Label15;
        public Borland.Vcl.ExtCtrls.TBevel Bevel3;
        public Borland.Vcl.StdCtrls.TComboBox cbTranslations;
        public Borland.Vcl.StdCtrls.TLabel Label16;
        public Borland.Vcl.StdCtrls.TLabel labPartialStd;
        public Borland.Vcl.ComCtrls.TProgressBar pbPartialStd;
        public Borland.Vcl.StdCtrls.TLabel labPartialExt;
        public Borland.Vcl.ComCtrls.TProgressBar pbPartialExt;
        public Borland.Vcl.StdCtrls.TLabel labTransTranslatedItems;
        public Borland.Vcl.ComCtrls.TProgressBar pbTranslation;
        public Borland.Vcl.StdCtrls.TLabel labTransTranslatedWords;
        public Borland.Vcl.StdCtrls.TLabel labTransRemainingWords;
        public Borland.Vcl.ExtCtrls.TBevel Bevel4;
        public Borland.Vcl.StdCtrls.TLabel labEmptyStd;
        public Borland.Vcl.ComCtrls.TProgressBar pbEmptyStd;
        public Borland.Vcl.ComCtrls.TProgressBar pbEmptyExt;
        public Borland.Vcl.StdCtrls.TLabel labEmptyExt;
        public Borland.Vcl.StdCtrls.TEdit edLanguages;
        public Borland.Vcl.StdCtrls.TEdit edProperties;
        /// <summary>
        /// Source of every figure on the form: FormShow and both change handlers read from it, so
        /// it must be set before the form is shown.
        /// </summary>
        public TTranslationsStats TranslationsStats;

        /// <summary>
        /// The empty-item bars are recoloured first, then each label and bar is filled from the
        /// statistics, and the two combo boxes are filled and synced last.
        /// </summary>
        public void FormShow(object Sender) {
            int i;

            // empty items are shown in red
            pbEmpty.Perform(PBM_SETBARCOLOR, 0, RedColor);
            pbEmptyStd.Perform(PBM_SETBARCOLOR, 0, RedColor);
            pbEmptyExt.Perform(PBM_SETBARCOLOR, 0, RedColor);

            // The label's own caption is the format string, so its design-time text must hold
            // placeholders matching the arguments, and after this call the caption no longer holds
            // those placeholders.
            labLanguages.Caption = Borland.Vcl.SysUtils.Unit.Format(labLanguages.Caption, new object[] {
                            TranslationsStats.Languages});
            edLanguages.Text = TranslationsStats.LangNames;
            labHandled.Caption = Borland.Vcl.SysUtils.Unit.Format(labHandled.Caption, new object[] {
                            TranslationsStats.Properties});
            edProperties.Text = TranslationsStats.PropNames;

            // standard items
            labStandard.Caption = Borland.Vcl.SysUtils.Unit.Format(labStandard.Caption, new object[] {
                            TranslationsStats.StdItems});
            // Each bar's Max is its group's item total and its Position is the count, so for 200
            // standard items with 50 translated the bar is one quarter full.
            pbStandard.Max = TranslationsStats.StdItems;
            pbStandard.Position = TranslationsStats.TranslatedStd;
            // These labels take two arguments, the count and Unit.GetPercent of that count against
            // the group total, so their captions need two matching placeholders.
            labTranslatedStd.Caption = Borland.Vcl.SysUtils.Unit.Format(labTranslatedStd.Caption, new object[] {
                            TranslationsStats.TranslatedStd,
                            Unit.GetPercent(TranslationsStats.TranslatedStd, TranslationsStats.StdItems)});
            pbPartialStd.Max = TranslationsStats.StdItems;
            // The partial count comes from the PartialSdt member, paired with StdItems as its
            // total.
            pbPartialStd.Position = TranslationsStats.PartialSdt;
            labPartialStd.Caption = Borland.Vcl.SysUtils.Unit.Format(labPartialStd.Caption, new object[] {
                            TranslationsStats.PartialSdt,
                            Unit.GetPercent(TranslationsStats.PartialSdt, TranslationsStats.StdItems)});
            pbEmptyStd.Max = TranslationsStats.StdItems;
            pbEmptyStd.Position = TranslationsStats.EmptyStd;
            labEmptyStd.Caption = Borland.Vcl.SysUtils.Unit.Format(labEmptyStd.Caption, new object[] {
                            TranslationsStats.EmptyStd,
                            Unit.GetPercent(TranslationsStats.EmptyStd, TranslationsStats.StdItems)});

            // extended items
            labExtended.Caption = Borland.Vcl.SysUtils.Unit.Format(labExtended.Caption, new object[] {
                            TranslationsStats.ExtItems});
            // Extended items follow the same pattern as standard ones, with ExtItems as the bar
            // maximum and the percentage base.
            pbExtended.Max = TranslationsStats.ExtItems;
            pbExtended.Position = TranslationsStats.TranslatedExt;
            labTranslatedExt.Caption = Borland.Vcl.SysUtils.Unit.Format(labTranslatedExt.Caption, new object[] {
                            TranslationsStats.TranslatedExt,
                            Unit.GetPercent(TranslationsStats.TranslatedExt, TranslationsStats.ExtItems)});
            pbPartialExt.Max = TranslationsStats.ExtItems;
            pbPartialExt.Position = TranslationsStats.PartialExt;
            labPartialExt.Caption = Borland.Vcl.SysUtils.Unit.Format(labPartialExt.Caption, new object[] {
                            TranslationsStats.PartialExt,
                            Unit.GetPercent(TranslationsStats.PartialExt, TranslationsStats.ExtItems)});
            pbEmptyExt.Max = TranslationsStats.ExtItems;
            pbEmptyExt.Position = TranslationsStats.EmptyExt;
            labEmptyExt.Caption = Borland.Vcl.SysUtils.Unit.Format(labEmptyExt.Caption, new object[] {
                            TranslationsStats.EmptyExt,
                            Unit.GetPercent(TranslationsStats.EmptyExt, TranslationsStats.ExtItems)});

            // totals
            labTotal.Caption = Borland.Vcl.SysUtils.Unit.Format(labTotal.Caption, new object[] {
                            TranslationsStats.StdItems + TranslationsStats.ExtItems});
            // The combined percentage comes from the summed counts over the summed totals, not
            // from averaging the two group percentages.
            labTranslatedTotal.Caption = Borland.Vcl.SysUtils.Unit.Format(labTranslatedTotal.Caption, new object[] {
                            TranslationsStats.TranslatedStd + TranslationsStats.TranslatedExt,
                            Unit.GetPercent(TranslationsStats.TranslatedStd + TranslationsStats.TranslatedExt, TranslationsStats.StdItems + TranslationsStats.ExtItems)});

            // The comma-separated language names become the list items, and LanguageStats is
            // indexed by list position, so the name order must match the LanguageStats order.
            cbLanguages.Items.CommaText = TranslationsStats.LangNames;
            cbLanguages.ItemIndex = 0;
            // Setting ItemIndex in code does not raise the OnChange event, so the handler is
            // called directly to show the first language's figures.
            cbLanguagesChange(cbLanguages);

            for (i = 0; i < TranslationsStats.TranslationInfos.Count; (i)++) {
                // Names are added in TranslationInfos order, so a list index is also an index into
                // TranslationInfos.
                cbTranslations.Items.Add(TranslationsStats.TranslationInfos[i].Name);
            }
            cbTranslations.ItemIndex = 0;
            // Called directly for the same reason as the language handler, so the first
            // translation's figures appear when the form opens.
            cbTranslationsChange(cbTranslations);
        }

        /// <summary>
        /// Shows non-empty, empty and word counts for the language at the selected index. The empty
        /// percentage and the bar maximum use non-empty plus empty as the total.
        /// </summary>
        public void cbLanguagesChange(object Sender) {
            if (cbLanguages.ItemIndex > -1) {
                TLanguageStats Stats = TranslationsStats.LanguageStats[cbLanguages.ItemIndex];
                labNonEmpty.Caption = Borland.Vcl.SysUtils.Unit.Format("Non-empty: %d", new object[] {
                                Stats.NonEmptyItems});
                // With 30 non-empty and 10 empty items, the total is 40 and the empty share passed
                // to the format is Unit.GetPercent(10, 40).
                labEmpty.Caption = Borland.Vcl.SysUtils.Unit.Format("Empty: %d (%.2f%%)", new object[] {
                                Stats.EmptyItems,
                                Unit.GetPercent(Stats.EmptyItems, Stats.NonEmptyItems + Stats.EmptyItems)});
                pbEmpty.Max = Stats.NonEmptyItems + Stats.EmptyItems;
                pbEmpty.Position = Stats.EmptyItems;
                labWordCount.Caption = Borland.Vcl.SysUtils.Unit.Format("Words Count: %d", new object[] {
                                Stats.WordsCount});
            } else {
                // No selection: zeros are shown, and the bar's Max and Position are both set to 0.
                labNonEmpty.Caption = Borland.Vcl.SysUtils.Unit.Format("Non-empty: %d", new object[] {
                                0});
                labEmpty.Caption = Borland.Vcl.SysUtils.Unit.Format("Empty: %d (%.2f%%)", new object[] {
                                0,
                                0.0});
                pbEmpty.Max = 0;
                pbEmpty.Position = 0;
                labWordCount.Caption = Borland.Vcl.SysUtils.Unit.Format("Words Count: %d", new object[] {
                                0});
            }
        }

        /// <summary>
        /// Shows figures for the selected translation, measured against all standard and extended
        /// items, not against one language's counts.
        /// </summary>
        public void cbTranslationsChange(object Sender) {
            if (cbTranslations.ItemIndex > -1) {
                TTranslationInfo Info = TranslationsStats.TranslationInfos[cbTranslations.ItemIndex];
                // The percentage base is the total of standard and extended items, so 150
                // translated out of 300 passes Unit.GetPercent(150, 300).
                labTransTranslatedItems.Caption = Borland.Vcl.SysUtils.Unit.Format("Translated: %d (%.2f%%)", new object[] {
                                Info.TranslatedCount,
                                Unit.GetPercent(Info.TranslatedCount, TranslationsStats.ExtItems + TranslationsStats.StdItems)});
                labTransTranslatedWords.Caption = Borland.Vcl.SysUtils.Unit.Format("Words Count in Translation: %d", new object[] {
                                Info.WordsInTranslation});
                // The bar maximum is that same combined total, so the bar and the percentage text
                // match.
                pbTranslation.Max = TranslationsStats.ExtItems + TranslationsStats.StdItems;
                pbTranslation.Position = Info.TranslatedCount;
                labTransRemainingWords.Caption = Borland.Vcl.SysUtils.Unit.Format("Remaining Words to Translate: %d", new object[] {
                                Info.WordsToTranslate});
            } else {
                // No selection: the labels show zeros, and the bar is reset to an empty range.
                labTransTranslatedItems.Caption = Borland.Vcl.SysUtils.Unit.Format("Translated: %d (%.2f%%)", new object[] {
                                0,
                                0.0});
                labTransTranslatedWords.Caption = Borland.Vcl.SysUtils.Unit.Format("Words Count in Translation: %d", new object[] {
                                0});
                pbTranslation.Max = 0;
                pbTranslation.Position = 0;
                labTransRemainingWords.Caption = Borland.Vcl.SysUtils.Unit.Format("Remaining Words to Translate: %d", new object[] {
                                0});
            }
        }

        public TfrmStatistics(System.ComponentModel.Component AOwner) : 
                base(AOwner) {
        }

        public TfrmStatistics(System.ComponentModel.Component AOwner, int Dummy = 0, Borland.Vcl.Forms.FormCreateOptions CreateOptions = 0) : 
                base(AOwner, Dummy, CreateOptions) {
        }
    }
}
