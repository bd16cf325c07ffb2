/*
 * Tests for the user administration controls: the user grid, the image crop form and the user
 * editor. Each test builds controls directly, reaches private fields and protected handlers
 * through the TestSupport reflection helpers, and answers modal windows through Modal, checking
 * the texts those windows showed. The crop tests load a generated picture whose pixel colours
 * encode their own coordinates, so a crop's origin can be read back from its first pixel. Editor
 * sets the static Data and E that F, Texts, Click, Said and Shown read, so every helper works on
 * the most recent editor. This is one reason the assembly runs its tests one at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using AdminLib.Users.Controls;
using AdminLib.Users.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using static DevExpress.XtraLayout.Utils.LayoutVisibility;
using CustomControls;
using Entities;
using Entities.Enums;
using Proxies;
using Raters.Forms;
using Raters.Services;
using SystemShared;
using Xunit;
using static AdminLib.Tests.TestSupport;

namespace AdminLib.Tests
{
    /// <summary>
    /// Each test leaves the static data service replaced, so no test may rely on data set up by
    /// another.
    /// </summary>
    public class UsersTests
    {
        [Fact]
        public void UserGrid_ShowsOnlineStatesSwitchesViewsAndGivesTheFocusedRow()
        {
            // Four users cover each online value the grid maps: the states asserted below show
            // that null and "1" both give Checked, "0" gives Unchecked and "2" gives
            // Indeterminate.
            var users = new[] { null, "1", "0", "2" }.Select(s => new UsersView { UID = Guid.NewGuid(), DisplayName = "U" + s, IsActiveOnline = s }).ToList();
            var profiles = new List<ProfilesView> { new ProfilesView { UID = Guid.NewGuid(), DisplayName = "Admin", IsRole = true } };
            using (var grid = new UserGridControl { DataSource = users })
            {
                var gridControl = grid.Controls.OfType<GridControl>().Single();
                var table = gridControl.Controls.OfType<DataGridView>().Single();
                // The check column's repository item carries two images for its states.
                Assert.Equal(2, ((RepositoryItemCheckEdit)gridControl.RepositoryItems[0]).Images.Images.Count);
                // Cell 0 of each row of the grid's inner table holds the check state, in the order
                // of the data source.
                Assert.Equal(new object[] { CheckState.Checked, CheckState.Checked, CheckState.Unchecked, CheckState.Indeterminate },
                    table.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                ((ColumnView)gridControl.MainView).FocusedRowHandle = 2;
                // Focusing row handle 2 selects the third user ("U0"), and both the object and its
                // UID are reported from that row.
                Assert.Same(users[2], grid.UserSelected());
                Assert.Equal(users[2].UID, grid.SelectedUID());

                // With users bound this reports false; binding the profile list switches views and
                // makes it report true.
                Assert.False(grid.IsUserViewDisplayed());
                grid.DataSource = profiles;
                Assert.Same(profiles[0], grid.ProfileSelected());
                Assert.Equal(profiles[0].UID, grid.SelectedUID());
                Assert.True(grid.IsUserViewDisplayed());
            }
        }

        // A 400x300 image (the original picture's size) whose pixel colour tells its position.
        static readonly string ImageFile = MakeImage();

        /// <summary>
        /// Red holds x modulo 256, green holds y modulo 256, and blue holds the 256 blocks, x's in
        /// the high nibble and y's in the low one. For pixel (300, 100): R = 44, G = 100, B = 1 ×
        /// 16 + 0 = 16, and Cropped reads back x = 44 + 256 × 1 = 300 and y = 100 + 256 × 0 = 100.
        /// </summary>
        static string MakeImage()
        {
            // A new GUID in the name gives each run its own file in the temp folder.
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

        /// <summary>Checks where in the image the crop starts, and its size.</summary>
        static void Cropped(PictureEdit modified, int x, int y, int width, int height)
        {
            // The crop's top-left pixel still carries its colour from the source, so it tells
            // where in the source the crop begins.
            var crop = (Bitmap)modified.Image;
            var c = crop.GetPixel(0, 0);
            // Comparing one tuple puts both position and size into a single failure message.
            Assert.Equal((new Point(x, y), new Size(width, height)), (new Point(c.R + 256 * (c.B / 16), c.G + 256 * (c.B % 16)), crop.Size));
        }

        /// <summary>
        /// Calls the protected mouse handlers directly, so no real mouse or visible window is
        /// needed: a press at the start, one move with the left button held, and a release at the
        /// end.
        /// </summary>
        static void Drag(PictureEdit edit, int x0, int y0, int x1, int y1)
        {
            Call(edit, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x0, y0, 0));
            Call(edit, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x1, y1, 0));
            Call(edit, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
        }

        /// <summary>Answers an ImageSelectionForm: loads the image, works it, and clicks the button that the work names.</summary>
        static DialogResult Answer(Form form, Func<PictureEdit, PictureEdit, string> work)
        {
            ((ImageSelectionForm)form).LoadImage(ImageFile);
            // The work gets the original (frame) edit and the modified (crop) edit and returns the
            // caption of the button to press.
            var button = work(Field<PictureEdit>(form, "originalPictureEdit"), Field<PictureEdit>(form, "modifiedPictureEdit"));
            // Clicking the matching button of the OkCancelControl sets the form's DialogResult,
            // which Modal then assigns back to close the dialog.
            form.Controls.OfType<CustomControls.OkCancelControl>().Single().Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
            return form.DialogResult;
        }

        /// <summary>
        /// Shows an ImageSelectionForm modally for the user, field and frame size, and lets Answer
        /// drive it once it is up.
        /// </summary>
        static void Crop(User user, ImageField field, Size frame, Func<PictureEdit, PictureEdit, string> work)
        {
            using (var form = new ImageSelectionForm(user, field, frame.Width, frame.Height))
                Modal(() => form.ShowDialog(), f => Answer(f, work));
        }

        [Fact]
        public void ImageSelection_ShowsTheFrameMovesAndResizesItAndOkStoresTheCrop()
        {
            var user = new User();
            // A 120x160 frame; the asserted corners place it at (10, 10), so its far corner sits
            // at (130, 170).
            Crop(user, ImageField.Photo, new Size(120, 160), (original, modified) =>
            {
                using (var shot = new Bitmap(400, 300))
                {
                    // DrawToBitmap renders the control off-screen, so the nodes can be checked
                    // without showing the window.
                    original.DrawToBitmap(shot, new Rectangle(0, 0, 400, 300));
                    // Each corner's node: a yellow square side 3 pixels left of the corner.
                    var corners = new[] { new Point(10, 10), new Point(130, 10), new Point(10, 170), new Point(130, 170) };
                    // Range(-3, 8) yields offsets -3 through 4, so a yellow pixel anywhere in that
                    // vertical span, 3 pixels left of the corner, is enough.
                    Assert.All(corners, c => Assert.Contains(Enumerable.Range(-3, 8), d => shot.GetPixel(c.X - 3, c.Y + d).ToArgb() == Color.Yellow.ToArgb()));
                }

                // A drag inside the frame moves it by (20, 10), to start at (30, 20); the asserted
                // crop starts 5 pixels further in, at (35, 25), and is 5 pixels smaller each way,
                // 115x155.
                Drag(original, 50, 50, 70, 60);
                Cropped(modified, 35, 25, 115, 155);
                // The press lands on the moved frame's far corner (30 + 120, 20 + 160). The
                // asserted 145x195 fits a frame widened by 30 to 150 with its height kept at the
                // 120:160 ratio (200), less the same 5 pixels.
                Drag(original, 150, 180, 180, 190);
                Cropped(modified, 35, 25, 145, 195);
                return "OK";
            });
            // OK stores the last crop as encoded image bytes in the Photo field, so its decoded
            // size matches the final crop.
            Assert.Equal(new Size(145, 195), Image.FromStream(new MemoryStream(user.Photo)).Size);
        }

        [Fact]
        public void ImageSelection_KeepsTheFrameInsideAndAtLeast5PixelsAndCancelKeepsTheUser()
        {
            var user = new User();
            // A 240x80 frame for the signature field.
            Crop(user, ImageField.Signature, new Size(240, 80), (original, modified) =>
            {
                // Dragging the frame 50 left and 30 up would carry it past the image edge; the
                // asserted crop shows it held at the top-left corner, still starting 5 pixels in.
                Drag(original, 50, 30, 0, 0);
                Cropped(modified, 5, 5, 235, 75);
                // The crop preview stretches to its control.
                Assert.Equal(PictureSizeMode.Stretch, modified.Properties.SizeMode);
                // From the frame's far corner (240, 80), dragging left to x = 0 would leave no
                // width; the asserted crop is unchanged.
                Drag(original, 240, 80, 0, 80);
                Cropped(modified, 5, 5, 235, 75);
                return "Cancel";
            });
            // Cancel leaves the user's Signature as it was, null.
            Assert.Null(user.Signature);
        }

        [Fact]
        public void ImageSelection_ClearTakesTheFrameAwayAndShowsThePicture()
        {
            Crop(new User(), ImageField.Photo, new Size(120, 160), (original, modified) =>
            {
                // The Clear button sits directly on the form, not in the OkCancelControl.
                original.FindForm().Controls.OfType<SimpleButton>().Single(b => b.Text == "Clear").PerformClick();
                // Clear removes the crop preview.
                Assert.Null(modified.Image);
                // Pumps messages for a short while so the repaint reaches the screen, since
                // CopyFromScreen reads real screen pixels rather than the control's own drawing.
                for (int i = 0; i < 5; i++) { Application.DoEvents(); Thread.Sleep(20); }
                using (var shot = new Bitmap(400, 300))
                using (var g = Graphics.FromImage(shot))
                {
                    g.CopyFromScreen(original.PointToScreen(Point.Empty), Point.Empty, shot.Size);
                    // The picture again, with no yellow node at the frame's corner.
                    Assert.Equal(Color.FromArgb(200, 100, 0).ToArgb(), shot.GetPixel(200, 100).ToArgb());
                    // (7, 10) is 3 pixels left of the old frame corner, where a yellow node sat;
                    // it now shows the picture's own colour.
                    Assert.Equal(Color.FromArgb(7, 10, 0).ToArgb(), shot.GetPixel(7, 10).ToArgb());
                }
                return "Cancel";
            });
        }

        // The user editor.

        static readonly Guid Bob = Guid.NewGuid(), Carl = Guid.NewGuid(), Gmail = Guid.Parse("85385765-9271-4b4c-ad29-53aaf3709f51"),
            Microsoft = Guid.Parse("C5F3F5FA-D740-401C-A084-4473224D7CD0");
        /// <summary>
        /// Set by Editor for each test; the helpers below read E, and tests read Data to see what
        /// the editor saved.
        /// </summary>
        static DataService Data;
        static UserEditControl E;

        /// <summary>An editor showing the user (its handles made, so that its bindings work) over a data service with other users.</summary>
        static UserEditControl Editor(User user, Action<DataService> fill = null)
        {
            // NewData also installs the service as the proxy's data service, so the editor reads
            // these lists.
            Data = NewData();
            // Besides the edited user (same UID, login "alice") there is Bob with a login, Carl
            // with only a display name, and an inactive user.
            Data.Users.AddRange(new[] { new UsersView { UID = user.UID, Login = "alice" }, new UsersView { UID = Bob, Login = "bob", DisplayName = "Bob" },
                new UsersView { UID = Carl, DisplayName = "Carl" }, new UsersView { Active = false } });
            fill?.Invoke(Data);
            E = new UserEditControl();
            // Handles must exist before DataSource is set, or the bindings made on load would not
            // take effect.
            E.CreateControl();
            E.DataSource = user;
            return E;
        }

        /// <summary>
        /// F and the helpers after it all act on the current editor E.
        /// </summary>
        static T F<T>(string name) => Field<T>(E, name);
        static string[] Texts(params string[] names) => names.Select(n => F<Control>(n).Text).ToArray();
        static void Click(string name) => Call(F<Control>(name), "OnClick", EventArgs.Empty);
        /// <summary>
        /// Clicks a button and returns the text of every modal window it opened, each answered with
        /// the same result.
        /// </summary>
        static List<string> Said(string button, DialogResult answer = DialogResult.OK) => Modal(() => Click(button), answer);
        /// <summary>
        /// Reads the layout item's Visibility, Always or Never in these tests.
        /// </summary>
        static LayoutVisibility Shown(string item) => F<BaseLayoutItem>(item).Visibility;

        [Fact]
        public void Editor_LoadShowsTheUsersFieldsRightsAndAccounts()
        {
            var north = new Agency { UID = Guid.NewGuid() };
            // Port 9100 shows as text; reauthentication 30 and an Outlook profile with no sent-box
            // flag map to the indexes asserted below.
            var user = new User { UID = Guid.NewGuid(), Login = "alice", DisplayName = "Al", Signature = new byte[0], XanPortOverride = 9100, AuthenticationOverride = 30,
                Profile = new Profile { CustomerRights = new CustomerRights { ShowRestricted = true } }, UseOutlookProfile = true,
                EmailHostUID = Gmail, GmailEmailAccount = new IntegrationAccount { AccountId = "g@" }, ReturnEmail = "r@",
                TextHostUID = Microsoft, MicrosoftTextAccount = new IntegrationAccount { AccountId = "m@", ApiKey = "tid" } };
            user.SignatureRights.Add(new SignatureRight { SignatureUID = Carl });
            user.Agencies.Add(north);
            using var e = Editor(user, d =>
            {
                d.Agencies.AddRange(new[] { north, new Agency { UID = Guid.NewGuid() } });
                d.EmailHosts.AddRange(new[] { new EmailHostsView { UID = Gmail }, new EmailHostsView { UID = Microsoft } });
            });
            // The Gmail account's id fills trimEdit1, and the Microsoft text account gives both
            // its id and its ApiKey as the tenant id; trimEdit2 shows empty though ReturnEmail is
            // set.
            Assert.Equal(new[] { "alice", "Al", "9100", "g@", "", "m@", "tid" },
                Texts("LoginTrimEdit", "DisplayNameTrimEdit", "imagePrintPortTrimEdit", "trimEdit1", "trimEdit2", "trimEdit6", "textTenantIdTrimEdit"));
            var rights = F<CheckedListBoxControl>("signatureRightsCheckList").Items;
            // Only Bob and Carl are offered as signatures; neither the edited user nor the
            // inactive entry appears.
            Assert.Equal(new[] { "Bob", "Carl" }, rights.Select(i => i.Description));
            // Carl is checked because the user already holds a signature right for Carl's UID.
            Assert.Equal(new[] { false, true }, rights.Select(i => i.CheckState == CheckState.Checked));
            // A Signature of zero bytes still counts as present and shows the rights group.
            Assert.Equal(Always, Shown("signatureRightsControlGroup"));
            // Of the two agencies in the data, only the one the user holds is selected.
            Assert.Equal(new[] { north }, F<AgencyRightsGridControl>("agencyRightsGridControl1").GetSelected());
            Assert.True(F<CustomCheckEdit>("agencyRightsCheckEdit").Checked);
            Assert.Equal(2, F<ComboBoxEdit>("outlookComboBoxEdit").SelectedIndex);
            Assert.Equal(4, F<ComboBoxEdit>("authenticationOverrideTrimComboBoxEdit").SelectedIndex);
        }

        [Fact]
        public void Editor_LoadMapsReauthenticationAndOutlookChoiceLeavingTheUser()
        {
            var user = new User();
            using var e = Editor(user);
            // Each reauthentication value maps to a fixed index: null 0, -1 1, 0 2, 1 3, 30 4, 60
            // 5, 90 6; any other value, such as 45, falls back to 0.
            foreach (var (value, index) in new (int?, int)[] { (null, 0), (-1, 1), (0, 2), (1, 3), (30, 4), (60, 5), (90, 6), (45, 0) })
            {
                user.AuthenticationOverride = value;
                E.DataSource = user;
                Assert.Equal(index, F<ComboBoxEdit>("authenticationOverrideTrimComboBoxEdit").SelectedIndex);
            }
            // A true sent-box flag gives index 1 whatever the profile; otherwise a true profile
            // gives 2 and a false one 0. Loading must leave both flags on the user untouched.
            foreach (var (profile, sentBox, index) in new (bool, bool?, int)[] { (true, false, 2), (false, true, 1), (true, true, 1), (false, null, 0), (true, null, 2) })
            {
                user.UseOutlookProfile = profile;
                user.UseOutlookSentBox = sentBox;
                E.DataSource = user;
                Assert.Equal((index, profile, sentBox), (F<ComboBoxEdit>("outlookComboBoxEdit").SelectedIndex, user.UseOutlookProfile, user.UseOutlookSentBox));
                // The return-address box is disabled only for index 2, the profile choice.
                Assert.Equal(index != 2, F<Control>("trimEdit2").Enabled);
            }
        }

        [Fact]
        public void Editor_ApplyChangesSavesRightsPortReauthenticationAndAgencies()
        {
            var agencies = new[] { new Agency { UID = Guid.NewGuid() }, new Agency { UID = Guid.NewGuid() } };
            var user = new User { UID = Guid.NewGuid(), Signature = new byte[0] };
            var carls = new SignatureRight { SignatureUID = Carl };
            user.SignatureRights.Add(carls);
            user.Agencies.Add(agencies[0]);
            using var e = Editor(user, d => d.Agencies.AddRange(agencies));
            // Items follow the list order Bob, Carl: this checks Bob and unchecks Carl.
            F<CheckedListBoxControl>("signatureRightsCheckList").SetItemChecked(0, true);
            F<CheckedListBoxControl>("signatureRightsCheckList").SetItemChecked(1, false);
            // Checks the second agency in the agency grid's inner checked list.
            F<AgencyRightsGridControl>("agencyRightsGridControl1").Controls.OfType<CheckedListBoxControl>().Single().SetItemChecked(1, true);
            // Index 5 is saved as 60, the reverse of the load mapping.
            F<ComboBoxEdit>("authenticationOverrideTrimComboBoxEdit").SelectedIndex = 5;
            // A port of "9100" is saved as a number, while an empty box and "0" both clear the
            // override.
            foreach (var (port, saved) in new (string, int?)[] { ("9100", 9100), ("", null), ("0", null) })
            {
                F<Control>("imagePrintPortTrimEdit").Text = port;
                E.ApplyChanges();
                Assert.Equal(saved, user.XanPortOverride);
            }
            // Unchecking Carl flags the existing right as deleted instead of removing it, so the
            // list holds it plus Bob's new right, which is given the user's UID.
            Assert.True(carls.IsDeleted);
            Assert.Equal(2, user.SignatureRights.Count);
            Assert.Contains(user.SignatureRights, r => r.UserUID == user.UID && r.SignatureUID == Bob && !r.IsDeleted);
            Assert.Equal(60, user.AuthenticationOverride);
            Assert.Equal(agencies, user.Agencies);
        }

        [Fact]
        public void Editor_ValidateDataRefusesALoginThatAnotherUserHolds()
        {
            using var e = Editor(new User { UID = Guid.NewGuid(), Login = "alice" });
            // The user's own login passes, though the data also lists "alice": the entry with the
            // same UID is not counted as another holder.
            Assert.True(E.ValidateData());
            F<Control>("LoginTrimEdit").Text = "bob";
            Assert.False(E.ValidateData());
            // A login held by another user fails validation and sets this error text on the login
            // box.
            Assert.Equal("Login already exists.", F<TrimEdit>("LoginTrimEdit").ErrorText);
        }

        [Fact]
        public void Editor_ShowsEachLoadedLoginWhileTheLoginBoxHasFocus()
        {
            // The editor is put on a shown form so its login box can really take focus.
            using var e = Editor(new User { UID = Guid.NewGuid(), Login = "alice" });
            using var form = new Form();
            form.Controls.Add(e);
            form.Show();
            var box = F<Control>("LoginTrimEdit").Controls.OfType<TextBox>().Single();
            box.Focus();
            Assert.True(box.Focused);
            E.DataSource = new User { UID = Guid.NewGuid(), Login = "bob" };
            // Loading another user replaces the text even while the box has focus, and validation
            // then checks the new login against the other users.
            Assert.Equal("bob", box.Text);
            Assert.False(E.ValidateData());
        }

        [Fact]
        public void Editor_FolderButtonsGrantTheFoldersOfTheirCodeOnce()
        {
            // Two folders with code "C" and one with "R"; the user already holds the first "C"
            // folder.
            var folders = new[] { "C", "C", "R" }.Select(c => new FileFolder { UID = Guid.NewGuid(), Code = c }).ToArray();
            var user = new User { UID = Guid.NewGuid() };
            user.UserFolders.Add(new UserFolder { UserUID = user.UID, FolderUID = folders[0].UID });
            using var e = Editor(user, d => d.FileFolders.AddRange(folders));
            // The second button grants the "C" folders and adds only the one not yet held; a
            // second click adds none; the first button then adds the "R" folder, so folders stay
            // in data order.
            foreach (var (button, count) in new[] { ("customSimpleButton2", 2), ("customSimpleButton2", 2), ("customSimpleButton1", 3) })
            {
                Assert.Equal(new[] { "Rights Granted." }, Said(button));
                Assert.Equal(folders.Take(count).Select(f => f.UID), user.UserFolders.Select(f => f.FolderUID));
            }
        }

        [Fact]
        public void Editor_OutlookChoiceSetsTheFlagsAndDisablesTheReturnAddress()
        {
            var user = new User();
            using var e = Editor(user);
            // Index 2 sets the profile flag, 1 the sent-box flag and 0 neither; the sent-box flag
            // is always set to a value, never left null, and both return-address boxes are
            // disabled only for the profile.
            foreach (var (index, profile, sentBox) in new[] { (2, true, false), (1, false, true), (0, false, false) })
            {
                F<ComboBoxEdit>("outlookComboBoxEdit").SelectedIndex = index;
                Assert.Equal((profile, sentBox), (user.UseOutlookProfile, user.UseOutlookSentBox.Value));
                Assert.Equal(!profile, F<Control>("trimEdit2").Enabled && F<Control>("trimEdit3").Enabled);
            }
        }

        /// <summary>A mail server on 127.0.0.1 for that many sessions; it takes the password "secret" only.</summary>
        static int MailServer(int sessions)
        {
            // Port 0 lets the system pick a free port, read back from LocalEndpoint once the
            // listener has started.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // A background thread does not keep the test process alive if a session never arrives.
            new Thread(() =>
            {
                // Serves exactly the given number of connections one after another, then stops
                // listening.
                for (int i = 0; i < sessions; i++)
                    using (var client = listener.AcceptTcpClient())
                    using (var reader = new StreamReader(client.GetStream()))
                    using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                    {
                        // A minimal SMTP dialogue: a 220 greeting, AUTH LOGIN advertised on EHLO,
                        // MAIL accepted, and 221 once the client sends QUIT or closes.
                        writer.WriteLine("220 test");
                        for (string line; (line = reader.ReadLine()) != null && line != "QUIT";)
                            if (line.StartsWith("EHLO")) writer.WriteLine("250-test\r\n250 AUTH LOGIN");
                            else if (line.StartsWith("MAIL")) writer.WriteLine("250 ok");
                            else if (line == "AUTH LOGIN")
                            {
                                // Sends the two 334 prompts, ignores the first reply, and answers
                                // 235 only if the second reply equals the fixed encoded value,
                                // otherwise 535.
                                writer.WriteLine("334 VXNlcm5hbWU6");
                                reader.ReadLine();
                                writer.WriteLine("334 UGFzc3dvcmQ6");
                                writer.WriteLine(reader.ReadLine() == "c2VjcmV0" ? "235 ok" : "535 no");
                            }
                        writer.WriteLine("221 bye");
                    }
                listener.Stop();
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        [Fact]
        public void Editor_VerifiesTheEmailAndTextSettingsAtTheMailServer()
        {
            // Two sessions: one for the email check and one for the text check; the third click
            // below never connects.
            var host = new EmailHostsView { UID = Guid.NewGuid(), Host = "127.0.0.1", Port = MailServer(2) };
            var user = new User { EmailHostUID = host.UID, ReturnEmail = "a@x", EmailLogin = "a", EmailPassword = "secret",
                TextHostUID = host.UID, TextReturnEmail = "t@x", TextLogin = "t", TextPassword = "wrong" };
            using var e = Editor(user, d => d.EmailHosts.Add(host));
            Assert.Equal(new[] { "Email settings verified." }, Said("customSimpleButton3"));
            // The text password is refused, and the 535 reply is passed through in the message.
            Assert.StartsWith("Email settings could not be verified: 535", Said("customSimpleButton4").Single());
            // With no host chosen the editor reports this without connecting.
            F<BaseEdit>("emailHostLookUpEdit").EditValue = null;
            Assert.Equal(new[] { "An host must be selected to verify settings." }, Said("customSimpleButton3"));
        }

        [Fact]
        public void Editor_ConnectsMicrosoftAccountsShowingTheCodeAndSaving()
        {
            var user = new User { UID = Guid.NewGuid(), EmailHostUID = Microsoft, TextHostUID = Microsoft };
            user.MicrosoftTextAccount = new IntegrationAccount { AccountId = "old", ApiKey = "t0", UserUID = user.UID, IntegrationCode = "MSFT_IMS_TEXT" };
            using var e = Editor(user, d =>
            {
                d.EmailHosts.Add(new EmailHostsView { UID = Microsoft });
                d.IntegrationAccounts.Add(user.MicrosoftTextAccount);
            });
            // With a Microsoft host and no tenant id the connect button stops at this message.
            Assert.Equal(new[] { "You must enter a Tenant ID in order to Authenticate with Microsoft." }, Said("customSimpleButton3"));
            F<Control>("emailTenantIdTrimEdit").Text = "contoso";
            // The email button creates a new email account; the text button reuses the text
            // account already in the data.
            foreach (var (button, code, edit) in new[] { ("customSimpleButton3", "MSFT_IMS_EMAIL", "trimEdit1"), ("customSimpleButton4", "MSFT_IMS_TEXT", "trimEdit6") })
            {
                Click(button);
                // The code window is left open after the click, not shown modally, so the test
                // finds it among the open forms.
                var form = Application.OpenForms.OfType<AuthenticationCodeForm>().Single();
                // The code shown is eight upper-case hexadecimal digits.
                Assert.Matches("^[0-9A-F]{8}$", Field<TextBox>(form, "codeTextBox").Text);
                form.Close();
                // After the window closes the account is saved with the user's UID, set on the
                // user and its id shown in the matching box.
                var saved = Data.IntegrationAccounts.Single(a => a.IntegrationCode == code);
                Assert.Equal(user.UID, saved.UserUID);
                Assert.Same(saved, code == "MSFT_IMS_EMAIL" ? user.MicrosoftEmailAccount : user.MicrosoftTextAccount);
                Assert.Equal(saved.AccountId, F<Control>(edit).Text);
            }
            // Only two accounts exist: the new email one carries the tenant id as its ApiKey, and
            // the text account keeps its own.
            Assert.Equal(new[] { "contoso", "t0" }, Data.IntegrationAccounts.Select(a => a.ApiKey));
        }

        [Fact]
        public void Editor_ChangePasswordTakesThePromptsPasswordOnOkOnly()
        {
            var user = new User { Password = "old" };
            using var e = Editor(user);
            foreach (var (typed, answer) in new[] { ("n3w", DialogResult.OK), ("other", DialogResult.Cancel) })
            {
                // The password button's dialog is filled with the same text in both boxes and
                // closed with the given answer.
                Modal(() => Click("customSimpleButton5"), f =>
                {
                    Field<TextBox>(f, "newPasswordTextBox").Text = Field<TextBox>(f, "confirmPasswordTextBox").Text = typed;
                    return answer;
                });
                // OK sets both the user's Password and the box; Cancel leaves both at the previous
                // value.
                Assert.Equal(new[] { "n3w", "n3w" }, new[] { user.Password, F<Control>("PasswordTrimEdit").Text });
            }
        }

        [Fact]
        public void Editor_ResetAuthenticationDeletesTheUsersAuthenticationsOnYes()
        {
            var user = new User { UID = Guid.NewGuid() };
            // Three authentications, two of them the user's and one Bob's.
            using var e = Editor(user, d => d.UserAuthentications.AddRange(new[] { user.UID, Bob, user.UID }.Select(u => new UserAuthentication { UserUID = u })));
            // Answering No shows only the prompt and deletes nothing.
            Assert.Single(Said("resetAuthenticationCustomSimpleButton", DialogResult.No));
            Assert.Equal(3, Data.UserAuthentications.Count);
            // Yes deletes only this user's authentications and ends with this message.
            Assert.Equal("This user has been reset", Said("resetAuthenticationCustomSimpleButton", DialogResult.Yes).Last());
            Assert.Equal(Bob, Data.UserAuthentications.Single().UserUID);
        }

        [Fact]
        public void Editor_MicrosoftHostShowsTheTenantIdAndKeepsTheOtherSettings()
        {
            var other = Guid.NewGuid();
            var user = new User { EmailLogin = "login", ReturnEmail = "r@x", EmailPassword = "pw",
                MicrosoftEmailAccount = new IntegrationAccount { AccountId = "me" }, MicrosoftTextAccount = new IntegrationAccount { AccountId = "mt" } };
            using var e = Editor(user, d => d.EmailHosts.AddRange(new[] { new EmailHostsView { UID = Microsoft }, new EmailHostsView { UID = other } }));
            foreach (var (kind, button, name) in new[] { ("text", "customSimpleButton4", "Text"), ("email", "customSimpleButton3", "Email") })
            {
                // A Microsoft host shows the tenant id row and hides the user info group, and the
                // verify button becomes a connect button.
                F<BaseEdit>(kind + "HostLookUpEdit").EditValue = Microsoft;
                Assert.Equal((Always, Never), (Shown(kind + "TenantIdLayoutControlItem"), Shown(kind + "UserInfoLayoutControlGroup")));
                Assert.Equal("Connect to Microsoft Account", F<Control>(button).Text);
                // For text the Microsoft text account id shows while the email boxes keep login,
                // address and password; for email the Microsoft email account id replaces the
                // login and the address and password boxes show empty.
                Assert.Equal(kind == "text" ? new[] { "mt", "login", "r@x", "pw" } : new[] { "mt", "me", "", "" }, Texts("trimEdit6", "trimEdit1", "trimEdit2", "trimEdit3"));
                // Choosing another host brings back the user info group and the verify caption.
                F<BaseEdit>(kind + "HostLookUpEdit").EditValue = other;
                Assert.Equal((Never, Always), (Shown(kind + "TenantIdLayoutControlItem"), Shown(kind + "UserInfoLayoutControlGroup")));
                Assert.Equal("Verify " + name + " Settings", F<Control>(button).Text);
            }
        }

        [Fact]
        public void Editor_EnablesTabsAndPasswordButtonsAndDropsSpacesFromTheLogin()
        {
            var user = new User();
            using var e = Editor(user);
            var tabs = F<TabbedControlGroup>("tabbedControlGroup1");
            foreach (var enabled in new[] { false, true })
            {
                // Selecting tab 3 first shows that either call leaves layoutControlGroup2
                // selected.
                tabs.SelectedTabPageIndex = 3;
                E.SetEnabledStateForTabs(enabled);
                E.SetEnabledStateForPassword(enabled);
                Assert.All(tabs.TabPages.Cast<LayoutControlGroup>(), p => Assert.Equal(enabled, p.PageEnabled));
                Assert.Same(F<LayoutControlGroup>("layoutControlGroup2"), tabs.SelectedTabPage);
                Assert.All(new[] { "agencyRightsCheckEdit", "customSimpleButton2", "raterSetupAddDeleteGridControl1", "customSimpleButton5", "resetAuthenticationCustomSimpleButton" },
                    n => Assert.Equal(enabled, F<Control>(n).Enabled));
                // The password box stays read-only either way; only the dialog changes it.
                Assert.True(F<TrimEdit>("PasswordTrimEdit").ReadOnly);
            }
            // Every space is dropped from the login, inner ones too, and the result is bound to
            // the user.
            F<Control>("LoginTrimEdit").Text = " j doe ";
            Assert.Equal("jdoe", user.Login);
        }

        [Fact]
        public void Editor_OffersRalsaTiaListsAndItsLicenceOnlyWhenAllowed()
        {
            // The client's user list and the global flag are static, so they are set here and the
            // flag is reset in finally.
            RalsaTiaClient.Users.Clear();
            RalsaTiaClient.Users.AddRange(new[] { new RaterUser { UserId = "u2", Name = "Zed" }, new RaterUser { UserId = "u1", Name = "Amy" } });
            SystemGlobals.AllowRalsaTia = true;
            try
            {
                using (Editor(new User(), d => d.RaterSettings.Add(new RaterSetting { Name = "XanaR", RalsaTiaLOBs = "Homeowners, Umbrella", RalsaTiaRatingStates = "TX" })))
                {
                    IEnumerable<object> Rows(string lookUp) => ((System.Collections.IEnumerable)F<LookUpEdit>(lookUp).Properties.DataSource).Cast<object>();
                    // The line-of-business list is split at commas and trimmed, and "TX" is
                    // offered under its state name.
                    Assert.Equal(new[] { "Homeowners", "Umbrella", "Texas" }, Rows("defaultLOBLookUpEdit").Concat(Rows("defaultStateLookUpEdit")).Select(r => r.ToString()));
                    // The rater users are listed sorted by Name.
                    Assert.Equal(new[] { "Amy", "Zed" }, Rows("ralsaTiaCustomLookUpEdit").Cast<RaterUser>().Select(u => u.Name));
                    Assert.Equal(Always, Shown("ralsaTiaControlGroup10"));
                    // With no rater user chosen the first click leaves no RalsaTiaForm open, which
                    // Single below relies on.
                    Click("eulaCustomSimpleButton");
                    F<BaseEdit>("ralsaTiaCustomLookUpEdit").EditValue = "u2";
                    Click("eulaCustomSimpleButton");
                    var form = Application.OpenForms.OfType<RalsaTiaForm>().Single();
                    form.Close();
                    // The form opened for the chosen rater user keeps its id after closing.
                    Assert.Equal("u2", form.UserId);
                }
            }
            finally { SystemGlobals.AllowRalsaTia = false; }
            // Without the flag the licence button is hidden and the group never shows.
            using var e = Editor(new User());
            Assert.False(F<Control>("eulaCustomSimpleButton").Visible);
            Assert.Equal(Never, Shown("ralsaTiaControlGroup10"));
        }

        [Fact]
        public void Editor_PicturesOpenTheCropForTheUserAndASignatureShowsItsRights()
        {
            var user = new User();
            using var e = Editor(user);
            // With no Signature the rights group is hidden.
            Assert.Equal(Never, Shown("signatureRightsControlGroup"));
            foreach (var (picture, title) in new[] { ("userPictureEdit", "User Photo"), ("sigPictureEdit", "User Signature") })
                Assert.Equal(new[] { title }, Modal(() => Click(picture), f => Answer(f, (original, modified) =>
                {
                    Drag(original, 60, 60, 60, 60);
                    return "OK";
                })));
            Assert.NotNull(user.Photo);
            Assert.NotNull(user.Signature);
            // Both picture edits show the same byte arrays that OK stored on the user.
            Assert.Equal(new object[] { user.Photo, user.Signature }, new[] { F<PictureEdit>("userPictureEdit").EditValue, F<PictureEdit>("sigPictureEdit").EditValue });
            // Storing a signature through the crop form shows the rights group.
            Assert.Equal(Always, Shown("signatureRightsControlGroup"));
        }
    }
}
