object frmSiLangComboEditor: TfrmSiLangComboEditor
  Caption = 'Language Combo Settings'
  Position = poScreenCenter
  BorderStyle = bsDialog
  OnCreate = FormCreate
  OnDestroy = FormDestroy
  object Label1: TLabel
    Caption = '&Languages:'
  end
  object lbLanguages: TListBox
    OnClick = lbLanguagesClick
  end
  object GroupBox1: TGroupBox
    Caption = 'Language settings'
    object Label2: TLabel
      Caption = '&Display name:'
    end
    object edLangName: TEdit
    end
    object Label3: TLabel
      Caption = '&Font:'
    end
    object cbLangFont: TComboBox
      Style = csDropDownList
    end
    object Label4: TLabel
      Caption = '&Charset:'
    end
    object cbLangCharset: TComboBox
      Style = csDropDownList
    end
    object Label5: TLabel
      Caption = 'F&lag:'
    end
    object cbFlags: TComboBox
      Style = csOwnerDrawVariable
      Items.Strings = (
        'Custom image...'
        '(No image)')
      OnChange = cbFlagsChange
      OnDrawItem = cbFlagsDrawItem
      OnMeasureItem = cbFlagsMeasureItem
    end
    object Label6: TLabel
      Caption = 'Preview:'
    end
    object pnImage: TPanel
      Caption = '(No image)'
      object imgLangImage: TImage
      end
    end
  end
  object OkButton: TButton
    Caption = 'OK'
    Default = True
    ModalResult = 1
    OnClick = btOKClick
  end
  object btCancel: TButton
    Caption = 'Cancel'
    Cancel = True
    ModalResult = 2
  end
  object ilFlags: TImageList
    Width = 18
    Height = 12
  end
  object opdCustomFlag: TOpenPictureDialog
  end
end
