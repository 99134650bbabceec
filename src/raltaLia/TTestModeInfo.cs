/*
 * Holds the settings of a test mode as plain fields: an on/off flag, a padding character, two
 * expansion percentages and a kind. Persistence work goes to TPersistentHelper and object-identity
 * work goes to TObjectHelper. Each explicit ILanguageNotifier member forwards to the matching
 * protected virtual member, so an override in a subclass is reached whether the caller goes
 * through the class or through the interface. The nested TestModeInfoClass acts as a class
 * reference for the type and can create default instances. Setters store values as given, with no
 * range checks.
 */
namespace raltaLia
{
    using Borland.Delphi;
    using Borland.Delphi.System;
    using Borland.Vcl;
    using Borland.Vcl.Classes;
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    public partial class TTestModeInfo : MarshalByRefObject, ILanguageNotifier
    {
        /// <summary>
        /// These defaults are what TestModeInfoClass.CreateInstance hands out, because that method
        /// calls this constructor: inactive, '*' padding, both percentages at 100 and the
        /// tmkExpandWidth kind.
        /// </summary>
        public TTestModeInfo()
        {
            TPersistentHelper.Create(this);
            this.FActive = false;
            this.FPaddingChar = '*';
            this.FExpandCharsPercent = 100;
            this.FExpandWidthPercent = 100;
            this.FKind = TTestModeKind.tmkExpandWidth;
        }

        /// <summary>
        /// Because this method is virtual, an override in a subclass also serves the
        /// ILanguageNotifier.AssignTo call below.
        /// </summary>
        protected internal virtual void AssignTo(MarshalByRefObject Dest)
        {
            TPersistentHelper.AssignTo(this, Dest);
        }

        void ILanguageNotifier.AssignTo(MarshalByRefObject Dest)
        {
            this.AssignTo(Dest);
        }

        [BrowsableAttribute(true), DefaultValue((short) 0)]
        public bool Active
        {
            get
            {
                return this.FActive;
            }
            set
            {
                this.FActive = value;
            }
        }

        protected internal virtual void DefineProperties(TFiler Filer)
        {
            TPersistentHelper.DefineProperties(this, Filer);
        }

        void ILanguageNotifier.DefineProperties(TFiler Filer)
        {
            this.DefineProperties(Filer);
        }

        /// <summary>
        /// No check limits the value to any range, so a negative value or one over 100 is kept as
        /// it is.
        /// </summary>
        [BrowsableAttribute(true), DefaultValue(100)]
        public int ExpandCharsPercent
        {
            get
            {
                return this.FExpandCharsPercent;
            }
            set
            {
                this.FExpandCharsPercent = value;
            }
        }

        [DefaultValue(100), BrowsableAttribute(true)]
        public int ExpandWidthPercent
        {
            get
            {
                return this.FExpandWidthPercent;
            }
            set
            {
                this.FExpandWidthPercent = value;
            }
        }

        protected internal virtual MarshalByRefObject GetOwner()
        {
            return TPersistentHelper.GetOwner(this);
        }

        MarshalByRefObject ILanguageNotifier.GetOwner()
        {
            return this.GetOwner();
        }

        public virtual void Assign(MarshalByRefObject Source)
        {
            TPersistentHelper.Assign(this, Source);
        }

        public virtual string GetNamePath()
        {
            return TPersistentHelper.GetNamePath(this);
        }

        public virtual IDesignerNotify GetRootDesigner()
        {
            return TPersistentHelper.GetRootDesigner(this);
        }

        [DefaultValue((short) 0), BrowsableAttribute(true)]
        public TTestModeKind Kind
        {
            get
            {
                return this.FKind;
            }
            set
            {
                this.FKind = value;
            }
        }

        /// <summary>
        /// The '*' default declared here matches the value set in the constructor.
        /// </summary>
        [BrowsableAttribute(true), DefaultValue('*')]
        public char PaddingChar
        {
            get
            {
                return this.FPaddingChar;
            }
            set
            {
                this.FPaddingChar = value;
            }
        }

        [CLSCompliant(false), ComVisible(false)]
        public partial class TestModeInfoClass : Borland.Delphi.System.ClassReference
        {
            /// <summary>
            /// Stores TTestModeInfo's type handle in the base field, so this reference stands for
            /// that type.
            /// </summary>
            public TestModeInfoClass()
            {
                base.FInstanceTypeHandle = typeof(TTestModeInfo).TypeHandle;
            }

            /// <summary>
            /// Creates the shared Instance once. It then forces TTestModeInfo's static constructor
            /// to run, and that constructor runs raltaLia.Unit's in turn, so unit setup is done
            /// before the type is used through its class reference.
            /// </summary>
            static TestModeInfoClass()
            {
                Instance = new TestModeInfoClass();
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TTestModeInfo).TypeHandle);
            }

            /// <summary>
            /// Each call builds a fresh instance with the constructor defaults.
            /// </summary>
            public virtual object CreateInstance()
            {
                return new TTestModeInfo();
            }
        }

        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof(TClass))]
        public Borland.Delphi.System.ClassReference ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        /// <summary>
        /// These class-level methods take the class reference as Self instead of an instance and
        /// pass it to TObjectHelper.
        /// </summary>
        public static string ClassName(TestModeInfoClass Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        public static bool ClassNameIs(TestModeInfoClass Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [return: TAliasType(typeof(TClass))]
        public static Borland.Delphi.System.ClassReference ClassParent(TestModeInfoClass Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        public static Type ClassInfo(TestModeInfoClass Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        public static bool InheritsFrom(TestModeInfoClass Self, Borland.Delphi.System.ClassReference AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        public static global::System.Reflection.MemberInfo MethodAddress(TestModeInfoClass Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        public static string MethodName(TestModeInfoClass Self, global::System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Makes raltaLia.Unit's static constructor run before any TTestModeInfo member is used.
        /// </summary>
        static TTestModeInfo()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(raltaLia.Unit).TypeHandle);
        }

    }
}
