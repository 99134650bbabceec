object LangForm: TLangForm
  Caption = 'Form'
  object Label1: TLabel
    Caption = 'Label'
    Hint = 'Label hint'
    ParentFont = False
    Font.Name = 'Tahoma'
  end
  object Button1: TButton
    Caption = 'Button'
    OnClick = Button1Click
  end
  object Edit1: TEdit
    Text = 'Edit'
  end
  object siLang1: TsiLang
    NumOfLanguages = 3
    LangNames.Strings = (
      'English'
      'Deutsch'
      'Fran'#231'ais')
    Language = 'English'
    Captions.Strings = (
      'TLangForm'#1'Form'#1'Formular'#1'Fen'#234'tre'
      'Label1'#1'Hello'#1'Hallo'#1'Bonjour'
      'Button1'#1'Click'#1'Klicken'#1)
    Hints.Strings = (
      'Label1'#1'Greeting'#1'Gru'#223#1'Salut')
    Fonts.Strings = (
      'Label1'#1'Tahoma'#1'Arial'#1'Verdana')
    Strings.Strings = (
      'IDS_0'#1'Yes'#1'Ja'#1'Oui'
      'IDS_1'#1'Only English'#1#1)
  end
end
