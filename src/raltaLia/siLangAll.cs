/*
 * Describes one item of a TsiExtendedItems collection: an identifier, a values string, a property
 * type kind and an optional related component. The Identifier getter rewrites the part before the
 * first "." to name either the related component or the owner's class. IsRoot tests whether the
 * identifier starts with that class name. DefineProperties streams the values string as the binary
 * property "ValuesEx" through ReadValues and WriteValues, and IsValueChanged decides whether it is
 * written.
 */
namespace raltaLia {
    #pragma warning disable 1684
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Borland.Delphi;
    using Borland.Delphi.System;
    using Borland.Vcl;
    using Borland.Vcl.Classes;
    using Borland.Vcl.SysUtils;
    using Borland.Vcl.TypInfo;
    using DelphiUnit = Borland.Delphi.System.Unit;
    using SysUtils = Borland.Vcl.SysUtils.Unit;
    
    /// <summary>
    /// Marks this type as a set whose elements are AnsiChar.
    /// </summary>
    [TSetElementTypeAttribute(typeof(AnsiChar))]
    public class AnsiCharSet : TUniqueTypeModifier {
    }
    
    /// <summary>TsiExtendedItem = class</summary>
    public partial class TsiExtendedItem : TCollectionItem {
        
        internal string FIdentifier;
        
        internal string FValues;
        
        internal TTypeKind FPropertyType;
        
        internal bool FIsRoot = default;
        
        /// <summary>
        /// Component whose name replaces the identifier's leading part in GetIdentifier; when null,
        /// FIdentifier is returned as stored.
        /// </summary>
        internal Component FRelComponent;
        
        internal void SetIdentifier([System.Runtime.InteropServices.In()] string Value) {
            FIdentifier = Value;
        }
        
        internal void SetPropertyType([System.Runtime.InteropServices.In()] TTypeKind Value) {
            FPropertyType = Value;
        }
        
        internal void SetValues([System.Runtime.InteropServices.In()] string Value) {
            FValues = Value;
        }
        
        internal void SetRelComponent([System.Runtime.InteropServices.In()] Component Value) {
            FRelComponent = Value;
        }
        
        internal string GetIdentifier() {
            if ((FRelComponent != null)) {
                // When the related component is the owner of the collection's owner, that owner's
                // class name is used in place of a component name.
                if (FRelComponent.Equals(TComponentHelper.get_Owner(((raltaLia.TsiExtendedItems)(Collection)).GetOwner() as Component))) {
                    return (TObjectHelper.ClassName(TObjectHelper.ClassType(TComponentHelper.get_Owner(((raltaLia.TsiExtendedItems)(Collection)).GetOwner() as Component))) +
                        DelphiUnit.Copy(FIdentifier, DelphiUnit.Pos(".", FIdentifier), 
                                    int.MaxValue));
                }
                else {
                    // The suffix keeps the "." itself because Pos is one-based: with FIdentifier
                    // "Form1.Caption" and a related component named "Button1", the result is
                    // "Button1.Caption".
                    return (TComponentHelper.get_Name(FRelComponent) + DelphiUnit.Copy(FIdentifier, 
                                    DelphiUnit.Pos(".", FIdentifier), int.MaxValue));
                }
            }
            return FIdentifier;
        }
        
        internal bool GetIsRoot() {
            // True when Identifier, after the rewrite above, begins at position 1 with the owner's
            // class name followed by ".".
            return (SysUtils.AnsiPos((TObjectHelper.ClassName(TObjectHelper.ClassType(TComponentHelper.get_Owner(((raltaLia.TsiExtendedItems)(Collection)).FOwner))) + 
                        "."), Identifier) == 1);
        }
        
        protected override string GetDisplayName() {
            string Result = default;
            Result = FIdentifier;
            // An empty identifier falls back to the inherited display name.
            if (DelphiUnit.String_op_Equality(Result, "")) {
                Result = base.GetDisplayName();
            }
            return Result;
        }

        /// <summary>procedure TsiExtendedItem.ReadValues</summary>
        /// <remarks>Original declaration: procedure ReadValues(Stream: TStream); protected;</remarks>
        protected internal void ReadValues(TStream Stream) {
            byte[] Buffer = default;
            if ((Stream.Size == 0L)) {
                FValues = "";
            }
            else {
                // The whole stream is read into one buffer of Stream.Size bytes and converted with
                // StringOf; a zero-size stream gives "".
                Buffer = new byte[System.Math.Max(0, ((int)(Stream.Size)))];
                Stream.Read(ref Buffer, ((int)(Stream.Size)));
                FValues = DelphiUnit.StringOf(Buffer);
            }
        }
        
        /// <summary>procedure TsiExtendedItem.WriteValues</summary>
        /// <remarks>Original declaration: procedure WriteValues(Stream: TStream); protected;</remarks>
        protected internal void WriteValues(TStream Stream) {
            byte[] Buffer = default;
            // Writes the bytes that BytesOf produces for FValues; an empty string writes nothing.
            if (DelphiUnit.String_op_Inequality(FValues, "")) {
                Buffer = DelphiUnit.BytesOf(FValues);
                Stream.Write(Buffer, Buffer.Length);
            }
        }
        
        /// <summary>procedure TsiExtendedItem.DefineProperties</summary>
        /// <remarks>Original declaration: procedure DefineProperties(Filer: TFiler); override;</remarks>
        protected override void DefineProperties(TFiler Filer) {
            FilerState tmp = default;
            tmp.Filer = Filer;
            base.DefineProperties(tmp.Filer);
            // The last argument is the has-data flag, so IsValueChanged decides whether "ValuesEx"
            // is stored at all; tmp carries the filer so it can be passed by reference.
            tmp.Filer.DefineBinaryProperty("ValuesEx", new TStreamProc(ReadValues), 
                    new TStreamProc(WriteValues), IsValueChanged(this, ref tmp));
        }
        
        /// <summary>procedure TsiExtendedItem.AssignTo</summary>
        /// <remarks>Original declaration: procedure AssignTo(Dest: TPersistent); override;</remarks>
        protected override void AssignTo(MarshalByRefObject Dest) {
            TsiExtendedItem A = default;
            // Copies identifier, values and property type into another TsiExtendedItem;
            // RelComponent is not copied, and destinations of other types are left unchanged.
            if ((Dest is TsiExtendedItem)) {
                A = ((TsiExtendedItem)(Dest));
                A.FIdentifier = FIdentifier;
                A.FValues = FValues;
                A.FPropertyType = FPropertyType;
            }
        }
        
        /// <summary>procedure TsiExtendedItem.Create</summary>
        /// <remarks>Original declaration: constructor Create(Collection: TCollection); override;</remarks>
        public TsiExtendedItem(TCollection Collection) : 
                base(Collection) {
            FIsRoot = false;
            FIdentifier = "";
            FValues = "";
            FRelComponent = null;
        }

        [Browsable(false)]
        public Component RelComponent {
            get {
                return FRelComponent;
            }
            [param: System.Runtime.InteropServices.In()]
            set {
                SetRelComponent(value);
            }
        }

        [Browsable(true)]
        public bool IsRoot {
            get {
                return GetIsRoot();
            }
        }

        [Browsable(true)]
        public string Identifier {
            get {
                return GetIdentifier();
            }
            [param: System.Runtime.InteropServices.In()]
            set {
                SetIdentifier(value);
            }
        }

        [Browsable(true)]
        public TTypeKind PropertyType {
            get {
                return FPropertyType;
            }
            [param: System.Runtime.InteropServices.In()]
            set {
                SetPropertyType(value);
            }
        }

        public string Values {
            get { return FValues; }
            set { SetValues(value); }
        }
        
        /// <summary>TsiExtendedItem.stored_Values</summary>
        /// <remarks>Original declaration: function stored_Values: Boolean;</remarks>
        public bool stored_Values() {
            return (DelphiUnit.String_op_Inequality(FValues, SysUtils.EmptyStr) && false);
        }
        
        private static bool IsValueChanged([System.Runtime.InteropServices.In()] TsiExtendedItem Self, ref FilerState State) {
            bool Result;
            // Without an ancestor, the values are stored whenever they are non-empty. With one,
            // nothing is stored when the owner is a TsiCustomLang using inherited data. Otherwise
            // they are stored only if non-empty and different, case-sensitively, from the ancestor
            // item's values.
            if ((State.Filer.Ancestor == null)) {
                Result = DelphiUnit.String_op_Inequality(Self.FValues, SysUtils.EmptyStr);
            }
            else {
                Result = false;
                TsiExtendedItems Items = Self.Collection as TsiExtendedItems;
                if (!((Items != null) && (Items.GetOwner() is TsiCustomLang) 
                            && ((TsiCustomLang)(Items.GetOwner())).UseInheritedData)) {
                    Result = (DelphiUnit.String_op_Inequality(Self.FValues, SysUtils.EmptyStr) 
                                && (SysUtils.AnsiCompareStr(Self.FValues, (State.Filer.Ancestor as TsiExtendedItem).FValues) != 0));
                }
            }
            return Result;
        }
    }
    
    /// <remarks>GetOriginalType(TsiExtendedItem)</remarks>
    public class TsiExtendedItemClass : TAliasTypeBase {
        
        public System.Type GetOriginalType() {
            // Maps this alias to the ExtendedItemFactory class-reference type nested in
            // TsiExtendedItem.
            return typeof(TsiExtendedItem.ExtendedItemFactory);
        }
    }
}
