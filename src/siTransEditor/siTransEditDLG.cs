/*
 * Two modal dialogs used by the translation editor, both owned by the TsiTransEditFrm form and
 * reading their texts from FDialog.siLangRT1. TExclActionForm offers three radio choices about a
 * component and property; Dialog fills and sizes the form, shows it modally and maps the chosen
 * item to a TExclActionResult. TBaseLangForm shows a base list beside a sorted dictionary list,
 * greys base entries that are absent from the dictionary and enables OK only for entries found
 * there. Each form's nested factory class builds instances. Only the one-argument constructor
 * builds the child controls; the three-argument one just runs the base form constructor.
 */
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
        /// Handles the Windows show-window message. When the form becomes visible, it focuses the
        /// radio button at the group's current ItemIndex, so the choice preselected in Dialog has
        /// keyboard focus.
        /// </summary>
        [MessageMethod(24)]
        public virtual void WMShowWindow(ref Borland.Vcl.Messages.TWMShowWindow Message){if(Message.Show) (rgpAction.get_Controls(rgpAction.ItemIndex) as Borland.Vcl.StdCtrls.TRadioButton).SetFocus();}
        #endregion

        #region General Methods
        
        /// <summary>
        /// Refills the radio group on every call, sizes the form to fit the longest option,
        /// preselects Index and runs the form modally. On OK the result is ItemIndex+1, so item 0
        /// becomes enum value 1 and item 2 becomes value 3. Any other modal result, such as Cancel,
        /// gives eaUndefined.
        /// </summary>
        public TExclActionResult Dialog([In] String CompName, [In] String PropName, [DefaultParameterValue(0)] int Index)
        {
          // Takes the caption of the owning form; the owner must be a TForm, or this cast throws.
          this.Caption = ((TForm)Borland.Vcl.Classes.TComponentHelper.get_Owner(this)).Caption;
          int CW;
          
          // Clearing is needed because Dialog can run again on the same form; without it the
          // options would pile up.
          rgpAction.Items.Clear();
          
          String S;
          // When the extended tree view is hidden the STR_ texts are used, otherwise the IDS_
          // texts. The first option puts PropName and CompName into its text, while the IDS_39
          // variant is used without formatting.
          if(!FDialog.tvExtended.Visible) S = Borland.Vcl.SysUtils.Unit.Format(FDialog.siLangRT1.GetTextOrDefault(@"STR_53"), new Object[] {PropName, CompName}); else S = FDialog.siLangRT1.GetTextOrDefault(@"IDS_39");
          rgpAction.Items.Add(S);
          // CW tracks the widest option in pixels, measured with the form's canvas font.
          CW = Borland.Vcl.Graphics.TCanvasHelper.TextWidth(((Borland.Vcl.Controls.TControl)this).Canvas, S);
          if(!FDialog.tvExtended.Visible) S = Borland.Vcl.SysUtils.Unit.Format(FDialog.siLangRT1.GetTextOrDefault(@"STR_54"), new Object[] {CompName}); else S = Borland.Vcl.SysUtils.Unit.Format(FDialog.siLangRT1.GetTextOrDefault(@"IDS_40"), new Object[] {CompName});
          rgpAction.Items.Add(S);
          if(CW < Borland.Vcl.Graphics.TCanvasHelper.TextWidth(((Borland.Vcl.Controls.TControl)this).Canvas, S)) CW = Borland.Vcl.Graphics.TCanvasHelper.TextWidth(((Borland.Vcl.Controls.TControl)this).Canvas, S);
          if(!FDialog.tvExtended.Visible) S = Borland.Vcl.SysUtils.Unit.Format(FDialog.siLangRT1.GetTextOrDefault(@"STR_55"), new Object[] {PropName}); else S = Borland.Vcl.SysUtils.Unit.Format(FDialog.siLangRT1.GetTextOrDefault(@"IDS_41"), new Object[] {PropName});
          rgpAction.Items.Add(S);
          if(CW < Borland.Vcl.Graphics.TCanvasHelper.TextWidth(((Borland.Vcl.Controls.TControl)this).Canvas, S)) CW = Borland.Vcl.Graphics.TCanvasHelper.TextWidth(((Borland.Vcl.Controls.TControl)this).Canvas, S);
          
          // The form width is the group's left offset plus the widest option plus eight W widths
          // of room. Example: Left 8, CW 300 and a W of 10 px give 8+300+80 = 388, and the group
          // then becomes 364 wide.
          this.Width = rgpAction.Left + CW+(8*Borland.Vcl.Graphics.TCanvasHelper.TextWidth(((Borland.Vcl.Controls.TControl)this).Canvas, @"W"));
          rgpAction.Width = this.Width-24;
          // OK and Cancel sit 8 px apart around the middle: with Width 388, Cancel starts at 198
          // and OK ends at 190.
          btnOK.Left = (this.Width/2)-4-btnOK.Width;
          btnCancel.Left = (this.Width/2)+4;

          // The index is set after the items exist so the preselection takes effect; Index
          // defaults to 0, the first option.
          this.ActiveControl = rgpAction;
          rgpAction.ItemIndex = Index;

          if(this.ShowModal() != (int)TModalResult.mrOk) return TExclActionResult.eaUndefined;
          else return (TExclActionResult)((int)rgpAction.ItemIndex+1);
        }
        
        #endregion

        /// <summary>
        /// Builds the child controls after the base form has been created through the
        /// three-argument constructor. AOwner must be a TsiTransEditFrm, because FDialog is read
        /// for every caption below and would otherwise be null.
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
            rgpAction.Parent = this;
            rgpAction.Left = 8;
            rgpAction.Top = 8;
            rgpAction.Width = 272;
            rgpAction.Height = 98;
            rgpAction.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_50");
            rgpAction.ItemIndex = 0;
            
            btnOK = new Borland.Vcl.StdCtrls.TButton(this);
            btnOK.Parent = this;
            btnOK.Height = 23;
            btnOK.Left = 64;
            btnOK.Top = 120;
            btnOK.Default = true;
            btnOK.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_38");
            // The ModalResult on each button closes the modal form with that result, which Dialog
            // then tests.
            btnOK.ModalResult = (int)TModalResult.mrOk;
            
            btnCancel = new Borland.Vcl.StdCtrls.TButton(this);
            btnCancel.Parent = this;
            btnCancel.Left = 150;
            btnCancel.Height = 23;
            btnCancel.Top = 120;
            btnCancel.Cancel = true;
            btnCancel.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_52");
            btnCancel.ModalResult = (int)TModalResult.mrCancel;
            };
            #endregion

        }

        /// <summary>
        /// Disposed_ stops a second call from running base.Destroy again.
        /// </summary>
        public override void Destroy()
        {
          if (!Disposed_)
          {
              base.Destroy();
              Disposed_ = true;
          }
        }

        static TExclActionForm()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Unit ).TypeHandle );
        }
    
        /// <summary>
        /// Only runs the base form constructor, so forms made this way get no child controls and no
        /// FDialog.
        /// </summary>
        public TExclActionForm(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue((FormCreateOptions)0)] FormCreateOptions Options) : base(AOwner, Dummy, Options) {}
        
        [System.CLSCompliantAttribute(false)]
        [System.Runtime.InteropServices.ComVisibleAttribute(false)]
        public partial class ExclActionFormClass : Borland.Vcl.Forms.TForm.FormFactory
        {
            public ExclActionFormClass()
            {
                this.FInstanceTypeHandle=typeof(TExclActionForm).TypeHandle;
                // The parent is the generic form factory, so this class reference chains to
                // TForm's.
                this.FClassParent=FormFactory.Instance;
            }
            
            static ExclActionFormClass()
            {
                // Instance2 is created once, when the nested class is first touched, and the
                // form's static constructor is then forced to run.
                TExclActionForm.ExclActionFormClass.Instance2 = new TExclActionForm.ExclActionFormClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TExclActionForm).TypeHandle);
            }
            
            public override Object CreateInstance(System.ComponentModel.Component AOwner)
            {
                return new TExclActionForm(AOwner);
            }
    
            /// <summary>
            /// Goes through the three-argument constructor, so the result lacks the controls and
            /// FDialog that CreateInstance sets up.
            /// </summary>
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
        /// Owner-draw handler for lbxBase. An entry also found in lbxDictionary is drawn in normal
        /// window text, and a missing one in grey text; a selected entry uses the highlight colours
        /// in both cases. Example: with Apple in both lists and Pear only in lbxBase, unselected
        /// Pear is grey and selected Pear looks like selected Apple.
        /// </summary>
        internal void lbxBaseDrawItem(Borland.Vcl.Controls.TWinControl Control, int Index, Borland.Vcl.Types.TRect Rect,
            Borland.Vcl.StdCtrls.TOwnerDrawState State)
        {
          // Control is treated as a list box; this handler is attached only to lbxBase.
          Borland.Vcl.StdCtrls.TListBox ListBox = Control as Borland.Vcl.StdCtrls.TListBox;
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
          // Filling first paints over the item's previous look so the new colours show; the text
          // is then drawn 4 px in and 1 px down.
          ListBox.Canvas.FillRect(Rect);
          ListBox.Canvas.TextOut(Rect.Left+4, Rect.Top+1,ListBox.Items.get_Strings(Index));
        }

        internal void lbxBaseClick(Object Sender)
        {
          // OK is enabled only when the selected base entry also occurs in the dictionary list;
          // with no selection (ItemIndex -1) it is disabled.
          if(lbxBase.ItemIndex != -1) btnOK.Enabled = lbxDictionary.Items.IndexOf(lbxBase.Items.get_Strings(lbxBase.ItemIndex)) >= 0;
          else btnOK.Enabled = false;
        }

        internal void btnDictionaryClick(Object Sender)
        {
        }
        #endregion

        /// <summary>
        /// Builds all child controls in code. AOwner must be a TsiTransEditFrm, because FDialog
        /// supplies the caption and every control text below.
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
            lblBase.Parent = this;
            lblBase.Left = 8;
            lblBase.Top = 8;
            lblBase.Width = 74;
            lblBase.Height = 13;
            lblBase.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_35");
            
            lblDictionary.Parent = this;
            lblDictionary.Left = 168;
            lblDictionary.Top = 8;
            lblDictionary.Width = 151;
            lblDictionary.Height = 13;
            lblDictionary.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_36");
            
            lbxBase.Parent = this;
            lbxBase.Left = 8;
            lbxBase.Top = 25;
            lbxBase.Width = 156;
            lbxBase.Height = 130;
            // Fixed owner-draw makes lbxBaseDrawItem paint every entry at a height of 16 px.
            lbxBase.Style = TListBoxStyle.lbOwnerDrawFixed;
            lbxBase.ItemHeight = 16;
            lbxBase.TabOrder = (TTabOrder)0;
            lbxBase.OnClick = lbxBaseClick;
            lbxBase.OnDrawItem = lbxBaseDrawItem;
            
            lbxDictionary.Parent = this;
            lbxDictionary.Left = 168;
            lbxDictionary.Top = 25;
            lbxDictionary.Width = 170;
            lbxDictionary.Height = 130;
            lbxDictionary.TabStop = false;
            lbxDictionary.Color = Borland.Vcl.Graphics.Unit.clBtnFace;
            // Kept sorted and out of the tab order; the draw and click handlers read it through
            // IndexOf.
            lbxDictionary.Sorted = true;
            lbxDictionary.TabOrder = (TTabOrder)3;
            lbxDictionary.Anchors = TAnchors.akLeft | TAnchors.akTop | TAnchors.akRight;
            
            btnCancel.Parent = this;
            btnCancel.Left = 262;
            btnCancel.Top = 190;
            btnCancel.Width = 75;
            btnCancel.Height = 23;
            btnCancel.Cancel = true;
            btnCancel.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_11");
            btnCancel.TabOrder = (TTabOrder)3;
            btnCancel.ModalResult = (int)TModalResult.mrCancel;
            btnCancel.Anchors = TAnchors.akTop | TAnchors.akRight;
            
            btnOK.Parent = this;
            btnOK.Left = 180;
            btnOK.Top = 190;
            btnOK.Width = 75;
            btnOK.Height = 23;
            btnOK.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_38");
            btnOK.Default = true;
            btnOK.TabOrder = (TTabOrder)2;
            btnOK.ModalResult = (int)TModalResult.mrOk;
            btnOK.Anchors = TAnchors.akTop | TAnchors.akRight;
            
            bvlDictionary.Name = "bvlDictionary";
            bvlDictionary.Parent = this;
            bvlDictionary.Left = 8;
            bvlDictionary.Top = 160;
            bvlDictionary.Width = 330;
            bvlDictionary.Height = 22;
            bvlDictionary.Anchors = TAnchors.akLeft | TAnchors.akTop | TAnchors.akRight;
            
            btnDictionary.Name = "btnDictionary";
            btnDictionary.Parent = this;
            btnDictionary.Left = 316;
            btnDictionary.Top = 161;
            btnDictionary.Width = 21;
            btnDictionary.Height = 20;
            btnDictionary.Caption = @"...";
            btnDictionary.Anchors = TAnchors.akTop | TAnchors.akRight;
            btnDictionary.OnClick = btnDictionaryClick;
            
            chkDontAsk.Name = "chkDontAsk";
            chkDontAsk.Parent = this;
            chkDontAsk.Left = 8;
            chkDontAsk.Top = 192;
            chkDontAsk.Width = 168;
            chkDontAsk.Height = 23;
            chkDontAsk.Caption = FDialog.siLangRT1.GetTextOrDefault("STR_39");
            chkDontAsk.TabOrder = (TTabOrder)1;
            chkDontAsk.Anchors = TAnchors.akLeft | TAnchors.akTop | TAnchors.akRight;
            // Recomputed last so it uses the final geometry of lblDictionary: 168 + 151 + 12 =
            // 331, which replaces the 344 set above.
            this.ClientWidth = lblDictionary.Left+lblDictionary.Width+12;
            };
            #endregion

        }

        static TBaseLangForm()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof( Unit ).TypeHandle );
        }
    
        /// <summary>
        /// Only runs the base form constructor; no controls or FDialog are set up here.
        /// </summary>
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
                // Created once, on first use of the nested class; the form's static constructor is
                // then forced to run.
                TBaseLangForm.BaseLangFormClass.Instance2 = new TBaseLangForm.BaseLangFormClass();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TBaseLangForm).TypeHandle);
            }
            
            public override Object CreateInstance(System.ComponentModel.Component AOwner)
            {
                return new TBaseLangForm(AOwner);
            }
    
            /// <summary>
            /// Unlike CreateInstance, this skips the control setup done by the one-argument
            /// constructor.
            /// </summary>
            public override Object CreateInstanceWithDummy(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] int Dummy, [In] [DefaultParameterValue((FormCreateOptions)0)] FormCreateOptions Options)
            {
                return new TBaseLangForm(AOwner, Dummy, Options);
            }
        }
    }
}
