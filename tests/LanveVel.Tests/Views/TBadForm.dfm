object BadForm: TBadForm
  object Button1: TButton
    OnClick = NoSuchMethod
  end
end
