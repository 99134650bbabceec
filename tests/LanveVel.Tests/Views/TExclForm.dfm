object ExclForm: TExclForm
  Caption = 'Exclusions'
  object Panel1: TPanel
    Caption = 'Panel'
    object Button1: TButton
      Caption = 'Button'
    end
    object Label1: TLabel
      Caption = 'Label'
    end
  end
  object Edit1: TEdit
    Text = 'Edit'
  end
  object ListView1: TListView
    Columns = <
      item
        Caption = 'Name'
      end
      item
        Caption = 'Value'
      end>
  end
  object siLang1: TsiLang
    NumOfLanguages = 2
    LangNames.Strings = (
      'English'
      'Deutsch')
    Language = 'English'
    DoNotTranslate.Strings = (
      'Edit1')
    ExcludedProperties.Strings = (
      'Hint')
    SmartExcludeProps.Strings = (
      'Label1.Caption')
  end
end
