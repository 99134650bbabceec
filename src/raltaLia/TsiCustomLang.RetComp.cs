/*
 * Finds the first FTmpStrings entry whose text from GetTextFromByIndex matches NewValue ignoring
 * case, and returns that whole entry.
 */
using System;
using System.ComponentModel;
using Borland.Vcl.SysUtils;

namespace raltaLia
{
  public partial class TsiCustomLang : Component, IDisposable
  {
	private static string RetComp(TsiCustomLang Self, string NewValue)
	{
		int J, J1;
		// Stays empty when FTmpStrings has no items or no entry matches.
		string Result = "";
		J1 = Self.FTmpStrings.Count - 1;
		for (J = 0; J <= J1; J ++)
		{
			if (Borland.Vcl.SysUtils.Unit.SameText(Self.GetTextFromByIndex(Self.FTmpStrings, J, true), NewValue))
			{
				Result = Self.FTmpStrings[J];
				break;
			}
		}
		return Result;
	}
  }
}
