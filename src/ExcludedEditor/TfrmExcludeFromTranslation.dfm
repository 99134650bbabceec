object frmExcludeFromTranslation: TfrmExcludeFromTranslation
  Caption = 'Exclude from Translation'
  Position = poScreenCenter
  OnCreate = FormCreate
  OnDestroy = FormDestroy
  OnShow = FormShow
  OnCloseQuery = FormCloseQuery
  object pnLeftPanel: TPanel
    Width = 220
    object Label1: TLabel
      Caption = ' Components:'
    end
    object pnComponents: TPanel
      object cbComponents: TComboBox
        Style = csDropDownList
        OnChange = cbComponentsChange
        OnDrawItem = cbComponentsDrawItem
        OnMeasureItem = cbComponentsMeasureItem
      end
    end
    object tvComponents: TTreeView
      OnChange = tvComponentsChange
      OnCollapsing = tvComponentsCollapsing
      OnDblClick = tvComponentsDblClick
    end
    object Splitter2: TSplitter
      OnMoved = Splitter2Moved
    end
    object pnPropertiesPanel: TPanel
      Height = 160
      object Label3: TLabel
        Caption = ' Properties:'
      end
      object tvProperties: TTreeView
        OnDblClick = tvPropertiesDblClick
      end
    end
  end
  object Splitter1: TSplitter
    OnMoved = Splitter1Moved
  end
  object Panel3: TPanel
    object Label2: TLabel
      Caption = ' Components to Exclude:'
    end
    object pcExcluded: TPageControl
      OnChange = pcExcludedChange
      object TabSheet1: TTabSheet
        Caption = 'Components'
        object lbExclComponents: TListBox
          MultiSelect = True
          OnDblClick = lbExclComponentsDblClick
        end
      end
      object TabSheet2: TTabSheet
        Caption = 'Properties'
        object lbExclProperties: TListBox
          MultiSelect = True
          Style = lbOwnerDrawVariable
          OnDblClick = lbExclComponentsDblClick
          OnDrawItem = lbExclPropertiesDrawItem
          OnMeasureItem = lbExclPropertiesMeasureItem
        end
      end
      object TabSheet3: TTabSheet
        Caption = 'Components'#39' Properties'
        object lbExclCompProps: TListBox
          MultiSelect = True
          OnDblClick = lbExclComponentsDblClick
        end
      end
    end
  end
  object Panel2: TPanel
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
    object btHelp: TButton
      Caption = '&Help'
      OnClick = btHelpClick
    end
  end
  object ActionList1: TActionList
    object acAddComponent: TAction
      Caption = 'Add Component'
      OnExecute = tvComponentsDblClick
      OnUpdate = acAddComponentUpdate
    end
    object acDeleteFromList: TAction
      Caption = 'Delete'
      OnExecute = acDeleteFromListExecute
      OnUpdate = acDeleteFromListUpdate
    end
    object acClearList: TAction
      Caption = 'Clear'
      OnExecute = acClearListExecute
      OnUpdate = acClearListUpdate
    end
    object acClearAll: TAction
      Caption = 'Clear All'
      OnExecute = acClearAllExecute
      OnUpdate = acClearAllUpdate
    end
    object acAddAllByComponent: TAction
      Caption = 'All <> Components'
      OnExecute = acAddAllByComponentExecute
      OnUpdate = acAddAllByComponentUpdate
    end
    object acAddCompChilds: TAction
      Caption = 'All Child Components'
      OnExecute = acAddCompChildsExecute
      OnUpdate = acAddCompChildsUpdate
    end
    object acDefaults: TAction
      Caption = 'Default List'
      OnUpdate = acDefaultsUpdate
    end
    object acAddAllWithProperty: TAction
      Caption = 'All having <>'
      OnExecute = acAddAllWithPropertyExecute
      OnUpdate = acAddAllWithPropertyUpdate
    end
    object acAddProperty: TAction
      Caption = 'Add Property'
      OnExecute = acAddPropertyExecute
      OnUpdate = acAddPropertyUpdate
    end
    object acAddPropertyByType: TAction
      Caption = 'Add Properties by Type Name...'
      OnExecute = acAddPropertyByTypeExecute
      OnUpdate = acAddPropertyByTypeUpdate
    end
    object acAddPropertyAsSelectedType: TAction
      Caption = 'Add all <> properties'
      OnExecute = acAddPropertyAsSelectedTypeExecute
      OnUpdate = acAddPropertyAsSelectedTypeUpdate
    end
    object acAddPropertyByName: TAction
      Caption = 'Add Properties by Name...'
      OnExecute = acAddPropertyByNameExecute
      OnUpdate = acAddPropertyByTypeUpdate
    end
    object acSortList: TAction
      Caption = 'Sort'
      OnExecute = acSortListExecute
      OnUpdate = acSortListUpdate
    end
    object acAddToDefaults: TAction
      Caption = 'Add to Default List'
      OnExecute = acAddToDefaultsExecute
      OnUpdate = acAddToDefaultsUpdate
    end
    object acClearDefaults: TAction
      Caption = 'Clear Default List'
      OnExecute = acClearDefaultsExecute
      OnUpdate = acClearDefaultsUpdate
    end
    object acAutoSaveDefaults: TAction
      Caption = 'Autosave Default List'
      OnExecute = acAutoSaveDefaultsExecute
    end
    object acSaveDefaults: TAction
      Caption = 'Save Default List'
      OnExecute = acSaveDefaultsExecute
    end
    object acInsertAllDefaults: TAction
      Caption = 'Insert All from Default List'
      OnExecute = acInsertAllDefaultsExecute
    end
  end
  object pmComponentsTree: TPopupMenu
    OnPopup = pmComponentsTreePopup
    object Add1: TMenuItem
      Action = acAddComponent
    end
    object N1: TMenuItem
      Caption = '-'
    end
    object AddAll1: TMenuItem
      Action = acAddAllByComponent
    end
    object AddAll2: TMenuItem
      Action = acAddCompChilds
    end
    object Addallhaving1: TMenuItem
      Action = acAddAllWithProperty
    end
  end
  object pmDropDownComponents: TPopupMenu
    OnPopup = pmDropDownComponentsPopup
    object MenuItem1: TMenuItem
      Action = acAddAllByComponent
    end
    object MenuItem2: TMenuItem
      Action = acAddCompChilds
    end
    object MenuItem3: TMenuItem
      Action = acAddAllWithProperty
    end
  end
  object pmDropDownProperties: TPopupMenu
    OnPopup = pmDropDownPropertiesPopup
    object acAddProperty1: TMenuItem
      Action = acAddProperty
    end
    object acAddPropertyAsSelectedType1: TMenuItem
      Action = acAddPropertyAsSelectedType
    end
    object acAddPropertyByType1: TMenuItem
      Action = acAddPropertyByType
    end
    object acAddPropertyByName1: TMenuItem
      Action = acAddPropertyByName
    end
  end
  object pmDefaults: TPopupMenu
    OnPopup = pmDefaultsPopup
    object AddtoDefaultList1: TMenuItem
      Action = acAddToDefaults
    end
    object N2: TMenuItem
      Caption = '-'
    end
    object InsertfromDefaultList1: TMenuItem
      Caption = 'Insert from Default List'
      object InsertAllfromDefaultList1: TMenuItem
        Action = acInsertAllDefaults
      end
      object N6: TMenuItem
        Caption = '-'
      end
    end
    object N3: TMenuItem
      Caption = '-'
    end
    object DeletefromDefaultList1: TMenuItem
      Caption = 'Delete from Default List'
      object Clear1: TMenuItem
        Action = acClearDefaults
      end
      object N7: TMenuItem
        Caption = '-'
      end
    end
    object N4: TMenuItem
      Caption = '-'
    end
    object AutosaveDefaultList1: TMenuItem
      Action = acAutoSaveDefaults
    end
    object SaveDefaultList1: TMenuItem
      Action = acSaveDefaults
    end
  end
  object pmLists: TPopupMenu
    OnPopup = pmListsPopup
    object Delete1: TMenuItem
      Action = acDeleteFromList
    end
    object Clear2: TMenuItem
      Action = acClearList
    end
    object N8: TMenuItem
      Caption = '-'
    end
    object ClearAll1: TMenuItem
      Action = acClearAll
    end
    object N9: TMenuItem
      Caption = '-'
    end
    object Default1: TMenuItem
      Caption = 'Default List'
    end
    object N10: TMenuItem
      Caption = '-'
    end
    object Sort1: TMenuItem
      Action = acSortList
    end
  end
end
