object frmWidthsTooltip: TfrmWidthsTooltip
  BorderStyle = bsNone
  OnCreate = FormCreate
  object sgInfo: TStringGrid
    ColCount = 3
    RowCount = 2
    FixedCols = 0
    FixedRows = 1
    DefaultDrawing = False
    OnDrawCell = sgInfoDrawCell
  end
  object siLangLinked1: TsiLangLinked
    NumOfLanguages = 1
    LangNames.Strings = (
      'English')
    Language = 'English'
    Strings.Strings = (
      'IDS_0'#1'(empty)'
      'IDS_2'#1'Language'
      'IDS_3'#1'Width'
      'IDS_4'#1'Height'
      'IDS_7'#1'%d (smallest)')
  end
end
