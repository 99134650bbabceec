object OtherForm: TOtherForm
  object Title: TLabel
    Caption = 'Title'
  end
  object siLang1: TsiLang
    NumOfLanguages = 3
    LangNames.Strings = (
      'English'
      'Deutsch'
      'Fran'#231'ais')
    Captions.Strings = (
      'Title'#1'Title'#1'Titel'#1'Titre')
  end
end
