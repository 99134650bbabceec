using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using Borland.Vcl.Controls;
using Borland.Vcl.Forms;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Graphics;
using Borland.Vcl.Dialogs;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Types;
using Borland.Vcl.Menus;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.Classes;
using Borland.Vcl.Buttons;
using Borland.Vcl.ComCtrls;

namespace siTransEditor
{
    public partial class TExclActionForm : Borland.Vcl.Forms.TForm
    {
        #region Base Class Event Methods

        /// <summary>
        /// Message 24 is WM_SHOWWINDOW. When the form appears, focus moves to the radio button of
        /// the current ItemIndex, not to the group box. Get_Controls is indexed by ItemIndex, so
        /// ItemIndex must not be -1 here, or there is no button to focus.
        /// </summary>
        [MessageMethod(24)]
        public virtual void WMShowWindow(ref Borland.Vcl.Messages.TWMShowWindow Message){if(Message.Show) (((Borland.Vcl.Controls.TWinControl)(Object)(rgpAction)).get_Controls(rgpAction.ItemIndex) as Borland.Vcl.StdCtrls.TRadioButton).SetFocus();}
        #endregion

        #region General Methods
        
        /// <summary>
        /// Shows the exclusion scope dialog modally and returns the chosen scope. Index preselects
        /// one of the three options and must be 0..2. Captions depend on whether the owner's
        /// extended tree view is visible: if it is, the IDS_ texts are used instead of the STR_
        /// ones.
        /// </summary>
        public TExclActionResult Dialog([In] String CompName, [In] String PropName, [DefaultParameterValue(0)] int Index)
        {
          // Takes the owner form's caption, so the owner must be a TForm; any other owner makes
          // this cast fail.
          this.Caption = ((TForm)(Object)Borland.Vcl.Classes.TComponentHelper.get_Owner(this)).Caption;
          int CW;
          
          // The three items are rebuilt on each call, so earlier component and property names do
          // not linger.
          rgpAction.Items.Clear();
          
          String S;
          if(!((TsiTransEditFrm)(Object)FDialog).tvExtended.Visible) S = Borland.Vcl.SysUtils.Unit.Format(((TsiTransEditFrm)(Object)FDialog).siLangRT1.GetTextOrDefault(@"STR_53"), new Object[] {PropName, CompName}); else S = ((TsiTransEditFrm)(Object)FDialog).siLangRT1.GetTextOrDefault(@"IDS_39");
          rgpAction.Items.Add(S);
          // CW tracks the widest caption in canvas pixels, which sizes the form below.
          CW = Borland.Vcl.Graphics.TCanvasHelper.TextWidth(((Borland.Vcl.Controls.TControl)this).Canvas, S);
          if(!((TsiTransEditFrm)(Object)FDialog).tvExtended.Visible) S = Borland.Vcl.SysUtils.Unit.Format(((TsiTransEditFrm)(Object)FDialog).siLangRT1.GetTextOrDefault(@"STR_54"), new Object[] {CompName}); else S = Borland.Vcl.SysUtils.Unit.Format(((TsiTransEditFrm)(Object)FDialog).siLangRT1.GetTextOrDefault(@"IDS_40"), new Object[] {CompName});
          rgpAction.Items.Add(S);
          if(CW < Borland.Vcl.Graphics.TCanvasHelper.TextWidth(((Borland.Vcl.Controls.TControl)this).Canvas, S)) CW = Borland.Vcl.Graphics.TCanvasHelper.TextWidth(((Borland.Vcl.Controls.TControl)this).Canvas, S);
          if(!((TsiTransEditFrm)(Object)FDialog).tvExtended.Visible) S = Borland.Vcl.SysUtils.Unit.Format(((TsiTransEditFrm)(Object)FDialog).siLangRT1.GetTextOrDefault(@"STR_55"), new Object[] {PropName}); else S = Borland.Vcl.SysUtils.Unit.Format(((TsiTransEditFrm)(Object)FDialog).siLangRT1.GetTextOrDefault(@"IDS_41"), new Object[] {PropName});
          rgpAction.Items.Add(S);
          if(CW < Borland.Vcl.Graphics.TCanvasHelper.TextWidth(((Borland.Vcl.Controls.TControl)this).Canvas, S)) CW = Borland.Vcl.Graphics.TCanvasHelper.TextWidth(((Borland.Vcl.Controls.TControl)this).Canvas, S);
          
          // The form is made as wide as the widest caption plus eight "W" widths of slack,
          // measured from the group's left edge. For example, with the group at 8, a widest
          // caption of 300 and a "W" of 11, the width is 8 + 300 + 88 = 396. The group, OK and
          // Cancel are then laid out from this width.
          this.Width = ((Borland.Vcl.Controls.TControl)(Object)(rgpAction)).Left + CW+(8*Borland.Vcl.Graphics.TCanvasHelper.TextWidth(((Borland.Vcl.Controls.TControl)this).Canvas, @"W"));
          ((Borland.Vcl.Controls.TControl)(Object)(rgpAction)).Width = this.Width-24;
          ((Borland.Vcl.Controls.TControl)(Object)(btnOK)).Left = (this.Width/2)-4-((Borland.Vcl.Controls.TControl)(Object)(btnOK)).Width;
          ((Borland.Vcl.Controls.TControl)(Object)(btnCancel)).Left = (this.Width/2)+4;

          // Set before ShowModal so the group has focus when the form opens.
          this.ActiveControl = rgpAction;
          rgpAction.ItemIndex = Index;

          // The result is ItemIndex + 1, so the three radio items in their added order map to the
          // enum values after eaUndefined. Reordering the Items.Add calls changes which action is
          // returned. Cancel or closing the form gives eaUndefined.
          if(this.ShowModal() != (int)TModalResult.mrOk) return TExclActionResult.eaUndefined;
          else return (TExclActionResult)((int)rgpAction.ItemIndex+1);
        }
        
        #endregion

        /// <summary>
        /// FDialog must be a TsiTransEditFrm, because its siLangRT1 supplies every caption. With
        /// another owner, the "as" cast yields null and the first caption lookup throws.
        /// </summary>
        public TExclActionForm(System.ComponentModel.Component AOwner) : this(AOwner, 0, (FormCreateOptions)0)
        {
            #region Properies Initialization
            this.ClientWidth = 284;
            this.ClientHeight = 152;
            this.BorderStyle = TFormBorderStyle.bsDialog;
            this.Position = TPosition.poScreenCenter;
            rgpAction = new Borland.Vcl.ExtCtrls.TRadioGroup(this);
            FDialog = AOwner as TsiTransEditFrm;
            this.Font.Name = "Tahoma";
            this.Scaled = true;
            {
            Borland.Vcl.ExtCtrls.TRadioGroup o3 = rgpAction;
            ((Borland.Vcl.Controls.TControl)o3).Parent = (Borland.Vcl.Controls.TWinControl)this;
            ((Borland.Vcl.Controls.TControl)o3).Left = 8;
            ((Borland.Vcl.Controls.TControl)o3).Top = 8;
            ((Borland.Vcl.Controls.TControl)o3).Width = 272;
            ((Borland.Vcl.Controls.TControl)o3).Height = 98;
            o3.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_50");
            o3.ItemIndex = 0;
            
            btnOK = new Borland.Vcl.StdCtrls.TButton(this);
            Borland.Vcl.StdCtrls.TButton o6 = btnOK;
            ((Borland.Vcl.Controls.TControl)o6).Parent = (Borland.Vcl.Controls.TWinControl)this;
            ((Borland.Vcl.Controls.TControl)o6).Height = 23;
            ((Borland.Vcl.Controls.TControl)o6).Left = 64;
            ((Borland.Vcl.Controls.TControl)o6).Top = 120;
            o6.Default = true;
            o6.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_38");
            o6.ModalResult = (int)TModalResult.mrOk;
            
            btnCancel = new Borland.Vcl.StdCtrls.TButton(this);
            Borland.Vcl.StdCtrls.TButton o8 = btnCancel;
            ((Borland.Vcl.Controls.TControl)o8).Parent = (Borland.Vcl.Controls.TWinControl)this;
            ((Borland.Vcl.Controls.TControl)o8).Left = 150;
            ((Borland.Vcl.Controls.TControl)o8).Height = 23;
            ((Borland.Vcl.Controls.TControl)o8).Top = 120;
            o8.Cancel = true;
            o8.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_52");
            o8.ModalResult = (int)TModalResult.mrCancel;
            };
            #endregion

        }

        /// <summary>
        /// Guarded by Disposed_, so a second Destroy call does not run the base destroy again.
        /// </summary>
        public override void Destroy()
        {
          if (!Disposed_)
          {
              base.Destroy();
              Disposed_ = true;
          }
        }

        /// <summary>
        /// Forces the unit's class constructor to run before this form is used, so unit-level
        /// initialisation has happened first.
        /// </summary>
        static TExclActionForm()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Unit ).TypeHandle );
        }
    
        public TExclActionForm(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue((FormCreateOptions)0)] FormCreateOptions Options) : base(AOwner, Dummy, Options) {}
        
        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        public partial class ExclActionFormClass : Borland.Vcl.Forms.TForm.FormFactory
        {
            public ExclActionFormClass()
            {
                this.FInstanceTypeHandle=typeof(TExclActionForm).TypeHandle;
                this.FClassParent=FormFactory.Instance;
            }
            
            static ExclActionFormClass()
            {
                // The factory singleton is created before the form's own static constructor is
                // triggered.
                TExclActionForm.ExclActionFormClass.Instance2 = new TExclActionForm.ExclActionFormClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TExclActionForm).TypeHandle);
            }
            
            public override Object CreateInstance(System.ComponentModel.Component AOwner)
            {
                return new TExclActionForm(AOwner);
            }
    
            public override Object CreateInstanceWithDummy(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue((FormCreateOptions)0)] FormCreateOptions Options)
            {
                return new TExclActionForm(AOwner, Dummy, Options);
            }
        }
    }
    

    public partial class TBaseLangForm : Borland.Vcl.Forms.TForm
    {
        #region Event Handlers

        internal void FormShow(Object Sender)
        {
        }

        internal void FormPaint(Object Sender)
        {

        }

        /// <summary>
        /// Owner-draw handler. Languages present in the dictionary list are drawn in normal window
        /// text; those absent are drawn gray, except when selected. The cell is always filled
        /// before the text is drawn, so no stale text remains.
        /// </summary>
        internal void lbxBaseDrawItem(Borland.Vcl.Controls.TWinControl Control, int Index, Borland.Vcl.Types.TRect Rect,
            Borland.Vcl.StdCtrls.TOwnerDrawState State)
        {
          Borland.Vcl.StdCtrls.TListBox ListBox = Control as Borland.Vcl.StdCtrls.TListBox;
          // A plain string match against the dictionary list decides availability; lbxBaseClick
          // uses the same test.
          if(lbxDictionary.Items.IndexOf(ListBox.Items.get_Strings(Index)) >= 0)
          {
            if((State & Borland.Vcl.StdCtrls.TOwnerDrawState.odSelected) != 0)
            {
              ListBox.Canvas.Brush.Color = Borland.Vcl.Graphics.Unit.clHighlight;
              ListBox.Canvas.Font.Color = Borland.Vcl.Graphics.Unit.clHighlightText;
            }
            else
            {
              ListBox.Canvas.Brush.Color = Borland.Vcl.Graphics.Unit.clWindow;
              ListBox.Canvas.Font.Color = Borland.Vcl.Graphics.Unit.clWindowText;
            };
          }
          else
          {
            if((State & Borland.Vcl.StdCtrls.TOwnerDrawState.odSelected) != 0)
            {
              ListBox.Canvas.Brush.Color = Borland.Vcl.Graphics.Unit.clHighlight;
              ListBox.Canvas.Font.Color = Borland.Vcl.Graphics.Unit.clHighlightText;
            }
            else
            {
              ListBox.Canvas.Brush.Color = Borland.Vcl.Graphics.Unit.clWindow;
              ListBox.Canvas.Font.Color = Borland.Vcl.Graphics.Unit.clGrayText;
            };
          };
          ListBox.Canvas.FillRect(Rect);
          ListBox.Canvas.TextOut(Rect.Left+4, Rect.Top+1,ListBox.Items.get_Strings(Index));
        }

        /// <summary>
        /// OK is enabled only for a selected language that also appears in the dictionary list. No
        /// selection (-1) disables it.
        /// </summary>
        internal void lbxBaseClick(Object Sender)
        {
          if(lbxBase.ItemIndex != -1) btnOK.Enabled = lbxDictionary.Items.IndexOf(lbxBase.Items.get_Strings(lbxBase.ItemIndex)) >= 0;
          else btnOK.Enabled = false;
        }

        internal void btnDictionaryClick(Object Sender)
        {
        }
        #endregion

        /// <summary>
        /// FDialog is assigned first because the captions below read from its siLangRT1. The owner
        /// must therefore be a TsiTransEditFrm.
        /// </summary>
        public TBaseLangForm(System.ComponentModel.Component AOwner) : this(AOwner, 0, (FormCreateOptions)0)
        {
            FDialog = AOwner as TsiTransEditFrm;
            #region Properies Initialization
            this.BorderStyle = TFormBorderStyle.bsDialog;
            this.PixelsPerInch = 96;
            this.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_34");
            this.ClientHeight = 220;
            this.ClientWidth = 344;
            this.OnShow = FormShow;
            this.OnPaint = FormPaint;
            this.Position = TPosition.poScreenCenter;
            lblBase = new Borland.Vcl.StdCtrls.TLabel(this);
            lblDictionary = new Borland.Vcl.StdCtrls.TLabel(this);
            lbxBase = new Borland.Vcl.StdCtrls.TListBox(this);
            lbxDictionary = new Borland.Vcl.StdCtrls.TListBox(this);
            btnCancel = new Borland.Vcl.StdCtrls.TButton(this);
            btnOK = new Borland.Vcl.StdCtrls.TButton(this);
            bvlDictionary = new Borland.Vcl.ExtCtrls.TBevel(this);
            btnDictionary = new Borland.Vcl.Buttons.TSpeedButton(this);
            chkDontAsk = new Borland.Vcl.StdCtrls.TCheckBox(this);
            {
            Borland.Vcl.StdCtrls.TLabel o3 = lblBase;
            ((Borland.Vcl.Controls.TControl)o3).Parent = (Borland.Vcl.Controls.TWinControl)this;
            ((Borland.Vcl.Controls.TControl)o3).Left = 8;
            ((Borland.Vcl.Controls.TControl)o3).Top = 8;
            ((Borland.Vcl.Controls.TControl)o3).Width = 74;
            ((Borland.Vcl.Controls.TControl)o3).Height = 13;
            o3.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_35");
            
            Borland.Vcl.StdCtrls.TLabel o6 = lblDictionary;
            ((Borland.Vcl.Controls.TControl)o6).Parent = (Borland.Vcl.Controls.TWinControl)this;
            ((Borland.Vcl.Controls.TControl)o6).Left = 168;
            ((Borland.Vcl.Controls.TControl)o6).Top = 8;
            ((Borland.Vcl.Controls.TControl)o6).Width = 151;
            ((Borland.Vcl.Controls.TControl)o6).Height = 13;
            o6.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_36");
            
            Borland.Vcl.StdCtrls.TListBox o9 = lbxBase;
            ((Borland.Vcl.Controls.TControl)o9).Parent = (Borland.Vcl.Controls.TWinControl)this;
            ((Borland.Vcl.Controls.TControl)o9).Left = 8;
            ((Borland.Vcl.Controls.TControl)o9).Top = 25;
            ((Borland.Vcl.Controls.TControl)o9).Width = 156;
            ((Borland.Vcl.Controls.TControl)o9).Height = 130;
            // Fixed owner-draw makes lbxBaseDrawItem paint every row at the 16-pixel item height.
            o9.Style = TListBoxStyle.lbOwnerDrawFixed;
            o9.ItemHeight = 16;
            o9.TabOrder = (TTabOrder)0;
            o9.OnClick = lbxBaseClick;
            o9.OnDrawItem = lbxBaseDrawItem;
            
            Borland.Vcl.StdCtrls.TListBox o14 = lbxDictionary;
            ((Borland.Vcl.Controls.TControl)o14).Parent = (Borland.Vcl.Controls.TWinControl)this;
            ((Borland.Vcl.Controls.TControl)o14).Left = 168;
            ((Borland.Vcl.Controls.TControl)o14).Top = 25;
            ((Borland.Vcl.Controls.TControl)o14).Width = 170;
            ((Borland.Vcl.Controls.TControl)o14).Height = 130;
            o14.TabStop = false;
            o14.Color = Borland.Vcl.Graphics.Unit.clBtnFace;
            // Because the list is sorted, its item order may differ from insertion order. Only
            // membership is used, through IndexOf.
            o14.Sorted = true;
            o14.TabOrder = (TTabOrder)3;
            o14.Anchors = TAnchors.akLeft | TAnchors.akTop | TAnchors.akRight;
            
            Borland.Vcl.StdCtrls.TButton o19 = btnCancel;
            ((Borland.Vcl.Controls.TControl)o19).Parent = (Borland.Vcl.Controls.TWinControl)this;
            ((Borland.Vcl.Controls.TControl)o19).Left = 262;
            ((Borland.Vcl.Controls.TControl)o19).Top = 190;
            ((Borland.Vcl.Controls.TControl)o19).Width = 75;
            ((Borland.Vcl.Controls.TControl)o19).Height = 23;
            o19.Cancel = true;
            o19.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_11");
            o19.TabOrder = (TTabOrder)3;
            o19.ModalResult = (int)TModalResult.mrCancel;
            o19.Anchors = TAnchors.akTop | TAnchors.akRight;
            
            Borland.Vcl.StdCtrls.TButton o24 = btnOK;
            ((Borland.Vcl.Controls.TControl)o24).Parent = (Borland.Vcl.Controls.TWinControl)this;
            ((Borland.Vcl.Controls.TControl)o24).Left = 180;
            ((Borland.Vcl.Controls.TControl)o24).Top = 190;
            ((Borland.Vcl.Controls.TControl)o24).Width = 75;
            ((Borland.Vcl.Controls.TControl)o24).Height = 23;
            o24.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_38");
            o24.Default = true;
            o24.TabOrder = (TTabOrder)2;
            o24.ModalResult = (int)TModalResult.mrOk;
            o24.Anchors = TAnchors.akTop | TAnchors.akRight;
            
            Borland.Vcl.ExtCtrls.TBevel o29 = bvlDictionary;
            ((Borland.Vcl.Controls.TControl)o29).Name = "bvlDictionary";
            ((Borland.Vcl.Controls.TControl)o29).Parent = (Borland.Vcl.Controls.TWinControl)this;
            ((Borland.Vcl.Controls.TControl)o29).Left = 8;
            ((Borland.Vcl.Controls.TControl)o29).Top = 160;
            ((Borland.Vcl.Controls.TControl)o29).Width = 330;
            ((Borland.Vcl.Controls.TControl)o29).Height = 22;
            o29.Anchors = TAnchors.akLeft | TAnchors.akTop | TAnchors.akRight;
            
            Borland.Vcl.Buttons.TSpeedButton o32 = btnDictionary;
            ((Borland.Vcl.Controls.TControl)o32).Name = "btnDictionary";
            ((Borland.Vcl.Controls.TControl)o32).Parent = (Borland.Vcl.Controls.TWinControl)this;
            ((Borland.Vcl.Controls.TControl)o32).Left = 316;
            ((Borland.Vcl.Controls.TControl)o32).Top = 161;
            ((Borland.Vcl.Controls.TControl)o32).Width = 21;
            ((Borland.Vcl.Controls.TControl)o32).Height = 20;
            o32.Caption = @"...";
            o32.Anchors = TAnchors.akTop | TAnchors.akRight;
            o32.OnClick = btnDictionaryClick;
            
            Borland.Vcl.StdCtrls.TCheckBox o37 = chkDontAsk;
            ((Borland.Vcl.Controls.TControl)o37).Name = "chkDontAsk";
            ((Borland.Vcl.Controls.TControl)o37).Parent = (Borland.Vcl.Controls.TWinControl)this;
            ((Borland.Vcl.Controls.TControl)o37).Left = 8;
            ((Borland.Vcl.Controls.TControl)o37).Top = 192;
            ((Borland.Vcl.Controls.TControl)o37).Width = 168;
            ((Borland.Vcl.Controls.TControl)o37).Height = 23;
            o37.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_39");
            o37.TabOrder = (TTabOrder)1;
            o37.Anchors = TAnchors.akLeft | TAnchors.akTop | TAnchors.akRight;
            // The client width is recomputed from the dictionary label's right edge plus a
            // 12-pixel margin. With Left 168 and Width 151, that gives 331, which overrides the
            // 344 set earlier.
            this.ClientWidth = lblDictionary.Left+lblDictionary.Width+12;
            };
            #endregion

        }

        static TBaseLangForm()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Unit ).TypeHandle );
        }
    
        public TBaseLangForm(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue((FormCreateOptions)0)] FormCreateOptions Options) : base(AOwner, Dummy, Options) {}
        
        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        public partial class BaseLangFormClass : Borland.Vcl.Forms.TForm.FormFactory
        {
            public BaseLangFormClass()
            {
                this.FInstanceTypeHandle=typeof(TBaseLangForm).TypeHandle;
                this.FClassParent=FormFactory.Instance;
            }
            
            static BaseLangFormClass()
            {
                TBaseLangForm.BaseLangFormClass.Instance2 = new TBaseLangForm.BaseLangFormClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBaseLangForm).TypeHandle);
            }
            
            public override Object CreateInstance(System.ComponentModel.Component AOwner)
            {
                return new TBaseLangForm(AOwner);
            }
    
            public override Object CreateInstanceWithDummy(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue((FormCreateOptions)0)] FormCreateOptions Options)
            {
                return new TBaseLangForm(AOwner, Dummy, Options);
            }
        }
    }
}
