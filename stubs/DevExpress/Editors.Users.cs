// Stand-in for the DevExpress WinForms suite (no registry here serves it): the editors of the
// user area, built on System.Windows.Forms.
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>Shows a picture; EditValue holds it as an image or as the bytes of one.</summary>
    public partial class PictureEdit : BaseEdit
    {
        object _decodedValue;
        Image _decoded;

        public PictureEdit()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPictureEdit(this);
        public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)base.Properties;

        public Image Image
        {
            get
            {
                if (!ReferenceEquals(_decodedValue, EditValue))
                {
                    _decodedValue = EditValue;
                    _decoded = EditValue as Image ?? (EditValue is byte[] bytes && bytes.Length > 0 ? Image.FromStream(new MemoryStream(bytes)) : null);
                }
                return _decoded;
            }
            set { EditValue = value; Invalidate(); }
        }

        protected override void OnEditValueChanged()
        {
            Invalidate();
            base.OnEditValueChanged();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var image = Image;
            if (image != null) e.Graphics.DrawImage(image, ImageBounds(image));
            base.OnPaint(e);
        }

        Rectangle ImageBounds(Image image)
        {
            switch (Properties.SizeMode)
            {
                case PictureSizeMode.Stretch:
                    return ClientRectangle;
                case PictureSizeMode.Zoom:
                    float scale = System.Math.Min((float)ClientSize.Width / image.Width, (float)ClientSize.Height / image.Height);
                    var size = new Size((int)(image.Width * scale), (int)(image.Height * scale));
                    return new Rectangle((ClientSize.Width - size.Width) / 2, (ClientSize.Height - size.Height) / 2, size.Width, size.Height);
                default:
                    return new Rectangle(Point.Empty, image.Size);
            }
        }

        /// <summary>Draws the picture, and what the Paint handlers draw over it, into the bitmap.</summary>
        public new void DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.SetClip(targetBounds);
                graphics.TranslateTransform(targetBounds.X, targetBounds.Y);
                graphics.Clear(BackColor);
                OnPaint(new PaintEventArgs(graphics, ClientRectangle));
            }
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemPictureEdit : RepositoryItem
    {
        readonly Control _owner;
        PictureSizeMode _sizeMode;

        public RepositoryItemPictureEdit() { }
        internal RepositoryItemPictureEdit(Control owner) { _owner = owner; }

        public PictureSizeMode SizeMode
        {
            get => _sizeMode;
            set { _sizeMode = value; _owner?.Invalidate(); }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Holds three modes only; the DevExpress enum has more, such as Squeeze, and those cannot be
    /// chosen here.
    /// </summary>
    public enum PictureSizeMode { Clip, Stretch, Zoom }
}

namespace DevExpress.XtraEditors
{
    public partial class TextEdit
    {
        /// <summary>Raised with each value typed, which the handlers may change before it becomes the EditValue.</summary>
        public event ConvertEditValueEventHandler ParseEditValue;

        internal object OnParseEditValue(object value)
        {
            var e = new ConvertEditValueEventArgs(value);
            ParseEditValue?.Invoke(this, e);
            // Takes the handlers' Value whether or not any handler ran. In DevExpress, the
            // handler's value is used only when it sets Handled, and otherwise the default parsing
            // applies. These args have no Handled.
            return e.Value;
        }

        internal void ApplyPasswordChar(char passwordChar) => Box.PasswordChar = passwordChar;
    }

    public partial class MemoEdit : TextEdit
    {
        public MemoEdit() { Box.Multiline = true; }
    }

    /// <summary>A check box whose EditValue is true, false, or null when indeterminate.</summary>
    public partial class CheckEdit : BaseEdit
    {
        readonly CheckBox _box = new CheckBox { Dock = DockStyle.Fill };

        public event System.EventHandler CheckedChanged;

        public CheckEdit()
        {
            Controls.Add(_box);
            _box.CheckStateChanged += (s, e) => CheckState = _box.CheckState;
            EditValue = false;
        }

        public override string Text
        {
            get => _box.Text;
            set => _box.Text = value;
        }

        public CheckState CheckState
        {
            get => _box.CheckState;
            set => EditValue = value == CheckState.Indeterminate ? null : (object)(value == CheckState.Checked);
        }

        public bool Checked
        {
            get => CheckState == CheckState.Checked;
            set => CheckState = value ? CheckState.Checked : CheckState.Unchecked;
        }

        protected override void OnEditValueChanged()
        {
            _box.CheckState = EditValue is bool value ? (value ? CheckState.Checked : CheckState.Unchecked) : CheckState.Indeterminate;
            base.OnEditValueChanged();
            CheckedChanged?.Invoke(this, System.EventArgs.Empty);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemTextEdit
    {
        char _passwordChar;

        public char PasswordChar
        {
            get => _passwordChar;
            set { _passwordChar = value; _owner?.ApplyPasswordChar(value); }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);

    public class ConvertEditValueEventArgs : System.EventArgs
    {
        public ConvertEditValueEventArgs(object value) { Value = value; }
        public object Value { get; set; }
    }
}

namespace DevExpress.XtraRichEdit
{
    public partial class RichEditControl : RichTextBox { }
}
