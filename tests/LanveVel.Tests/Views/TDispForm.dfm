object DispForm: TDispForm
  Caption = 'Main'
  object Label1: TLabel
    Caption = 'Open'
  end
  object siLangDispatcher1: TsiLangDispatcher
    NumOfLanguages = 3
    LangNames.Strings = (
      'English'
      'Deutsch'
      'Fran'#231'ais')
    Language = 'English'
  end
  object siLang1: TsiLang
    LangDispatcher = siLangDispatcher1
    NumOfLanguages = 3
    LangNames.Strings = (
      'English'
      'Deutsch'
      'Fran'#231'ais')
    Language = 'English'
    Captions.Strings = (
      'TDispForm'#1'Main'#1'Haupt'#1'Principal'
      'Label1'#1'Open'#1#214'ffnen'#1)
  end
end
