using System.Runtime.CompilerServices;
using Borland.Delphi.System;
using Borland.Vcl.Classes;

namespace siLangRT
{
    /// <summary>
    /// Unit that registers the run-time translation component class.
    /// </summary>
    public class Unit
    {
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Unit).TypeHandle);

            siLangRT();
        }

        /// <summary>
        /// Registers the class for streaming by name unless a class of that name is already known.
        /// </summary>
        public static void siLangRT()
        {
            if (Borland.Vcl.Classes.Unit.GetClass("TsiLangRT") == null)
                Borland.Vcl.Classes.Unit.RegisterClass((ClassReference)TsiLangRT.RuntimeComponentFactory.runtimeComponentSingleton);
        }
    }
}
