object OrderForm: TOrderForm
  Caption = 'Orders'
  object siLang1: TsiLang
    NumOfLanguages = 2
    LangNames.Strings = (
      'English'
      'Deutsch')
    Language = 'English'
    DlgsCaptions.Strings = (
      'Warning'#1'Warning'#1'Warnung'
      'OK'#1'OK'#1'OK')
  end
end
