// Stand-in for VCL.NET's Borland.Vcl.Forms unit, written from this project's callers: forms with
// a modal loop that runs on Application.HandleMessage (there is no message queue: HandleMessage
// calls Application.OnIdle, where a test or an example acts as the user), the application object
// and a screen of one monitor.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Graphics;

namespace Borland.Vcl.Forms
{
	public static partial class Unit
	{
		public static readonly TApplication Application = new TApplication(null);

		public static readonly TScreen Screen = new TScreen(null);

		/// <summary>The form a control sits on: the first TCustomForm up its parent chain.</summary>
		public static TCustomForm GetParentForm(TControl Control)
		{
			while (Control != null && !(Control is TCustomForm)) Control = Control.Parent;
			return Control as TCustomForm;
		}
	}

	/// <summary>The options of the CreateNew constructor; no option is named by the callers.</summary>
	[Flags]
	public enum FormCreateOptions
	{
	}

	public enum TFormBorderStyle { bsNone, bsSingle, bsSizeable, bsDialog, bsToolWindow, bsSizeToolWin }

	public enum TPosition { poDesigned, poDefault, poDefaultPosOnly, poDefaultSizeOnly, poScreenCenter, poDesktopCenter, poMainFormCenter, poOwnerFormCenter }

	public enum TWindowState { wsNormal, wsMinimized, wsMaximized }

	public enum TCloseAction { caNone, caHide, caFree, caMinimize }

	public delegate void TCloseEvent(object Sender, ref TCloseAction Action);

	public delegate void TCloseQueryEvent(object Sender, ref bool CanClose);

	public delegate void TIdleEvent(object Sender, ref bool Done);

	public delegate bool THelpEvent(ushort Command, int Data, ref bool CallHelp);

	/// <summary>
	/// A form. ShowModal shows it, runs OnShow and OnActivate, then calls Application.HandleMessage
	/// until ModalResult is set; with no OnIdle handler (nobody there), or when OnIdle has done
	/// nothing for a long while, it ends as if the window were closed: mrCancel, after
	/// OnCloseQuery and OnClose ran.
	/// </summary>
	public class TCustomForm : TWinControl
	{
		/// <summary>How many idle calls without a result end a modal loop.</summary>
		const int IdleLimit = 10000;

		bool FModal, FReleaseAfterModal;
		internal bool FNoActivate;

		/// <summary>
		/// Creates the form from its view (the embedded "ClassName.dfm"): its components, their
		/// properties and event bindings; then OnCreate runs.
		/// </summary>
		public TCustomForm(Component AOwner) : this(AOwner, 0, default(FormCreateOptions))
		{
			if (GetType() != typeof(TForm) && GetType() != typeof(TCustomForm))
				Borland.Vcl.Classes.Unit.InitInheritedComponent(this, typeof(TForm));
			OnCreate?.Invoke(this);
		}

		public TNotifyEvent OnCreate { get; set; }

		public TNotifyEvent OnDestroy { get; set; }

		public TNotifyEvent OnResize { get; set; }

		public TNotifyEvent OnPaint { get; set; }

		public bool Scaled { get; set; } = true;

		public int PixelsPerInch { get; set; } = 96;

		public int BorderWidth { get; set; }

		public Menus.TMainMenu Menu { get; set; }

		public Component FindComponent(string AName) => TComponentHelper.FindComponent(this, AName);

		/// <summary>CreateNew: a form without its view.</summary>
		public TCustomForm(Component AOwner, int Dummy, FormCreateOptions Options) : base(AOwner)
		{
			base.Visible = false;
			base.ParentFont = false;
			Width = 320;
			Height = 240;
			Unit.Screen.AddForm(this);
		}

		public new string Caption { get => base.Caption; set => base.Caption = value; }

		public new TFont Font { get => base.Font; set => base.Font = value; }

		public new bool ParentFont { get => base.ParentFont; set => base.ParentFont = value; }

		public new TColor Color { get => base.Color; set => base.Color = value; }

		public TWinControl ActiveControl { get; set; }

		public TFormBorderStyle BorderStyle { get; set; } = TFormBorderStyle.bsSizeable;

		public TPosition Position { get; set; }

		public TWindowState WindowState { get; set; }

		public bool KeyPreview { get; set; }

		public string HelpFile { get; set; } = "";

		public int ModalResult { get; set; }

		public TMonitor Monitor => Unit.Screen.get_Monitors(0);

		public TNotifyEvent OnShow { get; set; }

		public TNotifyEvent OnHide { get; set; }

		public TNotifyEvent OnActivate { get; set; }

		public TCloseEvent OnClose { get; set; }

		public TCloseQueryEvent OnCloseQuery { get; set; }

		protected override void VisibleChanged()
		{
			if (Visible)
			{
				OnShow?.Invoke(this);
				if (FNoActivate) FNoActivate = false;
				else Unit.Screen.Activate(this);
			}
			else
			{
				OnHide?.Invoke(this);
				Unit.Screen.Deactivate(this);
			}
		}

		/// <summary>Called when the form becomes the screen's active form.</summary>
		internal void Activated() => OnActivate?.Invoke(this);

		public virtual int ShowModal()
		{
			if (Visible || FModal) throw new EInvalidOperation("Cannot make a visible window modal");
			ModalResult = 0;
			FModal = true;
			FReleaseAfterModal = false;
			try
			{
				Show();
				int Idle = 0;
				while (true)
				{
					bool Nobody = Unit.Application.OnIdle == null || Idle >= IdleLimit;
					if (Nobody)
						ModalResult = Controls.Unit.mrCancel;
					else
					{
						Unit.Application.HandleMessage();
						Idle++;
					}
					if (ModalResult != 0)
					{
						CloseModal();
						if (ModalResult != 0) break;
					}
					if (Nobody) { ModalResult = Controls.Unit.mrCancel; break; }
				}
			}
			finally
			{
				FModal = false;
				Hide();
			}
			if (FReleaseAfterModal) Release();
			return ModalResult;
		}

		/// <summary>A modal result asks to close: OnCloseQuery may refuse, OnClose may keep the form (caNone).</summary>
		void CloseModal()
		{
			TCloseAction Action = TCloseAction.caNone;
			if (CloseQuery())
			{
				Action = TCloseAction.caHide;
				OnClose?.Invoke(this, ref Action);
			}
			if (Action == TCloseAction.caNone) ModalResult = 0;
			else if (Action == TCloseAction.caFree) FReleaseAfterModal = true;
		}

		/// <summary>Updates the form's actions (its components that are actions), as VCL does when idle or before a menu pops up.</summary>
		public void UpdateActions()
		{
			for (int I = 0; I < TComponentHelper.get_ComponentCount(this); I++)
				(TComponentHelper.get_Components(this, I) as TBasicAction)?.Update();
		}

		/// <summary>WM_GETMINMAXINFO: the window has no limits of its own to add.</summary>
		protected virtual void WMGetMinMaxInfo(ref Messages.TWMGetMinMaxInfo Message)
		{
		}

		public virtual bool CloseQuery()
		{
			bool CanClose = true;
			OnCloseQuery?.Invoke(this, ref CanClose);
			return CanClose;
		}

		/// <summary>Closes the form: a modal one gets mrCancel; another one runs OnCloseQuery and OnClose and hides or frees itself.</summary>
		public void Close()
		{
			if (FModal) { ModalResult = Controls.Unit.mrCancel; return; }
			if (!CloseQuery()) return;
			TCloseAction Action = TCloseAction.caHide;
			OnClose?.Invoke(this, ref Action);
			if (Action == TCloseAction.caHide) Hide();
			else if (Action == TCloseAction.caMinimize) WindowState = TWindowState.wsMinimized;
			else if (Action == TCloseAction.caFree) Release();
		}

		/// <summary>Frees the form; with no message queue there is nothing to wait for.</summary>
		public void Release() => Free();

		/// <summary>OnDestroy runs first, while the form still holds its components.</summary>
		public override void Destroy()
		{
			OnDestroy?.Invoke(this);
			base.Destroy();
			Unit.Screen.RemoveForm(this);
			if (Unit.Application.MainForm == this) Unit.Application.MainForm = null;
		}
	}

	public class TForm : TCustomForm
	{
		public TForm(Component AOwner) : base(AOwner)
		{
		}

		public TForm(Component AOwner, int Dummy, FormCreateOptions Options) : base(AOwner, Dummy, Options)
		{
		}

		/// <summary>The class reference of TForm, which form classes' own references derive from: it creates a form of its class.</summary>
		public class FormFactory : ClassReference
		{
			public static readonly FormFactory Instance = new FormFactory();

			public FormFactory()
			{
				FInstanceTypeHandle = typeof(TForm).TypeHandle;
			}

			public virtual object CreateInstance(Component AOwner) => new TForm(AOwner);

			public virtual object CreateInstanceWithDummy(Component AOwner, int Dummy, FormCreateOptions Options) => new TForm(AOwner, Dummy, Options);
		}
	}

	/// <summary>The application: its title, its main form, and the idle event a test or an example acts in.</summary>
	public class TApplication : Component
	{
		public TApplication(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
			Title = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Name ?? "";
		}

		public string Title { get; set; }

		public TBiDiMode BiDiMode { get; set; }

		public TCustomForm MainForm { get; internal set; }

		public TIdleEvent OnIdle { get; set; }

		/// <summary>Creates a form (or any component) owned by the application; the first form becomes MainForm.</summary>
		public void CreateForm(ClassReference InstanceClass, out Component Reference)
		{
			try
			{
				Reference = (Component)Activator.CreateInstance(InstanceClass.InstanceType, this);
			}
			catch (System.Reflection.TargetInvocationException E) when (E.InnerException != null)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(E.InnerException).Throw();
				throw;
			}
			if (MainForm == null && Reference is TCustomForm F) MainForm = F;
		}

		public void CreateForm<T>(out T Reference) where T : Component
		{
			CreateForm(ClassReference.Of(typeof(T)), out Component C);
			Reference = (T)C;
		}

		/// <summary>No message is ever waiting, so handling one is being idle: OnIdle runs.</summary>
		public void HandleMessage()
		{
			bool Done = true;
			OnIdle?.Invoke(this, ref Done);
		}

		/// <summary>There is no message queue to empty.</summary>
		public void ProcessMessages()
		{
		}

		/// <summary>Asks OnHelp for the topic (HELP_CONTEXT = 1); no help system is there, so no topic is shown.</summary>
		public bool HelpContext(THelpContext Context)
		{
			bool CallHelp = true;
			return OnHelp != null && OnHelp(1, Context, ref CallHelp);
		}

		public THelpEvent OnHelp { get; set; }
	}

	public class TMonitor
	{
		public int Width => Unit.Screen.Width;

		public int Height => Unit.Screen.Height;

		public bool Primary => true;
	}

	/// <summary>The screen: one 1024x768 monitor, the forms and which of them is active, the cursor.</summary>
	public class TScreen : Component
	{
		readonly List<TCustomForm> FForms = new List<TCustomForm>();
		readonly List<TCustomForm> FOrder = new List<TCustomForm>();
		readonly TMonitor FMonitor = new TMonitor();

		public TScreen(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
		}

		public int Width => 1024;

		public int Height => 768;

		public int MonitorCount => 1;

		public TMonitor get_Monitors(int Index)
		{
			if (Index != 0) throw new EListError(string.Format("List index out of bounds ({0})", Index));
			return FMonitor;
		}

		public TCursor Cursor { get; set; }

		/// <summary>The installed screen fonts' names.</summary>
		public TStrings Fonts { get; } = new TStringList { CommaText = "Arial,\"Courier New\",\"MS Sans Serif\",Tahoma,\"Times New Roman\"" };

		public int FormCount => FForms.Count;

		public TForm get_Forms(int Index)
		{
			if (Index < 0 || Index >= FForms.Count) throw new EListError(string.Format("List index out of bounds ({0})", Index));
			return FForms[Index] as TForm;
		}

		/// <summary>The form shown last that is still visible.</summary>
		public TCustomForm ActiveCustomForm => FOrder.Count > 0 ? FOrder[FOrder.Count - 1] : null;

		public TForm ActiveForm => ActiveCustomForm as TForm;

		internal void AddForm(TCustomForm Form) => FForms.Add(Form);

		internal void RemoveForm(TCustomForm Form)
		{
			FForms.Remove(Form);
			FOrder.Remove(Form);
		}

		internal void Activate(TCustomForm Form)
		{
			FOrder.Remove(Form);
			FOrder.Add(Form);
			Form.Activated();
		}

		internal void Deactivate(TCustomForm Form) => FOrder.Remove(Form);
	}
}
