/*
 * Declares file-backed project settings: load, save, named option access, an edit dialog and an
 * unsaved-changes flag.
 */
using System;
using System.ComponentModel;

namespace siTransEditor
{
	public interface IsiLangProjectSettings
	{
		[Browsable(false)]
		String FileName
		{
			get;
			set;
		}
		void LoadFile();
		void SaveFile();
		Object GetOptionValue(String OptionName);
		void SetOptionValue(String OptionName, Object Value);
		void DisplayEditDialog();
		[Browsable(false)]
		bool IsChanged
		{
			get;
		}
	}
}
