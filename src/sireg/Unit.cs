/*
 * Registers the library's components, component editors, property editors, one action and one
 * selection editor with the form designer when Register is called. Components go onto the LanveVel
 * palette page in two calls, the second adding only the language combo. Most property editors
 * attach by exact property name to TStrings properties of
 * TsiCustomLang.ClassFactory.DefaultParent, so one strings editor and one exclusion editor each
 * serve several lists. The static constructor initializes the package's other units,
 * ExcludePropertyEditor last, and the runtime runs it before Register, so the factory singletons
 * Register reads have been set up.
 */
using System;

using Borland.Delphi;
using Borland.Vcl.SysUtils;
using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;

using raltaLia;
using siPropEditors;
using siLangRT;
using siLngLnk;
using siLngTLV;
using _exttransleditprop;
using _empty;
using siActns;
using siLangCombo;
using ExcludePropertyEditor;
using Borland.Vcl.Design.DesignIntf;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.ActnList;

namespace sireg {
  public class Unit {
    /// <summary>
    /// Puts the components on the LanveVel palette page and attaches their editors. Order matters
    /// only where one registration depends on another.
    /// </summary>
    public static void Register()
    {

      // Seven class references, each read from a factory singleton, go to the LanveVel page in one
      // call: base language, runtime, linked, TLV, dispatcher, label and form storage. The
      // language combo is added separately further down.
      Borland.Vcl.Classes.Unit.RegisterComponents("LanveVel",
        new Borland.Delphi.System.ClassReference[] { TsiLang.LangClass.langPrototype,
                                                     TsiLangRT.RuntimeComponentFactory.runtimeComponentSingleton,
                                                     TsiLangLinked.LinkedComponentFactory.linkedComponentSingleton,
                                                     TsiLangTLV.LangFactory.langTLVSingleton,
                                                     TsiLangDispatcher.DispatcherClass.dispatcherSingleton,
                                                     TsiLabel.LabelFactory.labelSingleton,
                                                     TsiFormStorage.ClassFactory.formStorageSingleton});
      // The translations editor becomes the component editor for DefaultParent; the dispatcher and
      // the combo get editors of their own later in this method.
      Borland.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor((Borland.Delphi.System.ClassReference)TsiCustomLang.ClassFactory.DefaultParent, (Borland.Vcl.Design.DesignIntf.TBaseComponentEditor.BaseComponentEditorRef)TTranslationsEditor.TranslationsEditorFactory.translationsEditorSingleton);
      // One strings editor serves eleven TStrings properties of DefaultParent, Captions through
      // Collections, and ListView_TreeView_Items on TsiLangTLV. A match needs the property type,
      // the owning class and this exact name, so renaming a property on the component means
      // changing the string here too.
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TStrings), TsiCustomLang.ClassFactory.DefaultParent, "Captions", TsiStringsProperty.StringsPropertyFactory.stringsPropertySingleton);
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TStrings), TsiCustomLang.ClassFactory.DefaultParent, "Hints", TsiStringsProperty.StringsPropertyFactory.stringsPropertySingleton);
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TStrings), TsiCustomLang.ClassFactory.DefaultParent, "DisplayLabels", TsiStringsProperty.StringsPropertyFactory.stringsPropertySingleton);
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TStrings), TsiCustomLang.ClassFactory.DefaultParent, "Strings", TsiStringsProperty.StringsPropertyFactory.stringsPropertySingleton);
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TStrings), TsiCustomLang.ClassFactory.DefaultParent, "Fonts", TsiStringsProperty.StringsPropertyFactory.stringsPropertySingleton);
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TStrings), TsiCustomLang.ClassFactory.DefaultParent, "MultiLines", TsiStringsProperty.StringsPropertyFactory.stringsPropertySingleton);
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TStrings), TsiCustomLang.ClassFactory.DefaultParent, "DlgsCaptions", TsiStringsProperty.StringsPropertyFactory.stringsPropertySingleton);
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TStrings), TsiCustomLang.ClassFactory.DefaultParent, "OtherStrings", TsiStringsProperty.StringsPropertyFactory.stringsPropertySingleton);
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TStrings), TsiCustomLang.ClassFactory.DefaultParent, "Locales", TsiStringsProperty.StringsPropertyFactory.stringsPropertySingleton);
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TStrings), TsiCustomLang.ClassFactory.DefaultParent, "CharSets", TsiStringsProperty.StringsPropertyFactory.stringsPropertySingleton);
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TStrings), TsiCustomLang.ClassFactory.DefaultParent, "Collections", TsiStringsProperty.StringsPropertyFactory.stringsPropertySingleton);
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TStrings), TsiLangTLV.LangFactory.langTLVSingleton, "ListView_TreeView_Items", TsiStringsProperty.StringsPropertyFactory.stringsPropertySingleton);
      // CommonContainer on the linked component is matched by its TsiCustomLang type rather than
      // TStrings, so it takes a separate editor.
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TsiCustomLang), TsiLangLinked.LinkedComponentFactory.linkedComponentSingleton, "CommonContainer", TCommonContainerProperty.CommonContainerPropertyFactory.commonContainerPropertySingleton);
      // The three exclusion lists, DoNotTranslate, ExcludedProperties and SmartExcludeProps, share
      // one editor; they are the same lists that DisplayExcludeDialog copies into its three list
      // boxes.
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TStrings), TsiCustomLang.ClassFactory.DefaultParent, "DoNotTranslate", TExcludePropertyEditor.ExcludePropertyEditorFactory.excludePropertyEditorSingleton);
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TStrings), TsiCustomLang.ClassFactory.DefaultParent, "ExcludedProperties", TExcludePropertyEditor.ExcludePropertyEditorFactory.excludePropertyEditorSingleton);
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TStrings), TsiCustomLang.ClassFactory.DefaultParent, "SmartExcludeProps", TExcludePropertyEditor.ExcludePropertyEditorFactory.excludePropertyEditorSingleton);
      // Adds the change-language action under the siLang category; the null third argument
      // supplies no resource class.
      Borland.Vcl.ActnList.Unit.RegisterActions("siLang", new TBasicAction.BasicActionRef[] { TsiLangChangeLanguage.ChangeLanguageActionFactory.changeLanguageActionSingleton }, null);
      // The dispatcher editor registered here is reused for the language combo at the end of this
      // method, so changes to TDispatcherEditor affect both components.
      Borland.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor((Borland.Delphi.System.ClassReference)TsiLangDispatcher.DispatcherClass.dispatcherSingleton, (Borland.Vcl.Design.DesignIntf.TBaseComponentEditor.BaseComponentEditorRef)TDispatcherEditor.DispatcherEditorFactory.dispatcherEditorSingleton);
      // ExtendedTranslations is a TCollection rather than TStrings, so it needs its own editor
      // type.
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TCollection), TsiCustomLang.ClassFactory.DefaultParent, "ExtendedTranslations", TExtendedTranslationsProperty.ExtendedTranslationsPropertyFactory.extendedTranslationsPropertySingleton);


      // The string property Language uses the same active-language editor on both DefaultParent
      // and the dispatcher.
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(String), TsiCustomLang.ClassFactory.DefaultParent, "Language", TActiveLanguageProperty.ActiveLanguagePropertyFactory.activeLanguagePropertySingleton);
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(String), TsiLangDispatcher.DispatcherClass.dispatcherSingleton, "Language", TActiveLanguageProperty.ActiveLanguagePropertyFactory.activeLanguagePropertySingleton);
      // A second call to the same page adds only the combo; its property and component editors are
      // registered right after it.
      Borland.Vcl.Classes.Unit.RegisterComponents("LanveVel",
        new Borland.Delphi.System.ClassReference[] { TsiLangCombo.LangComboFactory.langComboSingleton });
      // LanguageInfos on the combo is matched by its TLanguageInfos type.
      Borland.Vcl.Design.DesignIntf.Unit.RegisterPropertyEditor(typeof(TLanguageInfos), (TsiLangCombo.LangComboFactory.langComboSingleton), "LanguageInfos", TComboConfigurationProperty.ComboConfigurationPropertyFactory.comboConfigurationPropertySingleton);
      Borland.Vcl.Design.DesignIntf.Unit.RegisterComponentEditor((Borland.Delphi.System.ClassReference)TsiLangCombo.LangComboFactory.langComboSingleton, (Borland.Vcl.Design.DesignIntf.TBaseComponentEditor.BaseComponentEditorRef)TDispatcherEditor.DispatcherEditorFactory.dispatcherEditorSingleton);
      // The exclude command is offered on the designer's menu for any selected component.
      Borland.Vcl.Design.DesignIntf.Unit.RegisterSelectionEditor(typeof(System.ComponentModel.Component), typeof(TExcludeComponentEditor));
    }

    /// <summary>
    /// Empty; called only as the last step of the static constructor.
    /// </summary>
    public static void sireg() {
    }

    /// <summary>
    /// Runs before Register or sireg is first used and initializes every unit whose singletons
    /// Register reads. A unit that has already been initialized is not run again.
    /// </summary>
    static Unit() {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Classes.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Windows.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Messages.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Graphics.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Controls.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siPropEditors.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siLangRT.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siLngLnk.Unit).TypeHandle);
      // siLngTLV's initializer registers TsiLangTLV by name in the class registry, so this already
      // happens before Register is called.
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siLngTLV.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(_exttransleditprop.Unit).TypeHandle);
      // _empty's initializer adds its global atom and registers the finalizer that removes it, so
      // that side effect happens at this point rather than inside Register.
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(_empty.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siActns.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.ActnList.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.DesignIntf.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Design.DesignEditors.Unit).TypeHandle);
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siLangCombo.Unit).TypeHandle);
      // ExcludePropertyEditor comes last; its own initializer in turn initializes ExcludedEditor,
      // which holds DisplayExcludeDialog.
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ExcludePropertyEditor.Unit).TypeHandle);
      sireg();
    }
  }
}
