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
      'Preview'#1'Preview'#1'Vorschau')
  end
  object OpenPictureDialog1: TsiOpenPictureDialog
    siLang = siLang1
  end
  object SavePictureDialog1: TsiSavePictureDialog
    Options = [ofOldStyleDialog]
    siLang = siLang1
  end
end
