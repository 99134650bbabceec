/*
 * Gives TExtendedTranslationsProperty a class-reference object: one shared factory whose type
 * handle names that property editor type.
 */
using Borland.Delphi.System;

namespace _exttransleditprop
{
	public partial class TExtendedTranslationsProperty
	{
		/// <summary>class of TExtendedTranslationsProperty, as sireg registers it.</summary>
		public class ExtendedTranslationsPropertyFactory : ClassReference
		{
			/// <summary>
			/// Created once when the type loads, so every user shares this instance.
			/// </summary>
			public static ExtendedTranslationsPropertyFactory extendedTranslationsPropertySingleton = new ExtendedTranslationsPropertyFactory();

			public ExtendedTranslationsPropertyFactory()
			{
				FInstanceTypeHandle = typeof(TExtendedTranslationsProperty).TypeHandle;
			}
		}
	}
}
