/*
 * Describes one language for the combo box: its name, flag bitmap, font name and charset. The
 * constructor reaches the owning TsiLangCombo through the collection's FOwner and keeps it in
 * siLangCombo. The flag, font name and charset setters repaint that combo when it is set, so a
 * change shows at once. The nested factory lets a collection create items from a class reference.
 */
using System.Runtime.InteropServices;
using Borland.Vcl.Classes;
using Borland.Vcl.Graphics;

namespace siLangCombo
{
public class TLanguageInfo : TCollectionItem
{
    internal TFontCharset FFontCharset;
    internal string FFontName;
    internal TBitmap FFlagImage;
    internal string FLanguageName;
    public object siLangCombo;
    private bool Disposed_;

    /// <summary>
    /// Assign copies Value into the bitmap this item owns instead of swapping the reference; unlike
    /// the other setters, it repaints without comparing first.
    /// </summary>
    internal void SetFlagImage( [In] TBitmap  Value)
    {
      FFlagImage.Assign(Value);
      if (this.siLangCombo !=null)
          ((this.siLangCombo as TsiLangCombo)).Repaint();
    }

    internal void SetFontCharset( [In] TFontCharset  Value)
    {
      // An equal value returns without a repaint.
      if (FFontCharset != Value)
      {
        FFontCharset = Value;
        if (this.siLangCombo !=null)
          ((this.siLangCombo as TsiLangCombo)).Repaint();
      }
    }

    internal void SetFontName( [In] string  Value)
    {
      if (FFontName != Value)
      {
        FFontName = Value;
        if (this.siLangCombo !=null)
          ((this.siLangCombo as TsiLangCombo)).Repaint();
      }
    }

    /// <summary>
    /// The name is only stored; no repaint follows.
    /// </summary>
    internal void SetLanguageName( [In] string  Value)
    {
      FLanguageName = Value;
    }

    public TLanguageInfo(TCollection Collection) : base(Collection)
      {
        if (Collection !=null)
          {
            this.siLangCombo = (((Collection as TLanguageInfos).FOwner as TsiLangCombo));
          }
        else
          this.siLangCombo = null;
        // Every item starts with its own empty bitmap, the default charset and Tahoma.
        FFlagImage = new TBitmap();
        FFontCharset = TFontCharset.DEFAULT_CHARSET;
        FFontName = "Tahoma";
      }

    public override void Destroy()
      {
        // Disposed_ makes a second Destroy do nothing, so the bitmap is freed once.
        if (!Disposed_)
        {
          FFlagImage.Free();
          base.Destroy();
          Disposed_ = true;
        }
      }

    [ System.ComponentModel.BrowsableAttribute( true ) ]
    public string FontName
    {
        get {
          return FFontName;
        }
        set {
          SetFontName(value);
        }
    }

    [ System.ComponentModel.BrowsableAttribute( true ) ]
    public TFontCharset FontCharset
    {
        get {
          return FFontCharset;
        }
        set {
          SetFontCharset(value);
        }
    }

    [ System.ComponentModel.BrowsableAttribute( true ) ]
    public TBitmap FlagImage
    {
        get {
          return FFlagImage;
        }
        set {
          SetFlagImage(value);
        }
    }

    [ System.ComponentModel.BrowsableAttribute( true ) ]
    public string LanguageName
    {
        get {
          return FLanguageName;
        }
        set {
          SetLanguageName(value);
        }
    }

    [System.CLSCompliantAttribute(false)]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class LanguageInfoFactory : TCollectionItem.CollectionItemClass
    {
        public static LanguageInfoFactory languageInfoSingleton = new LanguageInfoFactory();

        public LanguageInfoFactory()
        {
            this.FInstanceTypeHandle = typeof(TLanguageInfo).TypeHandle;
        }

        /// <summary>
        /// Returns a new item bound to Collection, so the constructor's owner lookup runs.
        /// </summary>
        public override object CreateInstance(TCollection Collection)
        {
            return new TLanguageInfo(Collection);
        }
    }
}
}
