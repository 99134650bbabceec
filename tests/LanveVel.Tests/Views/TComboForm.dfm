object ComboForm: TComboForm
  Caption = 'Languages'
  object siLangDispatcher1: TsiLangDispatcher
    NumOfLanguages = 3
    LangNames.Strings = (
      'English'
      'Deutsch'
      'Fran'#231'ais')
    Language = 'Deutsch'
    ActiveLanguage = 2
  end
  object siLang1: TsiLang
    LangDispatcher = siLangDispatcher1
    NumOfLanguages = 3
    LangNames.Strings = (
      'English'
      'Deutsch'
      'Fran'#231'ais')
    Language = 'Deutsch'
    ActiveLanguage = 2
    Captions.Strings = (
      'TComboForm'#1'Languages'#1'Sprachen'#1'Langues')
  end
  object DispCombo: TsiLangCombo
    siLangDispatcher = siLangDispatcher1
  end
  object LangCombo: TsiLangCombo
    siLang = siLang1
    LanguageInfos = <
      item
      end
      item
        LanguageName = 'German'
        FontName = 'Arial'
      end>
  end
end
