object siTransEditFrm: TsiTransEditFrm
  Caption = 'Translation Editor'
  Menu = MainMenu
  OnCreate = FormCreate
  OnDestroy = FormDestroy
  OnShow = FormShow
  OnResize = FormResize
  OnCloseQuery = FormCloseQuery
  object siLangRT1: TsiLangRT
    NumOfLanguages = 1
    LangNames.Strings = (
      'English')
    Language = 'English'
    Strings.Strings = (
      'IDS_0'#1'Extended translations'
      'IDS_10'#1'By property name'
      'IDS_12'#1'By number after %s'
      'IDS_19'#1'Sort prefix'
      'IDS_20'#1'Prefix of the string IDs to sort by number:'
      'IDS_23'#1'Add by name'
      'IDS_24'#1'Add every property whose name contains:'
      'IDS_30'#1'Translation files (*.sil)|*.sil|Binary translation files (*.sib)|*.sib'
      'IDS_31'#1'Text translation files (*.sil;*.txt)|*.sil;*.txt|Binary translation files (*.sib)|*.sib'
      'IDS_39'#1'Exclude this property'
      'IDS_40'#1'Exclude every property of %s'
      'IDS_41'#1'Exclude %s of every component'
      'IDS_42'#1'Exclude property...'
      'IDS_43'#1'Exclude from translation...'
      'IDS_45'#1'The string ID was not found in the source.'
      'IDS_47'#1'Add property'
      'IDS_48'#1'Add row'
      'IDS_49'#1'Remove property'
      'IDS_50'#1'Delete row'
      'IDS_51'#1'Find by name'
      'IDS_52'#1'Find the property whose name contains:'
      'STR_1'#1'Translation Editor - %s'
      'STR_2'#1'Choose a value; right-click for more'
      'STR_3'#1'By %s'
      'STR_4'#1'There are no %s to translate.'
      'STR_6'#1'Translation Editor'
      'STR_7'#1'Choose a list of translations on the left.'
      'STR_11'#1'Cancel'
      'STR_12'#1'Lines: %d'
      'STR_14'#1'The translations have changed. Keep the changes?'
      'STR_19'#1'%d items shown, %d hidden'
      'STR_23'#1'Row %d has no string ID.'
      'STR_24'#1'Every string needs an ID.'
      'STR_25'#1'%d items'
      'STR_26'#1'The string ID "%s" is used more than once.'
      'STR_27'#1'Each string ID must be unique.'
      'STR_34'#1'Base language'
      'STR_35'#1'Base language:'
      'STR_36'#1'Languages of the dictionary:'
      'STR_38'#1'OK'
      'STR_39'#1'Do not ask again'
      'STR_41'#1'Loading replaces every list of the component. Go on?'
      'STR_42'#1'Loading replaces the %s. Go on?'
      'STR_43'#1'Save translations'
      'STR_44'#1'Delimiter between the fields:'
      'STR_45'#1'The file holds translations delimited by "%s".'
      'STR_46'#1'Saved with another delimiter they cannot be read with the old one.'
      'STR_47'#1'Save anyway?'
      'STR_48'#1'Delete "%s"?'
      'STR_49'#1'Clear every row of this list?'
      'STR_50'#1'Exclude'
      'STR_52'#1'Cancel'
      'STR_53'#1'Exclude only %s of %s'
      'STR_54'#1'Exclude the whole component %s'
      'STR_55'#1'Exclude %s of every component'
      'STR_56'#1'Exclude every row that has no translation?'
      'STR_57'#1'Copy the %s of row 1 to every row?'
      'STR_68'#1'The format string %s does not match in every language:'
      'STR_70'#1'Abort shows it, Ignore goes on.'
      'STR_71'#1'Some format strings do not match.'
      'STR_72'#1'Every format string matches.')
  end
  object ActionList1: TActionList
    object acGeneralLoad: TAction
      Caption = '&Load...'
      OnExecute = sbLoadClick
      OnUpdate = acGeneralLoadUpdate
    end
    object acGeneralSave: TAction
      Caption = '&Save...'
      OnExecute = sbSaveClick
      OnUpdate = acGeneralSaveUpdate
    end
    object acGeneralFind: TAction
      Caption = '&Find...'
      OnExecute = miFindClick
    end
    object acGeneralClear: TAction
      Caption = 'C&lear'
      OnExecute = sbClearClick
    end
    object acAddRow: TAction
      Caption = '&Add row'
      OnExecute = sbAddClick
      OnUpdate = acAddRowUpdate
    end
    object acRemoveRow: TAction
      Caption = '&Delete row'
      OnExecute = sbDelClick
      OnUpdate = acRemoveRowUpdate
    end
    object acEditCut: TAction
      Caption = 'Cu&t'
      OnExecute = EditExecute
    end
    object acEditCopy: TAction
      Caption = '&Copy'
      OnExecute = EditExecute
    end
    object acEditPaste: TAction
      Caption = '&Paste'
      OnExecute = EditExecute
    end
    object acEditDelete: TAction
      Caption = 'De&lete'
      OnExecute = EditExecute
    end
    object acStringsFindInSource: TAction
      Caption = 'Show in &source'
      OnExecute = ShowSource1Click
      OnUpdate = acStringsFindInSourceUpdate
    end
    object acExtendedFindByName: TAction
      Caption = '&Find by name...'
      OnExecute = acExtendedFindByNameExecute
      OnUpdate = acExtendedFindByNameUpdate
    end
    object acExtendedFindNext: TAction
      Caption = 'Find &next'
      OnExecute = acExtendedFindNextExecute
      OnUpdate = acExtendedFindNextUpdate
    end
    object acExtendedAddByName: TAction
      Caption = '&Add by name...'
      OnExecute = acExtendedAddByNameExecute
      OnUpdate = acExtendedFindByNameUpdate
    end
    object acDictionaryShow: TAction
      Caption = 'Dictionary &manager...'
      OnExecute = sbDictManClick
    end
    object acDictionaryAddRow: TAction
      Caption = '&Add row to dictionary'
      OnExecute = sbDictAddClick
    end
    object acDictionaryAddAll: TAction
      Caption = 'Add a&ll to dictionary'
      OnExecute = sbDictAddAllClick
    end
    object acDictionaryFindTranslation: TAction
      Caption = '&Find translation'
      OnExecute = sbDictFindClick
    end
    object acDictionarySuggest: TAction
      Caption = '&Suggest'
      OnExecute = sbDictSuggestClick
    end
    object acDictionaryAutoTranslate: TAction
      Caption = 'A&uto translate'
      OnExecute = sbDictAutoClick
    end
  end
  object MainMenu: TMainMenu
    object File1: TMenuItem
      Caption = '&File'
      object miLoad: TMenuItem
        Action = acGeneralLoad
      end
      object miSave: TMenuItem
        Action = acGeneralSave
      end
      object FileSeparator: TMenuItem
        Caption = '-'
      end
      object CloseSaved1: TMenuItem
        Caption = 'Save and C&lose'
        OnClick = CloseSaved1Click
      end
      object miClose: TMenuItem
        Caption = '&Close'
        OnClick = miCloseClick
      end
    end
    object Edit1: TMenuItem
      Caption = '&Edit'
      object miUndo: TMenuItem
        Caption = '&Undo'
        OnClick = UndoExecute
      end
      object EditSeparator: TMenuItem
        Caption = '-'
      end
      object miCut: TMenuItem
        Action = acEditCut
      end
      object miCopy: TMenuItem
        Action = acEditCopy
      end
      object miPaste: TMenuItem
        Action = acEditPaste
      end
      object miDelete: TMenuItem
        Action = acEditDelete
      end
      object EditFindSeparator: TMenuItem
        Caption = '-'
      end
      object miFind: TMenuItem
        Action = acGeneralFind
      end
      object RowSeparator: TMenuItem
        Caption = '-'
      end
      object miAddRow: TMenuItem
        Action = acAddRow
      end
      object miDelRow: TMenuItem
        Action = acRemoveRow
      end
      object miClear: TMenuItem
        Action = acGeneralClear
      end
    end
    object View1: TMenuItem
      Caption = '&View'
      object miViewDisplay: TMenuItem
        Caption = '&Display'
        object miAllEntries: TMenuItem
          Caption = '&All entries'
          Checked = True
          RadioItem = True
          OnClick = ApplyFilterExecute
        end
        object miPartially: TMenuItem
          Tag = 1
          Caption = '&Partially translated'
          RadioItem = True
          OnClick = ApplyFilterExecute
        end
        object miUntranslated: TMenuItem
          Tag = 2
          Caption = '&Untranslated'
          RadioItem = True
          OnClick = ApplyFilterExecute
        end
        object Allnotcompleted1: TMenuItem
          Tag = 3
          Caption = 'All &not completed'
          RadioItem = True
          OnClick = ApplyFilterExecute
        end
      end
      object ViewSeparator: TMenuItem
        Caption = '-'
      end
      object miViewSort: TMenuItem
        Caption = '&Sort'
      end
      object HighlightSeparator: TMenuItem
        Caption = '-'
      end
      object Highlightduplicates1: TMenuItem
        Caption = '&Highlight duplicates'
        OnClick = Highlightduplicates1Click
      end
    end
    object Tools1: TMenuItem
      Caption = '&Tools'
      object miLanguages: TMenuItem
        Caption = '&Languages...'
        OnClick = miLanguagesClick
      end
      object miFont: TMenuItem
        Caption = 'Default &fonts...'
        OnClick = miFontClick
      end
      object MultilineSeparator: TMenuItem
        Caption = '-'
      end
      object miMultiline: TMenuItem
        Caption = '&Multi-line editor...'
        OnClick = miMultilineClick
      end
      object miExcludeBlanks: TMenuItem
        Caption = 'Exclude &blank rows'
        OnClick = miExcludeBlanksClick
      end
      object miCheckFmtStr: TMenuItem
        Caption = '&Check format strings'
        OnClick = miCheckFmtStrClick
      end
      object ShowSource1: TMenuItem
        Action = acStringsFindInSource
      end
      object StatisticsSeparator: TMenuItem
        Caption = '-'
      end
      object Statistics1: TMenuItem
        Caption = 'S&tatistics...'
        OnClick = Statistics1Click
      end
      object SettingsSeparator: TMenuItem
        Caption = '-'
      end
      object Settings1: TMenuItem
        Caption = '&Settings'
        object Autousedefaultfonts1: TMenuItem
          Caption = '&Use default fonts'
          OnClick = Autousedefaultfonts1Click
        end
      end
    end
    object Dictionary1: TMenuItem
      Caption = '&Dictionary'
      object miDictMan: TMenuItem
        Action = acDictionaryShow
      end
      object DictionarySeparator: TMenuItem
        Caption = '-'
      end
      object miDictAdd: TMenuItem
        Action = acDictionaryAddRow
      end
      object miDictAddAll: TMenuItem
        Action = acDictionaryAddAll
      end
      object miDictFind: TMenuItem
        Action = acDictionaryFindTranslation
      end
      object miDictSuggest: TMenuItem
        Action = acDictionarySuggest
      end
      object miDictAuto: TMenuItem
        Action = acDictionaryAutoTranslate
      end
    end
    object Help1: TMenuItem
      Caption = '&Help'
      object miHelpTopics: TMenuItem
        Caption = '&Help topics'
        OnClick = miHelpTopicsClick
      end
      object HelpSeparator: TMenuItem
        Caption = '-'
      end
      object AboutSeparator: TMenuItem
        Caption = '-'
      end
      object About1: TMenuItem
        Caption = '&About...'
        OnClick = About1Click
      end
    end
  end
  object popGrid: TPopupMenu
    OnPopup = popGridPopup
    object pmiExclude: TMenuItem
      Caption = 'Exclude from translation...'
      OnClick = pmiExcludeClick
    end
    object PopupGridSeparator: TMenuItem
      Caption = '-'
    end
    object pmiUndo: TMenuItem
      Caption = '&Undo'
      OnClick = UndoExecute
    end
    object pmiCut: TMenuItem
      Action = acEditCut
    end
    object pmiCopy: TMenuItem
      Action = acEditCopy
    end
    object pmiPaste: TMenuItem
      Action = acEditPaste
    end
    object pmiDelete: TMenuItem
      Action = acEditDelete
    end
    object PopupGridEndSeparator: TMenuItem
      Caption = '-'
    end
    object AddRow1: TMenuItem
      Action = acAddRow
    end
  end
  object popInplace: TPopupMenu
    OnPopup = popInplacePopup
    object Clearfield1: TMenuItem
      Caption = '&Clear field'
      OnClick = Clearfield1Click
    end
    object PropagateSeparator: TMenuItem
      Caption = '-'
    end
    object Propagate1: TMenuItem
      Caption = '&Propagate to all rows'
      OnClick = Propagate1Click
    end
  end
  object popExtended: TPopupMenu
    object FindbyName1: TMenuItem
      Action = acExtendedFindByName
    end
    object FindNext1: TMenuItem
      Action = acExtendedFindNext
    end
    object ExtendedPopupSeparator: TMenuItem
      Caption = '-'
    end
    object AddbyName1: TMenuItem
      Action = acExtendedAddByName
    end
  end
  object pmDropDown: TPopupMenu
    object EditasColor1: TMenuItem
      Caption = 'Edit as &colour...'
      OnClick = EditasColor1Click
    end
  end
  object ToolBar1: TToolBar
    Align = alTop
    object ToolButton1: TToolButton
    end
    object ToolButton2: TToolButton
    end
    object ToolButton3: TToolButton
    end
    object ToolButton4: TToolButton
    end
    object ToolButton5: TToolButton
    end
    object ToolButton6: TToolButton
    end
    object ToolButton7: TToolButton
    end
    object ToolButton8: TToolButton
    end
    object ToolButton9: TToolButton
    end
    object ToolButton10: TToolButton
    end
    object ToolButton11: TToolButton
    end
    object ToolButton12: TToolButton
    end
    object ToolButton13: TToolButton
    end
    object ToolButton14: TToolButton
    end
    object ToolButton15: TToolButton
    end
    object ToolButton16: TToolButton
    end
    object ToolButton17: TToolButton
    end
    object ToolButton18: TToolButton
    end
    object ToolButton19: TToolButton
    end
    object ToolButton20: TToolButton
    end
    object ToolButton21: TToolButton
    end
    object ToolButton22: TToolButton
    end
    object ToolButton23: TToolButton
    end
    object ToolButton24: TToolButton
    end
    object btDropDown: TBitBtn
      Caption = '...'
      OnClick = btDropDownClick
    end
  end
  object Panel1: TPanel
    Align = alClient
    BevelOuter = bvNone
    object tabsTranslations: TTabControl
      Align = alClient
      Tabs.Strings = (
        'Lists'
        'Extended translations')
      OnChange = tabsTranslationsChange
      object TreeView: TTreeView
        Align = alLeft
        Width = 180
        OnChange = TreeViewChange
        OnChanging = TreeViewChanging
        OnCollapsing = TreeViewCollapsing
        OnCustomDrawItem = TreeViewCustomDrawItem
      end
      object tvExtended: TTreeView
        Align = alLeft
        Width = 180
        Visible = False
        PopupMenu = popExtended
        OnChange = tvExtendedChange
        OnDblClick = tvExtendedDblClick
      end
      object VSplitter: TSplitter
        Align = alLeft
        OnMoved = VSplitterMoved
      end
      object pnlBackground: TPanel
        Align = alClient
        BevelOuter = bvNone
        object Grid1: THackGrid
          Align = alClient
          DefaultDrawing = False
          PopupMenu = popGrid
          OnDrawCell = Grid1DrawCell
          OnSelectCell = Grid1SelectCell
          OnDblClick = Grid1DblClick
          OnGetEditText = Grid1GetEditText
          OnSetEditText = Grid1SetEditText
          OnKeyDown = Grid1KeyDown
          OnKeyUp = Grid1KeyUp
          OnMouseDown = Grid1MouseDown
          OnMouseUp = Grid1MouseUp
          OnTopLeftChanged = Grid1TopLeftChanged
        end
      end
    end
  end
  object StatusBar: TStatusBar
    Align = alBottom
    Panels = <
      item
        Width = 200
      end
      item
        Width = 200
      end>
  end
  object odLoad: TOpenDialog
  end
  object sdSave: TSaveDialog
  end
  object fdOnGrid: TFindDialog
    OnFind = fdOnGridFind
  end
  object ColorDialog1: TColorDialog
  end
  object ImageList1: TImageList
  end
  object ImageList2: TImageList
  end
end
