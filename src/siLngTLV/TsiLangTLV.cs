/*
 * Keeps a string list of translation lines for the item texts of every TTreeView and TListView
 * that shares this component's owner, on top of a base language component that handles the rest.
 * BuildList walks the owner's components and adds one line per item, keyed as
 * ComponentName.Items[index].Text or .Caption. If a line already exists, BuildList refreshes it
 * instead. ChangeLanguage walks the same items and writes back the text found for each key.
 * Notification drops the lines of a component being removed, using the same prefix test as
 * IsCompIncluded. The remaining members forward inherited properties unchanged, and a nested
 * factory creates instances for an owner.
 */
using System;
using Borland.Delphi;
using System.Runtime.InteropServices;


namespace siLngTLV
{
  
  /// <summary>
  /// Translates the item texts of TTreeView and TListView components.
  /// </summary>
  public class TsiLangTLV : raltaLia.TsiCustomLang
  {
    // Fields
    
    // The list is created with the field, before the base constructor runs: the base
    // constructor's nag dialog already sends notifications, and Notification reads this list.
    private Borland.Vcl.Classes.TStrings FLVTVItems = new Borland.Vcl.Classes.TStringList();
    
    /// <summary>
    /// Set once the first Dispose has finished, so a second call neither frees the list again nor
    /// disposes the base twice.
    /// </summary>
    private bool Disposed_;
    
    // Methods
    
    internal void SetLVTVItems([In] Borland.Vcl.Classes.TStrings Value)
    {
      // Passing the same list instance back does nothing. Any other list has its lines copied into
      // this one.
      if (!object.Equals(Value, this.FLVTVItems))
      {
        this.FLVTVItems.Assign((MarshalByRefObject) Value);
        // Retranslates at once, so the newly assigned lines show up on the live tree and list
        // items without a separate call.
        this.ChangeLanguage();
      }
    }
    
    protected internal override void Notification(System.ComponentModel.Component AComponent, Borland.Vcl.Classes.TOperation Operation)
    {
      // The inherited handling runs before this component's own lines are pruned.
      base.Notification(AComponent, Operation);
      // Work is done only for the removal of some other component whose name plus a dot begins at
      // least one line. The removal of this component itself is ignored, and so is any component
      // with no lines.
      if ((Operation == Borland.Vcl.Classes.TOperation.opRemove) && (!object.Equals(AComponent, this) && this.IsCompIncluded(global::Borland.Vcl.Classes.TComponentHelper.get_Name(AComponent))))
      {
        // Walks backwards so that deleting a line does not shift the indices still to be visited.
        // For a removed TreeView1, every line starting with TreeView1. goes. A line for TreeView10
        // stays, because the dot must follow the full name.
        for (int index = this.FLVTVItems.Count - 1; index >= 0; index--)
        {
          // The prefix depends only on AComponent, so it is the same on every pass of the loop.
          string prefix = global::Borland.Vcl.Classes.TComponentHelper.get_Name(AComponent) + ".";
          // Pos returns the 1-based position of the prefix, or 0 when it is absent, so equality
          // with 1 means the line starts with the prefix.
          if (Borland.Delphi.System.Unit.Pos(prefix, this.FLVTVItems.get_Strings(index)) == 1)
            this.FLVTVItems.Delete(index);
        }
      }
    }
    
    /// <summary>
    /// Returns true as soon as a line starts with AName plus a dot, and false for an empty list.
    /// The dot keeps names apart: ListView1.Items[1] does not match a line for ListView1.Items[12].
    /// Callers pass either a bare component name or a full item key.
    /// </summary>
    protected internal bool IsCompIncluded(string AName)
    {
      bool result = false;
      int lastIndex = this.FLVTVItems.Count - 1;
      for (int index = 0; index <= lastIndex; index++)
      {
        if (Borland.Delphi.System.Unit.Pos(AName + ".", this.FLVTVItems.get_Strings(index)) == 1)
        {
          result = true;
          break;
        }
      }
      return result;
    }
    
    /// <summary>
    /// Removes only the first line that starts with AName plus a dot. The loop stops right after
    /// the deletion, so the shifted indices are never read, and any later lines with the same
    /// prefix stay.
    /// </summary>
    protected internal void DeleteLine(string AName)
    {
      int lastIndex = this.FLVTVItems.Count - 1;
      for (int index = 0; index <= lastIndex; index++)
      {
        if (Borland.Delphi.System.Unit.Pos(AName + ".", this.FLVTVItems.get_Strings(index)) == 1)
        {
          this.FLVTVItems.Delete(index);
          break;
        }
      }
    }
    
    /// <summary>
    /// The owner passed here is the container whose components BuildList and ChangeLanguage later
    /// scan.
    /// </summary>
    public TsiLangTLV(System.ComponentModel.Component AOwner) : 
        base(AOwner)
    {
      // The list is freed in Dispose, so this component owns it for its whole lifetime.
    }
    
    /// <summary>
    /// Runs its body once per instance, guarded by Disposed_.
    /// </summary>
    public override void Dispose()
    {
      if (!this.Disposed_)
      {
        // The list is freed before the base is disposed, and the flag is set only after both steps
        // have run.
        this.FLVTVItems.Free();
        base.Dispose();
        this.Disposed_ = true;
      }
    }
    
    /// <summary>
    /// Merges the current item texts of the owner's tree and list views into FLVTVItems. New items
    /// get fresh lines, and items that already have one are refreshed in place.
    /// </summary>
    public override void BuildList()
    {
      // The base entries are built first; the item lines then go into this component's own list.
      base.BuildList();
      // Only components held directly by the owner are scanned, so views owned by another
      // component are not seen.
      System.ComponentModel.Component owner = global::Borland.Vcl.Classes.TComponentHelper.get_Owner((System.ComponentModel.Component) this);
      int lastComponent = global::Borland.Vcl.Classes.TComponentHelper.get_ComponentCount(owner) - 1;
      for (int componentIndex = 0; componentIndex <= lastComponent; componentIndex++)
      {
        System.ComponentModel.Component component = global::Borland.Vcl.Classes.TComponentHelper.get_Components(owner, componentIndex);
        if (component is Borland.Vcl.ComCtrls.TTreeView)
        {
          Borland.Vcl.ComCtrls.TTreeView treeView = component as Borland.Vcl.ComCtrls.TTreeView;
          int lastItem = treeView.Items.Count - 1;
          for (int itemIndex = 0; itemIndex <= lastItem; itemIndex++)
          {
            // The key names the item by its position. Inserting, removing or reordering items
            // therefore changes which line belongs to which item.
            string itemName = global::Borland.Vcl.Classes.TComponentHelper.get_Name(component) + ".Items[" + global::Borland.Vcl.SysUtils.Unit.IntToStr(itemIndex) + "]";
            // An item that already has a line gets no second one. The existing line is instead
            // handed to ReplaceStringValue with the control's current text and ActiveLanguage.
            if (!(this.IsCompIncluded(itemName)))
            {
              // A new line holds the key, a delimiter, the item's current text, one more
              // delimiter, then one delimiter per language. With LangDelim 9 (tab) and
              // NumOfLanguages 2, item 0 of TreeView1 reading Root gives TreeView1.Items[0].Text,
              // a tab, Root and three more tabs.
              string line = itemName + ".Text" + (char) this.LangDelim + treeView.Items[itemIndex].Text + (char) this.LangDelim;
              int languageCount = this.NumOfLanguages;
              for (int language = 1; language <= languageCount; language++)
                line += (char) this.LangDelim;
              // Lines are appended in the order the owner's components and their items are
              // scanned.
              this.FLVTVItems.Add(line);
            }
            else
              this.ReplaceStringValue(this.FLVTVItems, treeView.Items[itemIndex].Text, itemName + ".Text", this.ActiveLanguage);
          }
        }
        // A separate test rather than an else. The list-view branch mirrors the tree-view one but
        // keys on Caption instead of Text.
        if (component is Borland.Vcl.ComCtrls.TListView)
        {
          Borland.Vcl.ComCtrls.TListView listView = component as Borland.Vcl.ComCtrls.TListView;
          int lastItem = listView.Items.Count - 1;
          for (int itemIndex = 0; itemIndex <= lastItem; itemIndex++)
          {
            string itemName = global::Borland.Vcl.Classes.TComponentHelper.get_Name(component) + ".Items[" + global::Borland.Vcl.SysUtils.Unit.IntToStr(itemIndex) + "]";
            if (!(this.IsCompIncluded(itemName)))
            {
              // Same layout as the tree-view line, with .Caption in the key and the item's caption
              // as the first value.
              string line = itemName + ".Caption" + (char) this.LangDelim + listView.Items[itemIndex].Caption + (char) this.LangDelim;
              int languageCount = this.NumOfLanguages;
              for (int language = 1; language <= languageCount; language++)
                line += (char) this.LangDelim;
              this.FLVTVItems.Add(line);
            }
            else
              this.ReplaceStringValue(this.FLVTVItems, listView.Items[itemIndex].Caption, itemName + ".Caption", this.ActiveLanguage);
          }
        }
      }
    }
    
    /// <summary>
    /// Pushes the texts stored in FLVTVItems onto the live items after the base has switched its
    /// own translations.
    /// </summary>
    public override void ChangeLanguage()
    {
      base.ChangeLanguage();
      System.ComponentModel.Component owner = global::Borland.Vcl.Classes.TComponentHelper.get_Owner((System.ComponentModel.Component) this);
      int lastComponent = global::Borland.Vcl.Classes.TComponentHelper.get_ComponentCount(owner) - 1;
      for (int componentIndex = 0; componentIndex <= lastComponent; componentIndex++)
      {
        System.ComponentModel.Component component = global::Borland.Vcl.Classes.TComponentHelper.get_Components(owner, componentIndex);
        if (component is Borland.Vcl.ComCtrls.TTreeView)
        {
          Borland.Vcl.ComCtrls.TTreeView treeView = component as Borland.Vcl.ComCtrls.TTreeView;
          int lastItem = treeView.Items.Count - 1;
          for (int itemIndex = 0; itemIndex <= lastItem; itemIndex++)
          {
            string itemName = global::Borland.Vcl.Classes.TComponentHelper.get_Name(component) + ".Items[" + global::Borland.Vcl.SysUtils.Unit.IntToStr(itemIndex) + "]";
            // Items without a line are left unchanged. This covers items added after the last
            // BuildList, because their positional key has no line.
            if (this.IsCompIncluded(itemName))
            {
              // The third argument is true only when TranslateType is ttGetDefault.
              string text = this.GetTextFrom(this.FLVTVItems, itemName + ".Text", this.TranslateType == raltaLia.TTranslateType.ttGetDefault);
              // An empty or null result leaves the item's current text in place instead of
              // blanking it.
              if (!string.IsNullOrEmpty(text))
                treeView.Items[itemIndex].Text = text;
            }
          }
        }
        if (component is Borland.Vcl.ComCtrls.TListView)
        {
          Borland.Vcl.ComCtrls.TListView listView = component as Borland.Vcl.ComCtrls.TListView;
          int lastItem = listView.Items.Count - 1;
          for (int itemIndex = 0; itemIndex <= lastItem; itemIndex++)
          {
            string itemName = global::Borland.Vcl.Classes.TComponentHelper.get_Name(component) + ".Items[" + global::Borland.Vcl.SysUtils.Unit.IntToStr(itemIndex) + "]";
            if (this.IsCompIncluded(itemName))
            {
              // Same lookup as for tree items, under the .Caption key.
              string text = this.GetTextFrom(this.FLVTVItems, itemName + ".Caption", this.TranslateType == raltaLia.TTranslateType.ttGetDefault);
              if (!string.IsNullOrEmpty(text))
                listView.Items[itemIndex].Caption = text;
            }
          }
        }
      }
    }
    
    /// <summary>
    /// Each get_, set_ and stored_ method from here down forwards to the inherited member of the
    /// same name without adding behaviour, apart from the ListView_TreeView_Items members further
    /// on.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    public Borland.Vcl.Classes.TStrings get_Captions()
    {
      return base.Captions;
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public void set_Captions(Borland.Vcl.Classes.TStrings Value)
    {
      base.Captions = Value;
    }
    
    public bool stored_Captions()
    {
      return base.stored_Captions();
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public Borland.Vcl.Classes.TStrings get_Hints()
    {
      return base.Hints;
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public void set_Hints(Borland.Vcl.Classes.TStrings Value)
    {
      base.Hints = Value;
    }
    
    public bool stored_Hints()
    {
      return base.stored_Hints();
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public Borland.Vcl.Classes.TStrings get_DisplayLabels()
    {
      return base.DisplayLabels;
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public void set_DisplayLabels(Borland.Vcl.Classes.TStrings Value)
    {
      base.DisplayLabels = Value;
    }
    
    public bool stored_DisplayLabels()
    {
      return base.stored_DisplayLabels();
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public Borland.Vcl.Classes.TStrings get_Strings()
    {
      return base.Strings;
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public void set_Strings(Borland.Vcl.Classes.TStrings Value)
    {
      base.Strings = Value;
    }
    
    public bool stored_Strings()
    {
      return base.stored_Strings();
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public Borland.Vcl.Classes.TStrings get_Fonts()
    {
      return base.Fonts;
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public void set_Fonts(Borland.Vcl.Classes.TStrings Value)
    {
      base.Fonts = Value;
    }
    
    public bool stored_Fonts()
    {
      return base.stored_Fonts();
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public Borland.Vcl.Classes.TStrings get_MultiLines()
    {
      return base.MultiLines;
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public void set_MultiLines(Borland.Vcl.Classes.TStrings Value)
    {
      base.MultiLines = Value;
    }
    
    public bool stored_MultiLines()
    {
      return base.stored_MultiLines();
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public Borland.Vcl.Classes.TStrings get_OtherStrings()
    {
      return base.OtherStrings;
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public void set_OtherStrings(Borland.Vcl.Classes.TStrings Value)
    {
      base.OtherStrings = Value;
    }
    
    public bool stored_OtherStrings()
    {
      return base.stored_OtherStrings();
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public Borland.Vcl.Classes.TStrings get_CharSets()
    {
      return base.CharSets;
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public void set_CharSets(Borland.Vcl.Classes.TStrings Value)
    {
      base.CharSets = Value;
    }
    
    public bool stored_CharSets()
    {
      return base.stored_CharSets();
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public Borland.Vcl.Classes.TStrings get_Collections()
    {
      return base.Collections;
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public void set_Collections(Borland.Vcl.Classes.TStrings Value)
    {
      base.Collections = Value;
    }
    
    public bool stored_Collections()
    {
      return base.stored_Collections();
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public Borland.Vcl.Classes.TStrings get_DlgsCaptions()
    {
      return base.DlgsCaptions;
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public void set_DlgsCaptions(Borland.Vcl.Classes.TStrings Value)
    {
      base.DlgsCaptions = Value;
    }
    
    public bool stored_DlgsCaptions()
    {
      return base.stored_DlgsCaptions();
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public Borland.Vcl.Classes.TStrings get_Locales()
    {
      return base.Locales;
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public void set_Locales(Borland.Vcl.Classes.TStrings Value)
    {
      base.Locales = Value;
    }
    
    public bool stored_Locales()
    {
      return base.stored_Locales();
    }
    
    /// <summary>
    /// The attributes only declare a designer default and visibility, and the value lives in the
    /// base. NumOfLanguages sets how many trailing delimiters BuildList appends to each new line.
    /// </summary>
    [global::System.ComponentModel.DefaultValue((int) 1)]
    [global::System.ComponentModel.Browsable(true)]
    public int NumOfLanguages
    {
      get
      {
        return base.NumOfLanguages;
      }
      set
      {
        base.NumOfLanguages = value;
      }
    }
    
    /// <summary>
    /// ActiveLanguage is the slot BuildList passes to ReplaceStringValue for items that already
    /// have a line.
    /// </summary>
    [global::System.ComponentModel.DefaultValue((int) 1)]
    [global::System.ComponentModel.Browsable(true)]
    public int ActiveLanguage
    {
      get
      {
        return base.ActiveLanguage;
      }
      set
      {
        base.ActiveLanguage = value;
      }
    }
    
    [global::System.ComponentModel.DefaultValue((short) 0)]
    [global::System.ComponentModel.Browsable(true)]
    public bool ChangeLocales
    {
      get
      {
        return base.ChangeLocales;
      }
      [param: In]
      set
      {
        base.ChangeLocales = value;
      }
    }
    
    [global::System.ComponentModel.Browsable(true)]
    public raltaLia.TsiLangDispatcher LangDispatcher
    {
      get
      {
        return base.LangDispatcher;
      }
      [param: In]
      set
      {
        base.LangDispatcher = value;
      }
    }
    
    /// <summary>
    /// Synchronized locks on the instance for the whole call. The event accessors further down are
    /// locked the same way.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public Borland.Vcl.Classes.TNotifyEvent get_OnChangeLanguage()
    {
      return base.get_OnChangeLanguage();
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void set_OnChangeLanguage(Borland.Vcl.Classes.TNotifyEvent Value)
    {
      base.set_OnChangeLanguage(Value);
    }
    
    /// <summary>
    /// BuildList casts this to char to separate the fields of each line, and the declared default 9
    /// is the tab character.
    /// </summary>
    [global::System.ComponentModel.DefaultValue((short) 9)]
    [global::System.ComponentModel.Browsable(true)]
    public byte LangDelim
    {
      get
      {
        return base.LangDelim;
      }
      set
      {
        base.LangDelim = value;
      }
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public Borland.Vcl.Classes.TStrings get_DoNotTranslate()
    {
      return base.DoNotTranslate;
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public void set_DoNotTranslate(Borland.Vcl.Classes.TStrings Value)
    {
      base.DoNotTranslate = Value;
    }
    
    public bool stored_DoNotTranslate()
    {
      return base.stored_DoNotTranslate();
    }
    
    [global::System.ComponentModel.Browsable(true)]
    public Borland.Vcl.Classes.TStrings LangNames
    {
      get
      {
        return base.LangNames;
      }
      [param: In]
      set
      {
        base.LangNames = value;
      }
    }
    
    [global::System.ComponentModel.Browsable(true)]
    public string Language
    {
      get
      {
        return base.Language;
      }
      [param: In]
      set
      {
        base.Language = value;
      }
    }
    
    /// <summary>
    /// ChangeLanguage compares this with ttGetDefault to choose the flag it passes to GetTextFrom.
    /// </summary>
    [global::System.ComponentModel.DefaultValue((short) 0)]
    [global::System.ComponentModel.Browsable(true)]
    public raltaLia.TTranslateType TranslateType
    {
      get
      {
        return base.TranslateType;
      }
      set
      {
        base.TranslateType = value;
      }
    }
    
    /// <summary>
    /// The getter exposes the live list, not a copy. The setter goes through SetLVTVItems, which
    /// copies lines and retranslates.
    /// </summary>
    public Borland.Vcl.Classes.TStrings ListView_TreeView_Items
    {
      get
      {
        return this.FLVTVItems;
      }
      [param: In]
      set
      {
        this.SetLVTVItems(value);
      }
    }
    
    /// <summary>
    /// Not stored
    /// </summary>
    public bool stored_ListView_TreeView_Items()
    {
      // Always false, unlike the other stored_ methods in this class, which defer to the base.
      return false;
    }
    
    [global::System.ComponentModel.DefaultValue((short) 0)]
    [global::System.ComponentModel.Browsable(true)]
    public raltaLia.TsiLangOptions Options
    {
      get
      {
        return base.Options;
      }
      [param: In]
      set
      {
        base.Options = value;
      }
    }
    
    [global::System.ComponentModel.DefaultValue((short) 0)]
    [global::System.ComponentModel.Browsable(true)]
    public bool NeedAllDlgs
    {
      get
      {
        return base.NeedAllDlgs;
      }
      [param: In]
      set
      {
        base.NeedAllDlgs = value;
      }
    }
    
    [global::System.ComponentModel.DefaultValue((short) -1)]
    [global::System.ComponentModel.Browsable(true)]
    public Borland.Vcl.Controls.TCursor ChangingCursor
    {
      get
      {
        return base.ChangingCursor;
      }
      set
      {
        base.ChangingCursor = value;
      }
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public Borland.Vcl.Classes.TStrings get_ExcludedProperties()
    {
      return base.ExcludedProperties;
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public void set_ExcludedProperties(Borland.Vcl.Classes.TStrings Value)
    {
      base.ExcludedProperties = Value;
    }
    
    public bool stored_ExcludedProperties()
    {
      return base.stored_ExcludedProperties();
    }
    
    [global::System.ComponentModel.Browsable(true)]
    [global::System.ComponentModel.DefaultValue((short) 0)]
    public bool DoRaiseExceptions
    {
      get
      {
        return base.DoRaiseExceptions;
      }
      set
      {
        base.DoRaiseExceptions = value;
      }
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public raltaLia.TsiExtendedItems get_ExtendedTranslations()
    {
      return base.ExtendedTranslations;
    }
    
    [global::System.Runtime.CompilerServices.SpecialName]
    public void set_ExtendedTranslations([In] raltaLia.TsiExtendedItems Value)
    {
      base.ExtendedTranslations = Value;
    }
    
    public bool stored_ExtendedTranslations()
    {
      return base.stored_ExtendedTranslations();
    }
    
    public event Borland.Vcl.Classes.TNotifyEvent OnChangeLanguage
    {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
      {
        base.OnChangeLanguage += value;
      }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
      {
        base.OnChangeLanguage -= value;
      }
    }
    
    /// <summary>
    /// Forces the static initializer of siLngTLV.Unit to run before this class is first used.
    /// </summary>
    static TsiLangTLV()
    {
      global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siLngTLV.Unit).TypeHandle);
    }
    
    /// <summary>
    /// Lets the base class create TsiLangTLV instances. The constructor records the instance type
    /// and parent, and CreateComponent builds one for a given owner.
    /// </summary>
    [global::System.CLSCompliant(false)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class LangFactory : raltaLia.TsiCustomLang.ClassFactory
    {
      
      // Fields
      
      public static TsiLangTLV.LangFactory langTLVSingleton;
      
      // Methods
      
      public LangFactory()
      {
        // The type handle ties this factory to TsiLangTLV, and the parent is the base factory's
        // default.
        this.FInstanceTypeHandle = typeof(TsiLangTLV).TypeHandle;
        this.FClassParent = raltaLia.TsiCustomLang.ClassFactory.DefaultParent;
      }
      
      static LangFactory()
      {
        // The singleton is created first. TsiLangTLV's class constructor is then forced, and it in
        // turn runs siLngTLV.Unit's.
        siLngTLV.TsiLangTLV.LangFactory.langTLVSingleton = new TsiLangTLV.LangFactory();
        global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siLngTLV.TsiLangTLV).TypeHandle);
      }
      
      public override object CreateComponent(System.ComponentModel.Component AOwner)
      {
        // Each call returns a new instance attached to the given owner, whose components that
        // instance will later scan.
        return new TsiLangTLV(AOwner);
      }
    }
  }
}
