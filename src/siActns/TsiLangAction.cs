/*
 * Serves as a base action that links to a language component or to a language dispatcher. The two
 * links exclude each other: assigning one non-null value clears the other. Each assigned link
 * calls FreeNotification, so Notification can clear the link when that component is removed.
 * GetsiLang and GetsiLangDispatcher look for a component when no link is set. They search the
 * target itself if it is a form, otherwise the target's owner, and return the first component of
 * the wanted type. HandlesTarget accepts any target while the action's own owner is a form.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Borland.Vcl;
using Borland.Vcl.Messages;
using Borland.Vcl.Classes;
using Borland.Vcl.ActnList;
using raltaLia;
using Borland.Vcl.Forms;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;
using Borland.Vcl.Design.DesignEditors;
using Borland.Delphi.System;

namespace siActns {
	public partial class TsiLangAction : TAction {
		
		static TsiLangAction()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(siActns.Unit).TypeHandle);
		}
		
		internal void SetsiLang(TsiCustomLang Value)
		{
			// Equality is checked first so reassigning the same component does nothing. A null
			// value only clears this link and leaves the other one as it is.
			if (!System.Object.Equals(Value, FsiLang))
			{
				FsiLang = Value;
				if (Value != null)
				{
					Value.FreeNotification(this);
					// Going through the property calls SetsiLangDispatcher(null), which returns
					// without touching siLang, so the two setters cannot loop.
					siLangDispatcher = null;
				}
			}
		}
		
		internal void SetsiLangDispatcher([In] TsiLangDispatcher Value)
		{
			if (!System.Object.Equals(Value, FsiLangDispatcher))
			{
				FsiLangDispatcher = Value;
				if (Value != null)
				{
					Value.FreeNotification(this);
					// Clears the language link through its setter; a null value there does not
					// clear the dispatcher again.
					siLang = null;
				}
			}
		}
		
		/// <summary>
		/// Hidden from the inspector here; subclasses can re-declare the property as browsable.
		/// </summary>
		[Browsable(false)]
		public TsiCustomLang siLang
		{
			get
			{
				return FsiLang;
			}
			set
			{
				SetsiLang(value);
			}
		}
		
		[Browsable(false)]
		public TsiLangDispatcher siLangDispatcher
		{
			get
			{
				return FsiLangDispatcher;
			}
			[param: In]
			set
			{
				SetsiLangDispatcher(value);
			}
		}
		
		internal TsiLangDispatcher GetsiLangDispatcher(object Target)
		{
			// If no form is found, LastIndex is -1 and the loop is skipped, so the result is null.
			int I = int.MinValue;
			TCustomForm AForm = null;
			TsiLangDispatcher RESULT = null;
			if (Target is TCustomForm)
			{
				AForm = (Target as TCustomForm);
			}
			else
			{
				AForm = (TComponentHelper.get_Owner(Target as System.ComponentModel.Component) as TCustomForm);
			}
			int LastIndex = AForm == null ? -1 : TComponentHelper.get_ComponentCount(AForm) - 1;
			// Returns the first match in component order; e.g. with a button at 0 and dispatchers
			// at 1 and 3, the one at 1 is returned.
			for (I = 0; I <= LastIndex; I++)
			{
				if (TComponentHelper.get_Components(AForm, I) is TsiLangDispatcher)
				{
					RESULT = (TComponentHelper.get_Components(AForm, I) as TsiLangDispatcher);
					break;
				}
			}
			return RESULT;
		}
		
		/// <summary>
		/// Declared virtual, unlike the dispatcher lookup, so a subclass can replace how the
		/// language component is found.
		/// </summary>
		protected internal virtual TsiCustomLang GetsiLang(object Target)
		{
			int I = int.MinValue;
			TCustomForm AForm = null;
			TsiCustomLang RESULT = null;
			if (Target is TCustomForm)
			{
				AForm = (Target as TCustomForm);
			}
			else
			{
				AForm = (TComponentHelper.get_Owner(Target as System.ComponentModel.Component) as TCustomForm);
			}
			int LastIndex = AForm == null ? -1 : TComponentHelper.get_ComponentCount(AForm) - 1;
			for (I = 0; I <= LastIndex; I++)
			{
				if (TComponentHelper.get_Components(AForm, I) is TsiCustomLang)
				{
					RESULT = (TComponentHelper.get_Components(AForm, I) as TsiCustomLang);
					break;
				}
			}
			return RESULT;
		}
		
		protected override void Notification(System.ComponentModel.Component AComponent, TOperation Operation)
		{
			// The base is called first, then a removed component that is linked has its link
			// cleared so no reference is left to it.
			base.Notification(AComponent, Operation);
			if (Operation == TOperation.opRemove && System.Object.Equals(AComponent, siLang))
			{
				siLang = null;
			}
			if (Operation == TOperation.opRemove && System.Object.Equals(AComponent, siLangDispatcher))
			{
				siLangDispatcher = null;
			}
		}
		
		public TsiLangAction(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}
		
		public override bool HandlesTarget(object Target)
		{
			bool RESULT = false;
			// Target is not examined; the result depends only on whether this action's owner is a
			// form.
			RESULT = TComponentHelper.get_Owner(this) is TCustomForm;
			return RESULT;
		}
	}
}
