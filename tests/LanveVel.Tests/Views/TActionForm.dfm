object ActionForm: TActionForm
  Caption = 'Form'
  object siLang1: TsiLang
    NumOfLanguages = 2
    LangNames.Strings = (
      'English'
      'Deutsch')
    Language = 'English'
    Captions.Strings = (
      'TActionForm'#1'Form'#1'Formular')
  end
  object ChangeToGerman: TsiLangChangeLanguage
    ActiveLanguage = 2
  end
end
