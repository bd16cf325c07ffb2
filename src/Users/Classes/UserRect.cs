using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using SystemShared;

// CLSCompliant is false because of PictureEdit control for UserRect class...

[assembly: CLSCompliant(false)]

namespace AdminLib.Users.Classes {

    /// <summary>
    /// The user rectangle embedded panel used for a user's 
    /// signature or photo.
    /// </summary>
    public class UserRect : IDisposable {
        #region properties

        /// <summary>
        /// Only the width of NodeRectangleSize is used, so nodes are always square.
        /// </summary>
        private int _sizeNodeRectangle = Constants.NodeRectangleSize.Width;
        private PosSizableRect _nodeSelected = PosSizableRect.None;
        private Bitmap _displayedImage;
        private PictureEdit _originalPictureEdit = null;
        private PictureEdit _modifiedPictureEdit = null;
        private Color _penColor = Color.Yellow;
        private Size _pictureEditSize = Constants.UserPhotoSize;
        private Bitmap _croppedImage;
        private Rectangle _selectionRectangle;
        private bool _clearRectangle;
        private bool _isSelected;
        private bool _mouseIsClick;
        private bool _mouseMove;
        private int _oldX;
        private int _oldY;
        private int _width;
        private int _height;
        private float _ratio;
        private Pen _pen;

        /// <summary>
        /// This property provides access to the 
        /// width value.
        /// </summary>
        public int Width {
            get { return _width; }
        }

        /// <summary>
        /// This property provides access to the 
        /// height value.
        /// </summary>
        public int Height {
            get { return _height; }
        }

        /// <summary>
        /// This property provides access to the 
        /// pen color.
        /// </summary>
        public Color PenColor {
            get { return _penColor; }
            set { _penColor = value; }
        }

        /// <summary>
        /// This property provides access to the
        /// picture size.
        /// </summary>
        public Size PictureEditSize {
            get { return _pictureEditSize; }
        }

        /// <summary>
        /// This property provides access to the
        /// cropped image.
        /// </summary>
        public Bitmap CroppedImage {
            get { return _croppedImage; }
        }

        // Enumeration was started with 'Left Bottom' as 0, but 
        // Microsoft finds it better that any value in an 
        // enumeration corresponds to one value... (FXCop warning).

        private enum PosSizableRect {
            /// <summary>
            /// Draw and GetNodeSelectable walk these values in declaration order. Where node
            /// squares overlap on a small frame, the earlier corner wins. None must stay last.
            /// </summary>
            LeftBottom,
            LeftUp,
            RightUp,
            RightBottom,
            None
        }

        #endregion properties

        #region constructors

        /// <summary>
        /// Class default constructor. It takes a frame size
        /// from the parent view.
        /// </summary>
        /// <param name="width">Frame width.</param>
        /// <param name="height">Frame height.</param>
        public UserRect(int width, int height) {
            // _ratio is float division, so a zero height gives infinity instead of an exception.
            // Example: 120x160 gives 0.75, and a width of 90 then yields a height of 120.
            _width = width;
            _height = height;
            _pictureEditSize = new Size(_width, _height);
            _selectionRectangle.Size = new Size(_width, _height);

            // Ratio: width divided by the height.
            _ratio = (float) _width/(float) _height;

            // Editing indicator that the user is clicking 
            // with the mouse.
            _mouseIsClick = false;

            // Displaying the frame
            _pen = new Pen(_penColor) {
                DashStyle = DashStyle.DashDotDot
            };
        }

        #endregion constructors

        #region methods

        /// <summary>
        /// This method displays the user rectangle as a
        /// frame.
        /// </summary>
        /// <param name="x">Frame horizontal position.</param>
        /// <param name="y">Frame vertical position.</param>
        public void ShowRect(int x, int y) {
            // Resets the frame to the constructor size and drops any earlier resize. PenColor
            // changes take effect only here or at construction, when the pen is created.
            _selectionRectangle = new Rectangle(x, y, _width, _height);

            _mouseIsClick = false;

            // Displaying the frame.
            _pen?.Dispose();
            _pen = new Pen(_penColor) {
                DashStyle = DashStyle.DashDotDot
            };
        }

        /// <summary>
        /// This method draws the user rectangle frame.
        /// </summary>
        /// <param name="graphic">Graphic canvas.</param>
        public void Draw(Graphics graphic) {
            // Drawing the frame
            graphic.DrawRectangle(_pen, _selectionRectangle);

            // Drawing the nodes
            foreach (PosSizableRect pos in Enum.GetValues(typeof (PosSizableRect))) {
                graphic.DrawRectangle(_pen, GetRect(pos));
            }
        }

        /// <summary>
        /// This method assigns the picture box.
        /// </summary>
        /// <param name="originalPictureEdit">Original picture control.</param>
        /// <param name="modifiedPictureEdit">Edited picture control.</param>
        public void SetPictureBox(PictureEdit originalPictureEdit,
                                  PictureEdit modifiedPictureEdit) {
            // Enables drawing in Paint. ClearRectangle turns it off, and only this method turns it
            // back on.
            _isSelected = true;

            _originalPictureEdit = originalPictureEdit;
            _modifiedPictureEdit = modifiedPictureEdit;

            // Wire picture edit events
            _originalPictureEdit.MouseDown += _originalPictureEdit_MouseDown;
            // Handlers are added without removing earlier ones, so a second call on the same
            // instance wires them twice while Dispose removes them once.
            _originalPictureEdit.MouseUp += _originalPictureEdit_MouseUp;
            _originalPictureEdit.MouseMove += _originalPictureEdit_MouseMove;
            _originalPictureEdit.Paint += _originalPictureEdit_Paint;

            // Retrieving the picturebox image...
            _displayedImage = originalPictureEdit.Image as Bitmap;

            _originalPictureEdit.Refresh();
        }

        /// <summary>
        /// This method release resources for this class instance.
        /// </summary>
        public void Dispose() {
            // Unsubscribes and frees the pen. The null check covers an instance whose SetPictureBox
            // was never called.
            _pen?.Dispose();
            if (_originalPictureEdit != null) {
                _originalPictureEdit.MouseDown -= _originalPictureEdit_MouseDown;
                _originalPictureEdit.MouseUp -= _originalPictureEdit_MouseUp;
                _originalPictureEdit.MouseMove -= _originalPictureEdit_MouseMove;
                _originalPictureEdit.Paint -= _originalPictureEdit_Paint;
            }
        }

        /// <summary>
        /// This method captures the picture box's paint event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void _originalPictureEdit_Paint(object sender, PaintEventArgs e) {
            // Drawing errors are logged and swallowed, so the rest of the paint handler still
            // runs.
            try {
                // Draw rectangle and nodes...
                if (_isSelected && _clearRectangle != true) {
                    Draw(e.Graphics);
                }
            }
            catch (Exception err) {
                SystemGlobals.EventTracking.LogException(MethodBase.GetCurrentMethod(), err, false);
                Console.WriteLine(err.Message);
            }

            // Clearing the rectangle and its nodes
            if (_clearRectangle) {
                // Clear picture's rectangle and all its nodes
                e.Graphics.Clear(Color.Transparent);

                e.Dispose();
                // Clearing happens once. After this paint the frame stays hidden until
                // SetPictureBox is called again, because ShowRect does not reset _isSelected.
                _clearRectangle = false;
                _isSelected = false;
                // Restore pictureBox previously set.
                _originalPictureEdit.Image = _displayedImage;
            }
        }

        /// <summary>
        /// This method captures the picture box's mouse
        /// down event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event Mouse down.</param>
        private void _originalPictureEdit_MouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left) {
                _mouseIsClick = true;
                // A corner node is looked up before the inside test. A press on a node inside the
                // frame sets both flags, and the resize case takes precedence over moving.
                _nodeSelected = PosSizableRect.None;

                // User can modify rectangle if clicked nodes
                _nodeSelected = GetNodeSelectable(e.Location);

                // Move rectangle's position
                if (_selectionRectangle.Contains(new Point(e.X, e.Y))) {
                    _mouseMove = true;
                }

                // Capture mouse position
                _oldX = e.X;
                _oldY = e.Y;
            }
        }

        /// <summary>
        /// This method captures the picture box's mouse
        /// up event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event Mouse up.</param>
        private void _originalPictureEdit_MouseUp(object sender, MouseEventArgs e) {
            // Both drag flags are cleared for any button. Only the left button produces a crop.
            _mouseIsClick = false;
            _mouseMove = false;

            if (e.Button == MouseButtons.Left) {
                // A crop is taken on every left release, even a click with no drag. default(Size)
                // is 0x0.
                if (_selectionRectangle.Size != default(Size)) {
                    // CroppedImageFile -> picturebox's cropped image
                    CroppedBitmap(_selectionRectangle);
                }
            }
        }

        /// <summary>
        /// This method captures the picture box's mouse
        /// move event.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event Mouse move.</param>
        private void _originalPictureEdit_MouseMove(object sender, MouseEventArgs e) {
            // The cursor follows the nodes even when no button is held.
            ChangeCursor(e.Location);

            if (!_mouseIsClick) {
                return;
            }

            // Save rectangle if minimum size is provided...
            var backupRect = _selectionRectangle;

            // Resize the rectangle, keeping the image ratio.
            switch (_nodeSelected) {
                // Only the X delta sizes the frame, and height is always derived from
                // width/_ratio. With a ratio of 0.75 and width 92 (122.67), Convert.ToInt32 here
                // rounds to 123 while the casts in the other cases truncate to 122.
                case PosSizableRect.LeftUp:
                    _selectionRectangle.X += e.X - _oldX;
                    _selectionRectangle.Width -= e.X - _oldX;
                    _selectionRectangle.Y += e.Y - _oldY;
                    float heightY = _selectionRectangle.Width/_ratio;
                    _selectionRectangle.Height = Convert.ToInt32(heightY);
                    break;
                // X and Width change together, so the right edge stays put. The Y delta is
                // ignored, so the bottom edge follows the new height.
                case PosSizableRect.LeftBottom:
                    _selectionRectangle.Width -= e.X - _oldX;
                    _selectionRectangle.X += e.X - _oldX;
                    _selectionRectangle.Height = (int) (_selectionRectangle.Width/_ratio);
                    break;
                // Y moves with the mouse, while the height is still recomputed from the new width.
                case PosSizableRect.RightUp:
                    _selectionRectangle.Width += e.X - _oldX;
                    _selectionRectangle.Y += e.Y - _oldY;
                    _selectionRectangle.Height = (int) (_selectionRectangle.Width/_ratio);
                    break;
                case PosSizableRect.RightBottom:
                    _selectionRectangle.Width += e.X - _oldX;
                    _selectionRectangle.Height = (int) (_selectionRectangle.Width/_ratio);
                    break;
                default:
                    // Moving the rectangle...
                    if (_mouseMove) {
                        _selectionRectangle.X = _selectionRectangle.X + e.X - _oldX;
                        _selectionRectangle.Y = _selectionRectangle.Y + e.Y - _oldY;
                    }
                    break;
            }

            // The stored position is updated on every move, so each event applies only the delta
            // since the last one.
            _oldX = e.X;
            _oldY = e.Y;

            // Rectangle's minimum size is 5 pixels.
            if (_selectionRectangle.Width < 5 || _selectionRectangle.Height < 5) {
                _selectionRectangle = backupRect;
            }

            // Check if the rectangle stays inside the area.
            TestIfRectInsideArea();

            // Refresh original picture again..
            _originalPictureEdit.Invalidate();
        }

        /// <summary>
        /// This method tests if the rectangle is still
        /// inside the picture box area.
        /// </summary>
        private void TestIfRectInsideArea() {
            // Runs after the minimum-size check, so clamping can still leave a frame smaller than
            // 5 px.
            if (_selectionRectangle.X < 0) {
                _selectionRectangle.X = 0;
            }
            if (_selectionRectangle.Y < 0) {
                _selectionRectangle.Y = 0;
            }

            if (_selectionRectangle.Width <= 0) {
                _selectionRectangle.Width = 1;
            }
            if (_selectionRectangle.Height <= 0) {
                _selectionRectangle.Height = 1;
            }

            // Example: client width 200, X 150, width 60 gives width 49. Height is not recomputed
            // here, so the width/height ratio is not kept, and the drag ends until the next
            // MouseDown.
            if (_selectionRectangle.X + _selectionRectangle.Width > _originalPictureEdit.Width) {
                _selectionRectangle.Width = _originalPictureEdit.Width - _selectionRectangle.X - 1;
                // Leaving rectangle area
                _mouseIsClick = false;
            }

            if (_selectionRectangle.Y + _selectionRectangle.Height > _originalPictureEdit.Height) {
                _selectionRectangle.Height = _originalPictureEdit.Height - _selectionRectangle.Y - 1;
                // Leaving rectangle area
                _mouseIsClick = false;
            }
        }

        /// <summary>
        /// This method creates a rectangle with two points.
        /// </summary>
        /// <param name="x">Node horizontal position.</param>
        /// <param name="y">Node vertical position.</param>
        /// <returns>Rectangle instance.</returns>
        private Rectangle CreateRectSizableNode(int x, int y) {
            // The node square is centred on the corner. Integer halving means an odd size such as
            // 7 offsets by 3.
            return new Rectangle(x - _sizeNodeRectangle/2, y - _sizeNodeRectangle/2,
                                 _sizeNodeRectangle, _sizeNodeRectangle);
        }

        /// <summary>
        /// This method returns a rectangle at a particular point.
        /// </summary>
        /// <param name="p">Rectangle's position.</param>
        /// <returns>Rectangle instance.</returns>
        private Rectangle GetRect(PosSizableRect p) {
            switch (p) {
                case PosSizableRect.LeftUp:
                    return CreateRectSizableNode(_selectionRectangle.X, _selectionRectangle.Y);
                case PosSizableRect.LeftBottom:
                    return CreateRectSizableNode(_selectionRectangle.X,
                                                 _selectionRectangle.Y + _selectionRectangle.Height);
                case PosSizableRect.RightUp:
                    return CreateRectSizableNode(_selectionRectangle.X + _selectionRectangle.Width,
                                                 _selectionRectangle.Y);
                case PosSizableRect.RightBottom:
                    return CreateRectSizableNode(_selectionRectangle.X + _selectionRectangle.Width,
                                                 _selectionRectangle.Y + _selectionRectangle.Height);
                default:
                    // None yields an empty rectangle. Contains is false for it, so it is never
                    // hit, and Draw paints it as an empty shape.
                    return new Rectangle();
            }
        }

        /// <summary>
        /// This method retrieves the selected node if any.
        /// </summary>
        /// <param name="p">Selected node's position.</param>
        /// <returns>The user's selected rectangle type, typically a node.</returns>
        private PosSizableRect GetNodeSelectable(Point p) {
            foreach (PosSizableRect pos in Enum.GetValues(typeof (PosSizableRect))) {
                if (GetRect(pos).Contains(p)) {
                    return pos;
                }
            }
            // Otherwise rectangle is selected...
            return PosSizableRect.None;
        }

        /// <summary>
        /// This method changes the cursor style depending
        /// on the node's position hovered.
        /// </summary>
        /// <param name="p">Selected node's position.</param>
        private void ChangeCursor(Point p) {
            _originalPictureEdit.Cursor = GetCursor(GetNodeSelectable(p));
        }

        /// <summary>
        /// This method retrieves the mouse's new cursor style
        /// depending on the selected node if any.
        /// </summary>
        /// <param name="p">Selected node's position.</param>
        /// <returns>Mouse Cursor instance stylized according to
        /// its new position.</returns>
        private Cursor GetCursor(PosSizableRect p) {
            // Each corner gets the diagonal cursor along which it resizes: top-left and
            // bottom-right NWSE, the other two NESW.
            switch (p) {
                case PosSizableRect.LeftUp:
                    return Cursors.SizeNWSE;
                case PosSizableRect.LeftBottom:
                    return Cursors.SizeNESW;
                case PosSizableRect.RightUp:
                    return Cursors.SizeNESW;
                case PosSizableRect.RightBottom:
                    return Cursors.SizeNWSE;
                default:
                    return Cursors.Default;
            }
        }

        /// <summary>
        /// This method clears the rectangle drawn on the
        /// original image.
        /// </summary>
        public void ClearRectangle() {
            // Erase rectangle in the main PictureBox...
            _clearRectangle = true;
            // Sets a flag only. The erase happens on the next Paint, which this method triggers
            // only when a modified picture edit was assigned.
            _croppedImage = null;
            // Erase picture in the modified PictureBox...
            if (_modifiedPictureEdit != null) {
                _modifiedPictureEdit.Image = _croppedImage;
                _originalPictureEdit.Invalidate();
            }
        }

        /// <summary>
        /// This method retrieves the cropped image portion encompassed
        /// by the user's rectangle.
        /// </summary>
        /// <param name="croppedRectangle">Rectangle frame.</param>
        /// <returns>Cropped bitmap image.</returns>
        private Bitmap CroppedBitmap(Rectangle croppedRectangle) {
            _croppedImage = null;

            try {
                // Returns null and leaves the modified picture unchanged.
                if (croppedRectangle.Width < 1) {
                    return _croppedImage;
                }

                // Clean previously created cropped image before
                // instantiating a new one.
                _croppedImage?.Dispose();

                // Cropping portion
                using(var bitmapCropped = new Bitmap(_originalPictureEdit.ClientSize.Width, _originalPictureEdit.ClientSize.Height)) 
                {
                    // DrawToBitmap raises Paint, so the dashed frame and its nodes are drawn into
                    // this capture.
                    _originalPictureEdit.DrawToBitmap(bitmapCropped, new Rectangle(Point.Empty, bitmapCropped.Size));

                    var rect = new Rectangle(Math.Max(0, croppedRectangle.Left) + 5,
                        Math.Max(0, croppedRectangle.Top) + 5,
                        Math.Min(bitmapCropped.Width - croppedRectangle.Left, croppedRectangle.Width) - 5,
                        Math.Min(bitmapCropped.Height - croppedRectangle.Top, croppedRectangle.Height) - 5);

                    // Example: selection (10,20,100,130) on a 200x200 client area gives the crop
                    // (15,25,95,125), inset 5 px on the left and top. Clone throws when the
                    // rectangle leaves the bitmap, and the catch below logs it.
                    _croppedImage = bitmapCropped.Clone(rect, bitmapCropped.PixelFormat);
                }

                // Assigning cropped image
                _modifiedPictureEdit.Image = _croppedImage;

                // Adjusting signature's picture...
                if (_width == Constants.SignatureSize.Width &&
                    _height == Constants.SignatureSize.Height) {
                    // Only signature-sized frames switch to Stretch. Photo frames keep whatever
                    // SizeMode was already set.
                    _modifiedPictureEdit.Properties.SizeMode = PictureSizeMode.Stretch;
                }
            }
            catch (Exception err) {
                SystemGlobals.EventTracking.LogException(MethodBase.GetCurrentMethod(), err, true);
            }
            return _croppedImage;
        }

        /// <summary>
        /// This method keeps the user's rectangle ratio.
        /// </summary>
        /// <param name="croppedRectangle">Rectangle cropping size.</param>
        /// <returns>Rectangle.</returns>
        private Rectangle Ratio(Rectangle croppedRectangle) {
            var point = new Point(croppedRectangle.X, croppedRectangle.Y);
            var size = new Size(_width, (int) (_height/_ratio));
            var newRectangle = new Rectangle(point, size);

            _selectionRectangle = newRectangle;

            return _selectionRectangle;
        }

        /// <summary>
        /// This method keeps the user's rectangle ratio.
        /// </summary>
        /// <param name="croppedRectangle">Rectangle cropping size.</param>
        /// <returns>Rectangle.</returns>
        private Rectangle KeepRatio(Rectangle croppedRectangle) {
            float ratio = 0f;
            float ratioWidth = 0f;
            float ratioHeight = 0f;

            // Increase in width
            ratioWidth = croppedRectangle.Size.Width/(float) _width;
            // Increase in height
            ratioHeight = croppedRectangle.Size.Height/(float) _height;
            if (ratioHeight < ratioWidth) {
                ratio = ratioHeight;
            }
            else {
                ratio = ratioWidth;
            }
            // Set new rectangle size
            var point = new Point(croppedRectangle.X, croppedRectangle.Y);
            var size = new Size((int) (_width*ratio), (int) (_height*ratio));
            return new Rectangle(point, size);
        }

        #endregion methods
    }
}
