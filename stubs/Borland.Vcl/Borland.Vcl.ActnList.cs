// Stand-in for VCL.NET's Borland.Vcl.ActnList unit, written from this project's callers: an action
// with its Enabled and Checked states. Execute and Update run OnExecute/OnUpdate when assigned,
// else offer the action to the active form (then the main form) as Application.DispatchAction
// does: to its active control, then to the form, through HandlesTarget and ExecuteTarget or
// UpdateTarget. (VCL declares the target methods in TBasicAction too; the stand-in's
// TBasicAction declares only Execute and Update, so they sit in TCustomAction here.) An action
// list holds actions as a value holder.
using System.ComponentModel;
using Borland.Delphi.System;
using Borland.Vcl.Classes;
using Borland.Vcl.Controls;
using Borland.Vcl.Forms;

namespace Borland.Vcl.ActnList
{
	public static partial class Unit
	{
		/// <summary>The actions registered for the action list editor, by category.</summary>
		public static readonly global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.List<ClassReference>> RegisteredActions =
			new global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.List<ClassReference>>();

		public static void RegisterActions(string CategoryName, TBasicAction.BasicActionRef[] AClasses, object Resource)
		{
			if (!RegisteredActions.TryGetValue(CategoryName, out var L)) RegisteredActions[CategoryName] = L = new global::System.Collections.Generic.List<ClassReference>();
			L.AddRange(AClasses);
		}
	}

	public class TCustomAction : TBasicAction, IComponentHooks
	{
		public TCustomAction(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
		}

		public string Name { get => TComponentHelper.get_Name(this); set => TComponentHelper.SetName(this, value); }

		public string Caption { get; set; } = "";

		public string Hint { get; set; } = "";

		public bool Enabled { get; set; } = true;

		public bool Checked { get; set; }

		public bool Visible { get; set; } = true;

		public TNotifyEvent OnExecute { get; set; }

		public TNotifyEvent OnUpdate { get; set; }

		public virtual bool HandlesTarget(object Target) => false;

		public virtual void ExecuteTarget(object Target)
		{
		}

		public virtual void UpdateTarget(object Target)
		{
		}

		/// <summary>Runs OnExecute, else the first target that handles the action; true when someone did.</summary>
		public override bool Execute()
		{
			if (OnExecute != null) { OnExecute(this); return true; }
			return DispatchAction(true);
		}

		public override bool Update()
		{
			if (OnUpdate != null) { OnUpdate(this); return true; }
			return DispatchAction(false);
		}

		bool DispatchAction(bool Execute)
		{
			TCustomForm Active = Forms.Unit.Screen.ActiveCustomForm, Main = Forms.Unit.Application.MainForm;
			foreach (TCustomForm Form in new[] { Active, Main != Active ? Main : null })
			{
				if (Form == null) continue;
				foreach (object Target in new object[] { Form.ActiveControl, Form })
				{
					if (Target == null || !HandlesTarget(Target)) continue;
					if (Execute) ExecuteTarget(Target); else UpdateTarget(Target);
					return true;
				}
			}
			return false;
		}

		public void Free() => TObjectHelper.Free(this);

		protected virtual void Loaded() => TComponentHelper.Loaded(this);

		protected virtual void Notification(Component AComponent, TOperation Operation) => TComponentHelper.Notification(this, AComponent, Operation);

		void IComponentHooks.Loaded() => Loaded();
		void IComponentHooks.Notification(Component AComponent, TOperation Operation) => Notification(AComponent, Operation);
		void IComponentHooks.SetName(string NewName) => TComponentHelper.SetName(this, NewName);
		Component IComponentHooks.GetChildOwner() => TComponentHelper.GetChildOwner(this);
		Component IComponentHooks.GetChildParent() => TComponentHelper.GetChildParent(this);
		void IComponentHooks.GetChildren(TGetChildProc Proc, Component Root) => TComponentHelper.GetChildren(this, Proc, Root);
		void IComponentHooks.PaletteCreated() => TComponentHelper.PaletteCreated(this);
		void IComponentHooks.ReadState(TReader Reader) => TComponentHelper.ReadState(this, Reader);
		void IComponentHooks.SetChildOrder(Component Child, int Order) => TComponentHelper.SetChildOrder(this, Child, Order);
		void IComponentHooks.Updated() => TComponentHelper.Updated(this);
		void IComponentHooks.Updating() => TComponentHelper.Updating(this);
		void IComponentHooks.ValidateContainer(Component AComponent) => TComponentHelper.ValidateContainer(this, AComponent);
		void IComponentHooks.ValidateInsert(Component AComponent) => TComponentHelper.ValidateInsert(this, AComponent);
		void IComponentHooks.ValidateRename(Component AComponent, string CurName, string NewName) => TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
		void IComponentHooks.WriteState(TWriter Writer) => TComponentHelper.WriteState(this, Writer);
	}

	public class TAction : TCustomAction
	{
		public TAction(Component AOwner) : base(AOwner)
		{
		}
	}

	/// <summary>A list of actions: the actions it holds are components of the form.</summary>
	public class TActionList : Component
	{
		public TActionList(Component AOwner)
		{
			TComponentHelper.Create(this, AOwner);
		}

		public string Name { get => TComponentHelper.get_Name(this); set => TComponentHelper.SetName(this, value); }
	}
}
