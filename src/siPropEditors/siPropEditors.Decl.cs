using System.ComponentModel;
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.Design.DesignEditors;
using Borland.Vcl.Design.DesignIntf;
using raltaLia;

namespace siPropEditors
{
	public partial class Unit
	{
		/// <summary>The translation component the last editor command worked on.</summary>
		public static TsiCustomLang Comp;
	}

	public partial class TTranslationsEditor
	{
		/// <summary>class of TTranslationsEditor, as sireg registers it.</summary>
		public class TranslationsEditorFactory : TBaseComponentEditor.BaseComponentEditorRef
		{
			public static TranslationsEditorFactory translationsEditorSingleton = new TranslationsEditorFactory();

			public TranslationsEditorFactory()
			{
				FInstanceTypeHandle = typeof(TTranslationsEditor).TypeHandle;
			}
		}
	}

	public partial class TDispatcherEditor
	{
		/// <summary>class of TDispatcherEditor, as sireg registers it.</summary>
		public class DispatcherEditorFactory : TBaseComponentEditor.BaseComponentEditorRef
		{
			public static DispatcherEditorFactory dispatcherEditorSingleton = new DispatcherEditorFactory();

			public DispatcherEditorFactory()
			{
				FInstanceTypeHandle = typeof(TDispatcherEditor).TypeHandle;
			}
		}
	}

	public partial class TsiStringsProperty
	{
		/// <summary>class of TsiStringsProperty, as sireg registers it.</summary>
		public class StringsPropertyFactory : ClassReference
		{
			public static StringsPropertyFactory stringsPropertySingleton = new StringsPropertyFactory();

			public StringsPropertyFactory()
			{
				FInstanceTypeHandle = typeof(TsiStringsProperty).TypeHandle;
			}
		}
	}

	public partial class TActiveLanguageProperty
	{
		/// <summary>class of TActiveLanguageProperty, as sireg registers it.</summary>
		public class ActiveLanguagePropertyFactory : ClassReference
		{
			public static ActiveLanguagePropertyFactory activeLanguagePropertySingleton = new ActiveLanguagePropertyFactory();

			public ActiveLanguagePropertyFactory()
			{
				FInstanceTypeHandle = typeof(TActiveLanguageProperty).TypeHandle;
			}
		}
	}

	public partial class TComboConfigurationProperty
	{
		/// <summary>class of TComboConfigurationProperty, as sireg registers it.</summary>
		public class ComboConfigurationPropertyFactory : ClassReference
		{
			public static ComboConfigurationPropertyFactory comboConfigurationPropertySingleton = new ComboConfigurationPropertyFactory();

			public ComboConfigurationPropertyFactory()
			{
				FInstanceTypeHandle = typeof(TComboConfigurationProperty).TypeHandle;
			}
		}
	}

	public partial class TCommonLang
	{
		public partial class CommonLangClass
		{
			public static CommonLangClass Instance2;
		}
	}

	/// <summary>
	/// Editor of TsiLangLinked.CommonContainer: a component reference whose values are the
	/// translation components of the form (the property's type).
	/// </summary>
	public class TCommonContainerProperty : TComponentProperty
	{
		public TCommonContainerProperty(IDesigner ADesigner, int APropCount) : base(ADesigner, APropCount)
		{
		}

		/// <summary>class of TCommonContainerProperty, as sireg registers it.</summary>
		public class CommonContainerPropertyFactory : ClassReference
		{
			public static CommonContainerPropertyFactory commonContainerPropertySingleton = new CommonContainerPropertyFactory();

			public CommonContainerPropertyFactory()
			{
				FInstanceTypeHandle = typeof(TCommonContainerProperty).TypeHandle;
			}
		}
	}
}
