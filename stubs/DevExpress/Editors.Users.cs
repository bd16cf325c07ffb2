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
            set => EditValue = value;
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
    public enum PictureSizeMode { Clip, Stretch, Zoom }
}
