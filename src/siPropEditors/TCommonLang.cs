/*
 * Language component that adds no behaviour of its own to raltaLia.TsiCustomLang; its constructor
 * only passes the owner on. The nested CommonLangClass is its class-reference object: it creates
 * one shared Instance2 on first use and builds new components through CreateComponent.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Controls;
using Borland.Vcl.Forms;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Graphics;
using Borland.Vcl.Dialogs;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Types;
using Borland.Vcl.Menus;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.Classes;
using Borland.Vcl.Buttons;
using Borland.Vcl.ComCtrls;

namespace siPropEditors
{
    public partial class TCommonLang : raltaLia.TsiCustomLang
    {
        static TCommonLang()
        {
            // Makes sure the unit's static setup has run before any instance exists.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Unit ).TypeHandle );
        }
    
        public TCommonLang(System.ComponentModel.Component AOwner) : base(AOwner)
        {
        }
        
        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        public partial class CommonLangClass : raltaLia.TsiCustomLang.ClassFactory
        {
            public CommonLangClass()
            {
                this.FInstanceTypeHandle=typeof(TCommonLang).TypeHandle;
                // Links this class reference to the default TsiCustomLang class reference as its
                // parent.
                this.FClassParent=raltaLia.TsiCustomLang.ClassFactory.DefaultParent;
            }
            
            static CommonLangClass()
            {
                // Created once, when the nested class is first used; the static constructor of
                // TCommonLang is then forced to run.
                TCommonLang.CommonLangClass.Instance2 = new TCommonLang.CommonLangClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TCommonLang).TypeHandle);
            }
            
            public override Object CreateComponent(System.ComponentModel.Component AOwner)
            {
                return new TCommonLang(AOwner);
            }
        }
    }
}
