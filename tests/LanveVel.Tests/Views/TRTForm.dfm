object RTForm: TRTForm
  Caption = 'Stored'
  object Label1: TLabel
    Caption = 'Hello'
  end
  object siLangRT1: TsiLangRT
    NumOfLanguages = 2
    LangNames.Strings = (
      'English'
      'Deutsch')
    Language = 'English'
    StorageFile = 'TRTForm.sil'
    LoadOnCreate = True
  end
end
