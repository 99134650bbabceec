/*
 * Declares two event signatures. One is raised before the active language changes and passes the
 * new language number with a ref flag a handler can clear to refuse the change. The other lets a
 * handler inspect and replace, by ref, a string property value for a given object and member.
 */
using System;
using System.Reflection;
using Borland.Delphi;
using Borland.Vcl.Messages;
using Borland.Vcl.Variants;
using Borland.Vcl.SysUtils;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;
using Borland.Vcl.Controls;
using Borland.Vcl.Forms;
using Borland.Vcl.StdCtrls;
using Borland.Vcl.IniFiles;
using Borland.Vcl.ExtCtrls;
using Borland.Vcl.ImgList;
using Borland.Vcl.TypInfo;
using Borland.Vcl.Messages;
using Borland.Vcl.Dialogs;
using Borland.Vcl.ComCtrls;

namespace raltaLia
{
    /// <remarks>
    /// Events
    /// </remarks>
    public delegate void TLanguageChangingEvent(System.Object Sender, int NewLanguage, ref bool AllowChange);
    public delegate void TsiInterceptStringChange(System.Object AObject, System.Reflection.MemberInfo PInfo, ref string APropValue);
}
