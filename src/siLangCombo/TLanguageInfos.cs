/*
 * Typed collection of TLanguageInfo items that remembers the component it belongs to. The indexer
 * and Add wrap the base TCollection calls and cast their results with as, so an item of another
 * type reads back as null. GetOwner gives FOwner to the base collection as its owner. The nested
 * LanguageInfosClass is a class-reference object whose CreateInstance builds new collections. Its
 * static constructor creates the shared Instance2 and forces the collection's own static setup to
 * run.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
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

namespace siLangCombo
{
    public partial class TLanguageInfos : Borland.Vcl.Classes.TCollection
    {
        // The combo the collection belongs to; TLanguageInfo reads it to find the combo to repaint.
        internal System.ComponentModel.Component FOwner;

        #region Get\Set Methods for published Properties

        internal TLanguageInfo GetItems(int Index) { return base.get_Items(Index) as TLanguageInfo; }
    
        internal void SetItems(int Index, [In]TLanguageInfo Value) { base.set_Items(Index, Value); }
        #endregion
        
        protected internal override System.MarshalByRefObject GetOwner()
        {
           // Reports the component given to the constructor as this collection's owner; it is null
           // if none was passed.
           return FOwner;
        }

        /// <summary>
        /// ItemClass decides which item class Add creates; AOwner is only stored here, not checked.
        /// </summary>
        public TLanguageInfos([TAliasType(typeof(TLanguageInfoClass))]TLanguageInfo.LanguageInfoFactory ItemClass, System.ComponentModel.Component AOwner) : base(ItemClass)
        {
            FOwner = AOwner;
        }

        public new TLanguageInfo Add() { return base.Add() as TLanguageInfo; }

        [System.Runtime.CompilerServices.IndexerName("Items")]
        [Browsable(false)]
        public TLanguageInfo this[int Index]
        {
        	get
        	{
            	return GetItems(Index);
        	}
        	[param:In]set
        	{
            	SetItems(Index, value);
        	}
        }
        
        static TLanguageInfos()
        {
            // Forces the unit's static constructor to run before this class is first used.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Unit ).TypeHandle );
        }
        
        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        public partial class LanguageInfosClass : Borland.Vcl.Classes.TCollection.CollectionClass
        {
            public static LanguageInfosClass Instance2;

            public LanguageInfosClass()
            {
                this.FInstanceTypeHandle=typeof(TLanguageInfos).TypeHandle;
                this.FClassParent=CollectionClass.Instance;
            }
            
            static LanguageInfosClass()
            {
                // Instance2 is filled once, when the nested class is first touched. The
                // collection's static constructor is then forced, so the unit setup has also run.
                TLanguageInfos.LanguageInfosClass.Instance2 = new TLanguageInfos.LanguageInfosClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TLanguageInfos).TypeHandle);
            }
            
            public virtual Object CreateInstance([TAliasType(typeof(TLanguageInfoClass))]TLanguageInfo.LanguageInfoFactory ItemClass, System.ComponentModel.Component AOwner)
            {
                return new TLanguageInfos(ItemClass, AOwner);
            }
        }
    }
    

}
