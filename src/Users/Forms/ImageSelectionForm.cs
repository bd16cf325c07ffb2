/*
 * Opens an image file into the left picture, hands that picture and a right-hand one sized to the
 * given frame to a UserRect, and on OK stores the UserRect's cropped image, as PNG bytes, in the
 * user's Photo or Signature. LoadImage must run before there is anything to store; each call
 * disposes the previous UserRect and starts a new one, and the form disposes the last one when it
 * is disposed itself. Cancel, or OK with no crop, leaves the user unchanged.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using AdminLib.Users.Classes;
using CustomControls;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Entities;
using Entities.Enums;

namespace AdminLib.Users.Forms {
    /// <summary>
    /// This form opens an image, lets the user frame the part
    /// to keep and stores that crop as the user's photo or
    /// signature.
    /// </summary>
    public class ImageSelectionForm : Form {
        private readonly User _user;
        private readonly ImageField _field;
        private readonly int _width;
        private readonly int _height;
        private UserRect _userRect;
        private PictureEdit originalPictureEdit;
        private PictureEdit modifiedPictureEdit;
        private SimpleButton openSimpleButton;
        private SimpleButton clearSimpleButton;
        private OkCancelControl okCancelControl;

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="user">User whose picture is set.</param>
        /// <param name="field">Which picture: photo or signature.</param>
        /// <param name="width">Frame width.</param>
        /// <param name="height">Frame height.</param>
        public ImageSelectionForm(User user, ImageField field, int width, int height) {
            _user = user;
            _field = field;
            _width = width;
            _height = height;
            InitializeComponent();
        }

        private void InitializeComponent() {
            originalPictureEdit = new PictureEdit { Location = new Point(8, 8), Size = new Size(400, 300) };
            originalPictureEdit.Properties.SizeMode = PictureSizeMode.Zoom;
            modifiedPictureEdit = new PictureEdit { Location = new Point(416, 8), Size = new Size(_width, _height), BorderStyle = BorderStyle.FixedSingle };
            openSimpleButton = new SimpleButton { Location = new Point(8, 316), Size = new Size(100, 23), Text = "Open Image..." };
            clearSimpleButton = new SimpleButton { Location = new Point(116, 316), Size = new Size(75, 23), Text = "Clear" };
            okCancelControl = new OkCancelControl { Dock = DockStyle.Bottom };
            openSimpleButton.Click += openSimpleButton_Click;
            clearSimpleButton.Click += (s, e) => _userRect?.ClearRectangle();
            okCancelControl.OkClick += okCancelControl_OkClick;
            okCancelControl.CancelClick += (s, e) => DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { originalPictureEdit, modifiedPictureEdit, openSimpleButton, clearSimpleButton, okCancelControl });
            ClientSize = new Size(424 + _width, Math.Max(308, _height + 8) + 40 + okCancelControl.Height);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = _field == ImageField.Photo ? "User Photo" : "User Signature";
        }

        /// <summary>
        /// This method shows the image file in the original
        /// picture with a new frame on it.
        /// </summary>
        /// <param name="fileName">Image file.</param>
        public void LoadImage(string fileName) {
            // The file's Image is copied into a new Bitmap and then disposed, so the file is not
            // held open while the picture shows it.
            using (var image = Image.FromFile(fileName)) {
                originalPictureEdit.Image = new Bitmap(image);
            }
            modifiedPictureEdit.Image = null;

            _userRect?.Dispose();
            _userRect = new UserRect(_width, _height);
            _userRect.SetPictureBox(originalPictureEdit, modifiedPictureEdit);
            _userRect.ShowRect(10, 10);
            originalPictureEdit.Invalidate();
        }

        private void openSimpleButton_Click(object sender, EventArgs e) {
            using (var dialog = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif|All files|*.*" }) {
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    LoadImage(dialog.FileName);
                }
            }
        }

        private void okCancelControl_OkClick(object sender, EventArgs e) {
            // Without a crop the user's picture is left as it was.
            if (_userRect?.CroppedImage != null) {
                using (var stream = new MemoryStream()) {
                    // The crop is saved as PNG whatever the format of the file that was opened.
                    _userRect.CroppedImage.Save(stream, ImageFormat.Png);
                    if (_field == ImageField.Photo) {
                        _user.Photo = stream.ToArray();
                    }
                    else {
                        _user.Signature = stream.ToArray();
                    }
                }
            }
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                _userRect?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
