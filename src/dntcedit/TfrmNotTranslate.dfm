object frmNotTranslate: TfrmNotTranslate
  Caption = 'Do Not Translate Components'
  Position = poScreenCenter
  OnClose = FormClose
  OnShow = FormShow
  object Panel1: TPanel
    object Label1: TLabel
      Caption = 'Move the components that are not to be translated to the right-hand list.'
    end
  end
  object Panel2: TPanel
    object Bevel1: TBevel
    end
    object btOK: TButton
      Caption = 'OK'
      Default = True
      ModalResult = 1
    end
    object btCancel: TButton
      Caption = 'Cancel'
      Cancel = True
      ModalResult = 2
    end
  end
  object Panel3: TPanel
    object Panel4: TPanel
      Width = 170
      object Label2: TLabel
        Caption = '&Components:'
      end
      object lbComps: TListBox
        MultiSelect = True
        OnClick = lbCompsClick
      end
    end
    object Splitter1: TSplitter
    end
    object Panel5: TPanel
      object Panel6: TPanel
        object sbAdd: TSpeedButton
          Caption = '>'
          OnClick = sbAddClick
        end
        object sbAddAll: TSpeedButton
          Caption = '>>'
          OnClick = sbAddAllClick
        end
        object sbRemove: TSpeedButton
          Caption = '<'
          OnClick = sbRemoveClick
        end
        object sbRemoveAll: TSpeedButton
          Caption = '<<'
          OnClick = sbRemoveAllClick
        end
      end
    end
    object Panel7: TPanel
      object Label3: TLabel
        Caption = '&Do not translate:'
      end
      object lbSelected: TListBox
        MultiSelect = True
        OnClick = lbCompsClick
      end
    end
  end
end
