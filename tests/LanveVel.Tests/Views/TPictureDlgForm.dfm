object PictureDlgForm: TPictureDlgForm
  Caption = 'Pictures'
  object siLang1: TsiLang
    NumOfLanguages = 2
    LangNames.Strings = (
      'English'
      'Deutsch')
    Language = 'English'
    DlgsCaptions.Strings = (
      'File name:'#1'File name:'#1'Dateiname:'
      'Files of type:'#1'Files of type:'#1'Dateityp:'
      'Look in:'#1'Look in:'#1'Suchen in:'
      'Open'#1'Open'#1#214'ffnen'
      'Save'#1'Save'#1'Speichern'
      'Cancel'#1'Cancel'#1'Abbrechen'
      'Preview'#1'Preview'#1'Vorschau'
      'Font'#1'Font'#1'Schriftart'
      'Font:'#1'&Font:'#1'&Schriftart:'
      'Effects'#1#1
      'Find'#1'Find'#1'Suchen'
      'Find what:'#1'Fi&nd what:'#1'Suche&n nach:'
      'Find Next'#1'&Find Next'#1'&Weitersuchen'
      'Replace'#1'Replace'#1'Ersetzen'
      'Replace All'#1'Replace &All'#1'&Alle ersetzen')
  end
  object OpenPictureDialog1: TsiOpenPictureDialog
    siLang = siLang1
  end
  object SavePictureDialog1: TsiSavePictureDialog
    Options = [ofOldStyleDialog]
    siLang = siLang1
  end
  object FontDialog1: TsiFontDialog
    siLang = siLang1
  end
  object FindDialog1: TsiFindDialog
    siLang = siLang1
  end
  object ReplaceDialog1: TsiReplaceDialog
    siLang = siLang1
  end
  object BrowseForFolder1: TsiBrowseForFolder
    Options = [EditBox, Validate]
    RootFolder = csPersonal
    siLang = siLang1
  end
end
