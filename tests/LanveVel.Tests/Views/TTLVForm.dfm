object TLVForm: TTLVForm
  Caption = 'Items'
  OnCreate = FormCreate
  object TreeView1: TTreeView
  end
  object ListView1: TListView
  end
  object siLangTLV1: TsiLangTLV
    NumOfLanguages = 2
    LangNames.Strings = (
      'English'
      'Deutsch')
    Language = 'English'
  end
end
