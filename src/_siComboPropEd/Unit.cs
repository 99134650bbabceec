using System.Runtime.CompilerServices;
using Borland.Vcl.Controls;
using siLangCombo;

namespace _siComboPropEd
{
	/// <summary>
	/// Entry point of the language combo editor, which the Object Inspector and the combo's
	/// double-click reach through TComboConfigurationProperty.Edit.
	/// </summary>
	public class Unit
	{
		static Unit()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Forms.Unit).TypeHandle);
			RuntimeHelpers.RunClassConstructor(typeof(siLangCombo.Unit).TypeHandle);
		}

		/// <summary>
		/// Shows the editor on copies of ACombo's LanguageInfos, one list entry per language under
		/// the name the combo shows, the first one selected. On OK the copies' names, fonts,
		/// charsets and flags go back into LanguageInfos and the combo rebuilds its list; Cancel
		/// leaves the items as they were. Returns the dialog's modal result.
		/// </summary>
		public static TModalResult EditComboSettings(TsiLangCombo ACombo)
		{
			TModalResult Result;
			TfrmSiLangComboEditor LForm = new TfrmSiLangComboEditor(Borland.Vcl.Forms.Unit.Application);
			try
			{
				LForm.FCombo = ACombo;
				// Brings LanguageInfos in step with the linked language names first.
				ACombo.UpdateInfo();
				for (int i = 0; i <= ACombo.LanguageInfos.Count - 1; i++)
				{
					TLanguageInfo LSource = ACombo.LanguageInfos[i];
					TLanguageInfo LInfo = new TLanguageInfo(null);
					LInfo.LanguageName = LSource.LanguageName;
					LInfo.FontName = LSource.FontName;
					LInfo.FontCharset = LSource.FontCharset;
					LInfo.FlagImage = LSource.FlagImage;
					LForm.FLangsInfo.Add(LInfo);
					LForm.lbLanguages.Items.AddObject(i < ACombo.Items.Count ? ACombo.Items[i] : LSource.LanguageName, LInfo);
				}
				// No entry is shown yet, so the first click has nothing to write back.
				LForm.LastIndex = -1;
				if (LForm.lbLanguages.Items.Count > 0)
				{
					LForm.lbLanguages.ItemIndex = 0;
					LForm.lbLanguagesClick(LForm.lbLanguages);
				}
				Result = (TModalResult)LForm.ShowModal();
				if (Result == TModalResult.mrOk)
				{
					for (int i = 0; i <= LForm.FLangsInfo.Count - 1; i++)
					{
						TLanguageInfo LInfo = (TLanguageInfo)LForm.FLangsInfo.get_Items(i);
						TLanguageInfo LDest = ACombo.LanguageInfos[i];
						LDest.LanguageName = LInfo.LanguageName;
						LDest.FontName = LInfo.FontName;
						LDest.FontCharset = LInfo.FontCharset;
						LDest.FlagImage = LInfo.FlagImage;
					}
					ACombo.UpdateInfo();
				}
			}
			finally
			{
				LForm.Free();
			}
			return Result;
		}
	}
}
