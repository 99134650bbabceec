object frmSplash: TfrmSplash
  BorderStyle = bsNone
  Position = poScreenCenter
  object Bevel1: TBevel
    Shape = bsFrame
  end
  object imScan: TImage
    Visible = False
  end
  object imWrite: TImage
    Visible = False
  end
  object lbText: TLabel
    Caption = 'Please wait...'
  end
  object ProgressBar1: TProgressBar
    Visible = False
  end
end
