object frmStatistics: TfrmStatistics
  Caption = 'Translation Statistics of %s'
  Position = poScreenCenter
  BorderStyle = bsDialog
  OnShow = FormShow
  object Label1: TLabel
    Caption = 'General'
  end
  object Bevel1: TBevel
    Shape = bsTopLine
  end
  object labLanguages: TLabel
    Caption = 'Languages: %d'
  end
  object edLanguages: TEdit
  end
  object labHandled: TLabel
    Caption = 'Handled lists: %d'
  end
  object edProperties: TEdit
  end
  object labStandard: TLabel
    Caption = 'Standard items: %d'
  end
  object labTranslatedStd: TLabel
    Caption = 'Translated: %d (%.2f%%)'
  end
  object pbStandard: TProgressBar
  end
  object labPartialStd: TLabel
    Caption = 'Partially translated: %d (%.2f%%)'
  end
  object pbPartialStd: TProgressBar
  end
  object labEmptyStd: TLabel
    Caption = 'Empty: %d (%.2f%%)'
  end
  object pbEmptyStd: TProgressBar
  end
  object labExtended: TLabel
    Caption = 'Extended items: %d'
  end
  object labTranslatedExt: TLabel
    Caption = 'Translated: %d (%.2f%%)'
  end
  object pbExtended: TProgressBar
  end
  object labPartialExt: TLabel
    Caption = 'Partially translated: %d (%.2f%%)'
  end
  object pbPartialExt: TProgressBar
  end
  object labEmptyExt: TLabel
    Caption = 'Empty: %d (%.2f%%)'
  end
  object pbEmptyExt: TProgressBar
  end
  object labTotal: TLabel
    Caption = 'Total items: %d'
  end
  object labTranslatedTotal: TLabel
    Caption = 'Translated: %d (%.2f%%)'
  end
  object pbTotal: TProgressBar
  end
  object Bevel2: TBevel
    Shape = bsTopLine
  end
  object Label10: TLabel
    Caption = 'Per language'
  end
  object Label11: TLabel
    Caption = 'Language:'
  end
  object cbLanguages: TComboBox
    Style = csDropDownList
    OnChange = cbLanguagesChange
  end
  object labNonEmpty: TLabel
  end
  object labEmpty: TLabel
  end
  object pbEmpty: TProgressBar
  end
  object labWordCount: TLabel
  end
  object Bevel3: TBevel
    Shape = bsTopLine
  end
  object Label15: TLabel
    Caption = 'Per translation'
  end
  object Label16: TLabel
    Caption = 'Translation:'
  end
  object cbTranslations: TComboBox
    Style = csDropDownList
    OnChange = cbTranslationsChange
  end
  object labTransTranslatedItems: TLabel
  end
  object pbTranslation: TProgressBar
  end
  object labTransTranslatedWords: TLabel
  end
  object labTransRemainingWords: TLabel
  end
  object Bevel4: TBevel
    Shape = bsBottomLine
  end
  object Button1: TButton
    Caption = 'Close'
    Default = True
    Cancel = True
    ModalResult = 1
  end
end
