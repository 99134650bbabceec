/*
 * Registers eleven dialog types from the siDialog namespace with the component palette under the
 * "siDialogs" category, through the VCL RegisterComponents call in the static Register method.
 */
using System;
using Borland.Delphi;
using Borland.Vcl.Classes;
using siDialog;

namespace siDialog_reg
{
    public class Unit
    {
        public static void Register()
        {
            String ACategory = "siDialogs";
            Borland.Vcl.Classes.Unit.RegisterComponents(ACategory, new System.Type[] {typeof(siDialog.TsiOpenDialog),typeof(siDialog.TsiSaveDialog),typeof(siDialog.TsiOpenPictureDialog),typeof(siDialog.TsiSavePictureDialog),typeof(siDialog.TsiFontDialog),typeof(siDialog.TsiColorDialog),typeof(siDialog.TsiPrintDialog),typeof(siDialog.TsiPrinterSetupDialog),typeof(siDialog.TsiFindDialog),typeof(siDialog.TsiReplaceDialog),typeof(siDialog.TsiBrowseForFolder)});
        }
    }
}
