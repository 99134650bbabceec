object DlgForm: TDlgForm
  Caption = 'Dialogs'
  object siLang1: TsiLang
    NumOfLanguages = 2
    LangNames.Strings = (
      'English'
      'Deutsch')
    Language = 'English'
    DlgsCaptions.Strings = (
      'Warning'#1'Warning'#1'Warnung'
      'Error'#1'Error'#1'Fehler'
      'Information'#1'Information'#1'Hinweis'
      'Confirm'#1'Confirm'#1'Best'#228'tigen'
      'Yes'#1'&Yes'#1'&Ja'
      'No'#1'&No'#1'&Nein'
      'OK'#1'OK'#1'OK'
      'Cancel'#1'Cancel'#1'Abbrechen'
      'Help'#1'&Help'#1'&Hilfe'
      'No to All'#1'N&o to All'#1'Nein f'#252'r &alle')
  end
end
