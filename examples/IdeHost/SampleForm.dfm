object SampleForm: TSampleForm
  Caption = 'Sample'
  object Label1: TLabel
    Caption = 'Hello'
    Hint = 'Greeting'
  end
  object Button1: TButton
    Caption = 'OK'
  end
  object siLang1: TsiLang
    NumOfLanguages = 2
    LangNames.Strings = (
      'English'
      'Deutsch')
    Language = 'English'
    Captions.Strings = (
      'TSampleForm'#1'Sample'#1'Beispiel'
      'Label1'#1'Hello'#1'Hallo'
      'Button1'#1'OK'#1'OK')
  end
  object siLangDispatcher1: TsiLangDispatcher
    NumOfLanguages = 2
    LangNames.Strings = (
      'English'
      'Deutsch')
  end
end
