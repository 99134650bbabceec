using System.Runtime.CompilerServices;
using Borland.Delphi.System;
using Borland.Vcl.Classes;

namespace siLangCombo
{
    /// <summary>
    /// Unit that registers the language combo box and its collection item class.
    /// </summary>
    public class Unit
    {
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.StdCtrls.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Unit).TypeHandle);

            siLangCombo();
        }

        /// <summary>
        /// Registers the combo class for streaming by name unless a class of that name is already
        /// known.
        /// </summary>
        public static void siLangCombo()
        {
            if (Borland.Vcl.Classes.Unit.GetClass("TsiLangCombo") == null)
                Borland.Vcl.Classes.Unit.RegisterClass((ClassReference)TsiLangCombo.LangComboFactory.langComboSingleton);
        }
    }
}
