/*
 * Sets up a new dispatcher with one language, "Language N1", as both active and default, and with
 * an empty list of linked components. Dispose runs once, guarded by Disposed_. It first clears
 * LangDispatcher on each linked component from the last one down, then frees the name and
 * component lists, the binary-file manager if AddReference created one, and the test-mode info.
 */
using System.ComponentModel;
using Borland.Vcl.Classes;
using Borland.Delphi.System;
namespace raltaLia
{
public partial class TsiLangDispatcher
{
  public TsiLangDispatcher(Component AOwner)
  {
    TComponentHelper.Create(this, AOwner);
    this.FSIComponents = new TList();
    this.FLangNames = new TStringList();
    this.FLangNames.Add("Language N1");
    this.FActiveLanguage = 1;
    this.FNumOfLanguages = 1;
    this.FTestModeInfo = new TTestModeInfo();
    this.FUseDefaultLanguage = false;
    this.FDefaultLanguage = 1;
  }
  public virtual void Dispose()
  {
    if (!Disposed_)
    {
      int I;
      I = FSIComponents.Count - 1;
      if (I >= 0)
      {
        do
        {
          ((TsiCustomLang)(FSIComponents[I])).LangDispatcher = null;
          I = I - 1;
        } while (!(I == -1));
      }
      FLangNames.Free();
      FSIComponents.Free();
      if (FSIBManager != null)
      {
        FSIBManager.Free();
      }
      FTestModeInfo.Free();
      base.Dispose();
      Disposed_ = true;
    }
  }
}
}
