object frmDefFonts: TfrmDefFonts
  Caption = 'Default Fonts'
  Position = poScreenCenter
  BorderStyle = bsDialog
  OnCreate = FormCreate
  OnShow = FormShow
  object ListView1: TListView
    Columns = <
      item
        Caption = 'Language'
        Width = 120
      end
      item
        Caption = 'Font'
        Width = 140
      end
      item
        Caption = 'Charset'
        Width = 140
      end>
    MultiSelect = True
    ReadOnly = True
    ViewStyle = vsReport
    OnChange = ListView1Change
  end
  object Label1: TLabel
    Caption = 'L&anguage:'
  end
  object edLanguage: TEdit
    OnChange = edLanguageChange
  end
  object Label2: TLabel
    Caption = '&Font:'
  end
  object cbFontName: TComboBox
    OnChange = edLanguageChange
  end
  object Label3: TLabel
    Caption = 'C&harset:'
  end
  object cbCharset: TComboBox
    Style = csDropDownList
    OnChange = edLanguageChange
  end
  object btnAdd: TButton
    Caption = '&Add'
    OnClick = btnAddClick
  end
  object btnReplace: TButton
    Caption = '&Replace'
    OnClick = btnReplaceClick
  end
  object btnDelete: TButton
    Caption = '&Delete'
    OnClick = btnDeleteClick
  end
  object btnClear: TButton
    Caption = '&Clear'
    OnClick = btnClearClick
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
