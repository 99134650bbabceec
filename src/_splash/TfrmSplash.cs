/*
 * A splash form that only declares its images, label, bevel and progress bar as public fields;
 * both constructors just forward to TForm.
 */
using System.ComponentModel;
using Borland.Vcl.ComCtrls;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.Forms;
using Borland.Vcl.StdCtrls;

namespace _splash {
	public class TfrmSplash : TForm {
		public TImage imScan;
		public TLabel lbText;
		public TImage imWrite;
		public TBevel Bevel1;
		public TProgressBar ProgressBar1;
    	
		public TfrmSplash(Component AOwner) : base(AOwner)
		{
		}
		public TfrmSplash(Component AOwner, int Dummy = 0, FormCreateOptions AFormState = default(FormCreateOptions)) : base(AOwner, Dummy, AFormState)
		{
		}
  
	}
}
