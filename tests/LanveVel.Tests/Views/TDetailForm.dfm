object DetailForm: TDetailForm
  Caption = 'Details'
  object siLangLinked1: TsiLangLinked
    NumOfLanguages = 2
    LangNames.Strings = (
      'English'
      'Deutsch')
    Language = 'English'
    CommonContainer = OrderForm.siLang1
  end
end
