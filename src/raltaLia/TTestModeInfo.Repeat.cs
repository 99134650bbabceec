/*
 * Holds a set of test-mode settings (an on/off flag, a kind, two percentages and a padding
 * character) as a persistent object, with defaults set in the constructor. The persistence and
 * object-identity members add no logic of their own: each one passes straight to TPersistentHelper
 * or TObjectHelper. The nested metaclass gives class-level access and builds new instances with
 * those same defaults. Loading the metaclass forces this class's static constructor to run, and
 * that constructor in turn runs Unit's static constructor.
 */
using System;
using System.Reflection;
using Borland.Vcl.Classes;
using Borland.Delphi.System;
namespace raltaLia {
public partial class TTestModeInfo
  : MarshalByRefObject, ILanguageNotifier
{
  public TTestModeInfo() 
  {
    // TPersistentHelper.Create runs before any field is assigned, so the five values below are the
    // ones the object ends up with.
    TPersistentHelper.Create(this);
    FActive = false;
    // Keep the values for PaddingChar and the two percentages in step with the DefaultValue
    // attributes on their properties below.
    FPaddingChar = '*';
    FExpandCharsPercent = 100;
    FExpandWidthPercent = 100;
    FKind = TTestModeKind.tmkExpandWidth;
  }

  [System.ComponentModel.Browsable(true), System.ComponentModel.DefaultValue((short)0)]
  public bool Active
  {
    get
    {
      return FActive;
    }
    set
    {
      FActive = value;
    }
  }

  [System.ComponentModel.Browsable(true), System.ComponentModel.DefaultValue((short)0)]
  public TTestModeKind Kind
  {
    get
    {
      return FKind;
    }
    set
    {
      FKind = value;
    }
  }

  [System.ComponentModel.Browsable(true), System.ComponentModel.DefaultValue(100)]
  public int ExpandWidthPercent
  {
    get
    {
      return FExpandWidthPercent;
    }
    set
    {
      // No range check is made: any int is stored, including zero, negative values or values above
      // 100.
      FExpandWidthPercent = value;
    }
  }

  [System.ComponentModel.Browsable(true), System.ComponentModel.DefaultValue(100)]
  public int ExpandCharsPercent
  {
    get
    {
      return FExpandCharsPercent;
    }
    set
    {
      FExpandCharsPercent = value;
    }
  }

  [System.ComponentModel.Browsable(true), System.ComponentModel.DefaultValue('*')]
  public char PaddingChar
  {
    get
    {
      return FPaddingChar;
    }
    set
    {
      FPaddingChar = value;
    }
  }

  protected internal virtual void AssignTo(MarshalByRefObject Dest)
  {
    TPersistentHelper.AssignTo(this, Dest);
  }

  /// <summary>
  /// Each explicit ILanguageNotifier member forwards to its protected virtual counterpart, so a
  /// descendant's override also serves callers that go through the interface.
  /// </summary>
  void ILanguageNotifier.AssignTo(MarshalByRefObject Dest)
  {
    AssignTo(Dest);
  }

  protected internal virtual void DefineProperties(TFiler Filer)
  {
    TPersistentHelper.DefineProperties(this, Filer);
  }

  void ILanguageNotifier.DefineProperties(TFiler Filer)
  {
    DefineProperties(Filer);
  }

  protected internal virtual MarshalByRefObject GetOwner()
  {
    return TPersistentHelper.GetOwner(this);
  }

  MarshalByRefObject ILanguageNotifier.GetOwner()
  {
    return GetOwner();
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

  public void Free()
  {
    TObjectHelper.Free(this);
  }

  public ClassReference ClassType()
  {
    return TObjectHelper.ClassType(this);
  }

  /// <summary>
  /// Class-level queries take the metaclass as an explicit Self, because a C# static method has no
  /// implicit class reference.
  /// </summary>
  public static string ClassName(MetaTTestModeInfo Self)
  {
    return TObjectHelper.ClassName(Self);
  }

  public static bool ClassNameIs(MetaTTestModeInfo Self, string Name)
  {
    return TObjectHelper.ClassNameIs(Self, Name);
  }

  public static ClassReference ClassParent(MetaTTestModeInfo Self)
  {
    return TObjectHelper.ClassParent(Self);
  }

  public static System.Type ClassInfo(MetaTTestModeInfo Self)
  {
    return TObjectHelper.ClassInfo(Self);
  }

  public static bool InheritsFrom(MetaTTestModeInfo Self, ClassReference AClass)
  {
    return TObjectHelper.InheritsFrom(Self, AClass);
  }

  public static MemberInfo MethodAddress(MetaTTestModeInfo Self, string AName)
  {
    return TObjectHelper.MethodAddress(Self, AName);
  }

  public static string MethodName(MetaTTestModeInfo Self, MemberInfo ACode)
  {
    return TObjectHelper.MethodName(Self, ACode);
  }

  public object FieldAddress(string AName)
  {
    return TObjectHelper.FieldAddress(this, AName);
  }

  public void Dispatch(ref Object Message)
  {
    TObjectHelper.Dispatch(this, ref Message);
  }
  [CLSCompliant(false)]
  [System.Runtime.InteropServices.ComVisible(false)]
  public class MetaTTestModeInfo
    : ClassReference
  {
    public static MetaTTestModeInfo Instance;
    public MetaTTestModeInfo() { FInstanceTypeHandle = typeof(TTestModeInfo).TypeHandle;  }
    /// <summary>
    /// Sets up the shared Instance first, then forces TTestModeInfo's static constructor, which
    /// runs Unit's, so unit setup is finished once the metaclass is usable.
    /// </summary>
    static MetaTTestModeInfo()
    {
      Instance = new TTestModeInfo.MetaTTestModeInfo();
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TTestModeInfo).TypeHandle);
    }
    public virtual Object CreateInstance()
    {
      // The returned object carries the constructor defaults: inactive, tmkExpandWidth, 100, 100
      // and '*'.
      return new TTestModeInfo();
    }
  }
  static TTestModeInfo()
  {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Unit).TypeHandle);
  }
}
}
