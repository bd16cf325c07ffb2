using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AdminLib.Users.Controls;
using AdminLib.Users.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Entities;
using Xunit;
using static AdminLib.Tests.TestSupport;

namespace AdminLib.Tests
{
    public class UsersTests
    {
        [Fact]
        public void UserGrid_ShowsOnlineStatesSwitchesViewsAndGivesTheFocusedRow()
        {
            var users = new[] { null, "1", "0", "2" }.Select(s => new UsersView { UID = Guid.NewGuid(), DisplayName = "U" + s, IsActiveOnline = s }).ToList();
            var profiles = new List<ProfilesView> { new ProfilesView { UID = Guid.NewGuid(), DisplayName = "Admin", IsRole = true } };
            using (var grid = new UserGridControl { DataSource = users })
            {
                var gridControl = grid.Controls.OfType<GridControl>().Single();
                var table = gridControl.Controls.OfType<DataGridView>().Single();
                Assert.Equal(2, ((RepositoryItemCheckEdit)gridControl.RepositoryItems[0]).Images.Images.Count);
                Assert.Equal(new object[] { CheckState.Checked, CheckState.Checked, CheckState.Unchecked, CheckState.Indeterminate },
                    table.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                ((ColumnView)gridControl.MainView).FocusedRowHandle = 2;
                Assert.Same(users[2], grid.UserSelected());
                Assert.Equal(users[2].UID, grid.SelectedUID());

                Assert.False(grid.IsUserViewDisplayed());
                grid.DataSource = profiles;
                Assert.Same(profiles[0], grid.ProfileSelected());
                Assert.Equal(profiles[0].UID, grid.SelectedUID());
                Assert.True(grid.IsUserViewDisplayed());
            }
        }

        // A 400x300 image (the original picture's size) whose pixel colour tells its position.
        static readonly string ImageFile = MakeImage();

        static string MakeImage()
        {
            var file = Path.Combine(Path.GetTempPath(), "adminlib-users-" + Guid.NewGuid() + ".png");
            using (var image = new Bitmap(400, 300))
            {
                for (int x = 0; x < 400; x++)
                    for (int y = 0; y < 300; y++)
                        image.SetPixel(x, y, Color.FromArgb(x % 256, y % 256, x / 256 * 16 + y / 256));
                image.Save(file);
            }
            return file;
        }

        static Point Source(Color c) => new Point(c.R + 256 * (c.B / 16), c.G + 256 * (c.B % 16));

        static void Drag(PictureEdit edit, int x0, int y0, int x1, int y1)
        {
            Call(edit, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x0, y0, 0));
            Call(edit, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x1, y1, 0));
            Call(edit, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
        }

        /// <summary>Shows the form with the image loaded, works it, and answers with what the work returns.</summary>
        static void Crop(User user, ImageField field, Size frame, Func<ImageSelectionForm, PictureEdit, PictureEdit, string> work)
        {
            using (var form = new ImageSelectionForm(user, field, frame.Width, frame.Height))
                Modal(() => form.ShowDialog(), f =>
                {
                    form.LoadImage(ImageFile);
                    var button = work(form, Field<PictureEdit>(form, "originalPictureEdit"), Field<PictureEdit>(form, "modifiedPictureEdit"));
                    form.Controls.OfType<CustomControls.OkCancelControl>().Single().Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
                    return form.DialogResult;
                });
        }

        [Fact]
        public void ImageSelection_ShowsTheFrameMovesAndResizesItAndOkStoresTheCrop()
        {
            var user = new User();
            Crop(user, ImageField.Photo, new Size(120, 160), (form, original, modified) =>
            {
                using (var shot = new Bitmap(400, 300))
                {
                    original.DrawToBitmap(shot, new Rectangle(0, 0, 400, 300));
                    // Each corner's node: a yellow square side 3 pixels left of the corner.
                    var corners = new[] { new Point(10, 10), new Point(130, 10), new Point(10, 170), new Point(130, 170) };
                    Assert.All(corners, c => Assert.Contains(Enumerable.Range(-3, 8), d => shot.GetPixel(c.X - 3, c.Y + d).ToArgb() == Color.Yellow.ToArgb()));
                    Assert.NotEqual(Color.Yellow.ToArgb(), shot.GetPixel(70, 90).ToArgb());
                }

                Drag(original, 50, 50, 70, 60);
                var crop = (Bitmap)modified.Image;
                Assert.Equal(new Point(35, 25), Source(crop.GetPixel(0, 0)));
                Assert.Equal(new Size(115, 155), crop.Size);

                Drag(original, 150, 180, 180, 190);
                crop = (Bitmap)modified.Image;
                Assert.Equal(new Point(35, 25), Source(crop.GetPixel(0, 0)));
                Assert.Equal(new Size(145, 195), crop.Size);
                return "OK";
            });
            using (var photo = (Bitmap)Image.FromStream(new MemoryStream(user.Photo)))
            {
                Assert.Equal(new Size(145, 195), photo.Size);
                Assert.Equal(new Point(35, 25), Source(photo.GetPixel(0, 0)));
            }
        }

        [Fact]
        public void ImageSelection_KeepsTheFrameInThePictureAndAtLeast5PixelsAndCancelKeepsTheUser()
        {
            var user = new User();
            Crop(user, ImageField.Signature, new Size(240, 80), (form, original, modified) =>
            {
                Drag(original, 50, 30, 0, 0);
                Assert.Equal(new Point(5, 5), Source(((Bitmap)modified.Image).GetPixel(0, 0)));
                Assert.Equal(PictureSizeMode.Stretch, modified.Properties.SizeMode);

                Drag(original, 240, 80, 0, 80);
                Assert.Equal(new Size(235, 75), modified.Image.Size);
                return "Cancel";
            });
            Assert.Null(user.Signature);
        }
    }
}
