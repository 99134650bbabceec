object LinkedForm: TLinkedForm
  Caption = 'Linked'
  object siLangLinked1: TsiLangLinked
    LangDelim = 2
    NumOfLanguages = 3
    LangNames.Strings = (
      'English'
      'Deutsch'
      'Fran'#231'ais')
    Language = 'English'
    DlgsCaptions.Strings = (
      'Own'#2'Own'#2'Eigen'#2'Propre')
  end
end
