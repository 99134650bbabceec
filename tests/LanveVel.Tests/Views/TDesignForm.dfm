object DesignForm: TDesignForm
  object Label1: TLabel
    Caption = 'Hello'
  end
  object Button1: TButton
    Caption = 'OK'
  end
  object siLang1: TsiLang
    LangDispatcher = siLangDispatcher1
    NumOfLanguages = 2
    LangNames.Strings = (
      'English'
      'Deutsch')
    Captions.Strings = (
      'Label1'#1'Hello'#1'Hallo')
  end
  object siLangDispatcher1: TsiLangDispatcher
    NumOfLanguages = 2
    LangNames.Strings = (
      'English'
      'Deutsch')
  end
end
