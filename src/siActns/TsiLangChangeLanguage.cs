/*
 * Provides an action that sets a chosen language number, ActiveLanguage (1 by default), on a
 * dispatcher or a language component. A dispatcher always wins: first the linked one, then one
 * found on the target's form. A language component, linked or found, is used only when no
 * dispatcher exists. ExecuteTarget sets the language on the one chosen. UpdateTarget enables the
 * action when one exists and checks it when that component's language equals this action's number.
 * It also re-declares both links as browsable, since the base class hides them.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Borland.Vcl;
using Borland.Vcl.Classes;
using raltaLia;
using Borland.Delphi.System;

namespace siActns {
	public partial class TsiLangChangeLanguage : TsiLangAction {
		internal int FActiveLanguage;
		
		static TsiLangChangeLanguage()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siActns.Unit).TypeHandle);
		}
		
		internal void SetActiveLanguage([In] int Value)
		{
			// Any integer is stored as given; no range check is made against the number of
			// languages.
			if (FActiveLanguage != Value)
			{
				FActiveLanguage = Value;
			}
		}
		
		[Browsable(true)]
		public new TsiCustomLang siLang
		{
			get
			{
				return base.siLang;
			}
			set
			{
				base.siLang = value;
			}
		}
		
		[Browsable(true)]
		public new TsiLangDispatcher siLangDispatcher
		{
			get
			{
				return base.siLangDispatcher;
			}
			[param: In]
			set
			{
				base.siLangDispatcher = value;
			}
		}
		
		[Browsable(true)]
		public int ActiveLanguage
		{
			get
			{
				return FActiveLanguage;
			}
			[param: In]
			set
			{
				SetActiveLanguage(value);
			}
		}
		
		public TsiLangChangeLanguage(System.ComponentModel.Component AOwner) : base(AOwner)
		{
			FActiveLanguage = 1;
		}
		
		public override void ExecuteTarget(object Target)
		{
			TsiCustomLang LSiLang = default(TsiCustomLang);
			TsiLangDispatcher LDispatcher = default(TsiLangDispatcher);
			// The linked dispatcher is preferred over searching the form.
			if (siLangDispatcher != null)
			{
				LDispatcher = siLangDispatcher;
			}
			else
			{
				LDispatcher = GetsiLangDispatcher(Target);
			}
			if (LDispatcher == null)
			{
				if (siLang != null)
				{
					LSiLang = siLang;
				}
				else
				{
					LSiLang = GetsiLang(Target);
				}
			}
			else
			{
				// A dispatcher, once found, excludes the language component even if siLang is set.
				LSiLang = null;
			}
			if (LSiLang != null)
			{
				LSiLang.ActiveLanguage = ActiveLanguage;
			}
			else if (LDispatcher != null)
			{
				// Both are null when nothing is linked or found: then nothing is switched, and
				// UpdateTarget keeps the action disabled.
				LDispatcher.ActiveLanguage = ActiveLanguage;
			}
		}
		
		public override void UpdateTarget(object Target)
		{
			TsiLangDispatcher LDispatcher = default(TsiLangDispatcher);
			if (siLangDispatcher != null)
			{
				LDispatcher = siLangDispatcher;
			}
			else
			{
				LDispatcher = GetsiLangDispatcher(Target);
			}
			TsiCustomLang LSiLang = default(TsiCustomLang);
			// Uses the same choice order as ExecuteTarget, so the enabled and checked state
			// matches what Execute would change.
			if (LDispatcher == null)
			{
				if (siLang != null)
				{
					LSiLang = siLang;
				}
				else
				{
					LSiLang = GetsiLang(Target);
				}
			}
			else
			{
				LSiLang = null;
			}
			Enabled = LDispatcher != null || LSiLang != null;
			// E.g. dispatcher at language 2 and FActiveLanguage 2 gives Checked true; with nothing
			// found both parts are false.
			Checked = (LDispatcher != null && LDispatcher.ActiveLanguage == FActiveLanguage) || (LSiLang != null && LSiLang.ActiveLanguage == FActiveLanguage);
		}
	}
}
