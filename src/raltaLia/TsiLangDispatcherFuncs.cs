using System.Runtime.InteropServices;
using Borland.Vcl.Classes;
using Borland.Delphi.System;
namespace raltaLia
{
public partial class TsiLangDispatcher
{
  /// <summary>
  /// Picks binary or text loading with siIsBinaryFile and then loads every linked component.
  /// </summary>
  public void LoadAllFromFile(string AFileName)
  {
    int I, stp, II;
    if (Unit.siIsBinaryFile(AFileName))
    {
      {
        I = 0;
        stp = FSIComponents.Count - 1;
        if (stp >= I)
        {
          stp++;
          do
          {

                        ((TsiCustomLang)FSIComponents[I]).LoadAllFromBinaryFile(
                AFileName);
            I = I + 1;
          } while (!(I == stp));
        }
      }
    }
    else
    {
      {
        I = 0;
        stp = FSIComponents.Count - 1;
        if (stp >= I)
        {
          stp++;
          do
          {
            ((TsiCustomLang)FSIComponents[I]).LoadAllFromFileDNC
                        (AFileName, true);
            I = I + 1;
          } while (!(I == stp));
        }
      }
      {
        I = 0;
        stp = FSIComponents.Count - 1;
        if (stp >= I)
        {
          stp++;
          do
          {
            ((TsiCustomLang)FSIComponents[I]).ChangeLanguage();
            I = I + 1;
          } while (!(I == stp));
        }
      }
    }

    // The first component's language list becomes the dispatcher's list before Loaded relinks
    // the components, as AddReference gives each one the dispatcher's names and count; with no
    // components, the list stays as it was.
    if (FSIComponents.Count > 0)
    {
      FLangNames.Assign(((TsiCustomLang)FSIComponents[0]).FLangNames);
      FNumOfLanguages = ((TsiCustomLang)FSIComponents[0]).NumOfLanguages;
    }
    {
      // The loop runs once per linked component and calls Loaded on the first one each time:
      // Loaded relinks it through AddReference, which moves it to the end of the list.
      I = FSIComponents.Count - 1;
      II = 0;
      if (I >= II)
        while (true)
        {
          ((TsiCustomLang)FSIComponents[0]).Loaded();
          if (I <= II)
          {
            break;
          }
          I = I - 1;
        }
    }
  }
  /// <summary>
  /// Each component writes to the same file with the given delimiter, in link order.
  /// </summary>
  public void SaveAllToFile([In]
        string FileName,
        [In]
        string Delimiter)
  {
    int I, stp;
    I = 0;
    stp = FSIComponents.Count - 1;
    if (stp >= I)
    {
      stp++;
      do
      {

                ((TsiCustomLang)(FSIComponents[I])).SaveAllToFile(FileName,
            Delimiter);
        I = I + 1;
      } while (!(I == stp));
    }
  }
  /// <summary>
  /// Every component reads from the same stream in turn, continuing from where the previous one
  /// stopped.
  /// </summary>
  public void LoadAllFromStream(TStream AStream)
  {
    int I, stp;
    I = 0;
    stp = FSIComponents.Count - 1;
    if (stp >= I)
    {
      stp++;
      do
      {

                ((TsiCustomLang)FSIComponents[I]).LoadAllFromBinaryStream(
            AStream);
        I = I + 1;
      } while (!(I == stp));
    }

    if (FSIComponents.Count > 0)
    {
      FNumOfLanguages = ((TsiCustomLang)FSIComponents[0]).NumOfLanguages;
      FLangNames.Assign(((TsiCustomLang)FSIComponents[0]).FLangNames);
    }

  }
  public void SaveAllToBinaryFile([In]
        string FileName)
  {
    int I, stp;
    I = 0;
    stp = FSIComponents.Count - 1;
    if (stp >= I)
    {
      stp++;
      do
      {

                ((TsiCustomLang)FSIComponents[I]).SaveAllToBinaryFile(
            FileName);
        I = I + 1;
      } while (!(I == stp));
    }
  }
}
}
