object frmLangNames: TfrmLangNames
  Caption = 'Language Names'
  Position = poScreenCenter
  BorderStyle = bsDialog
  OnShow = FormShow
  object Label1: TLabel
    Caption = '&Languages:'
  end
  object lbLanguages: TListBox
    Style = lbOwnerDrawVariable
    OnClick = lbLanguagesClick
    OnDrawItem = lbLanguagesDrawItem
    OnMeasureItem = lbLanguagesMeasureItem
  end
  object edName: TEdit
    OnChange = edNameChange
  end
  object btnModify: TButton
    Caption = '&Modify'
    OnClick = btnModifyClick
  end
  object btnOK: TButton
    Caption = 'OK'
    Default = True
    ModalResult = 1
  end
  object btnCancel: TButton
    Caption = 'Cancel'
    Cancel = True
    ModalResult = 2
  end
end
