object StoreForm: TStoreForm
  Left = 100
  Top = 80
  Width = 400
  Height = 300
  Caption = 'Store'
  object siFormStorage1: TsiFormStorage
    SubKey = 'Software\LanveVel.Tests.StoreForm'
  end
end
