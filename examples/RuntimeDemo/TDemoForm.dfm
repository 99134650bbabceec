object DemoForm: TDemoForm
  Caption = 'Demo'
  object lblGreeting: TLabel
    Caption = 'Hello'
    Hint = 'A greeting'
  end
  object lblQuestion: TLabel
    Caption = 'Shall we go on?'
  end
  object btnYes: TButton
    Caption = 'Yes'
    ModalResult = 6
  end
  object btnNo: TButton
    Caption = 'No'
    ModalResult = 7
  end
  object siLang1: TsiLangRT
    NumOfLanguages = 3
    LangNames.Strings = (
      'English'
      'Deutsch'
      'Fran'#231'ais')
    Language = 'English'
    StorageFile = 'demo.sil'
    Captions.Strings = (
      'TDemoForm'#1'Demo'#1'Vorf'#252'hrung'#1'D'#233'monstration'
      'lblGreeting'#1'Hello'#1'Hallo'#1'Bonjour'
      'lblQuestion'#1'Shall we go on?'#1'Sollen wir weitermachen?'#1'On continue ?'
      'btnYes'#1'Yes'#1'Ja'#1'Oui'
      'btnNo'#1'No'#1'Nein'#1'Non')
    Hints.Strings = (
      'lblGreeting'#1'A greeting'#1'Ein Gru'#223#1'Une salutation')
  end
end
