using System.Drawing;

namespace AdminLib.Users.Classes {
    /// <summary>
    /// This class provides the sizes of the user's pictures
    /// and of the crop frame's nodes.
    /// </summary>
    public static class Constants {
        public static readonly Size NodeRectangleSize = new Size(7, 7);
        public static readonly Size UserPhotoSize = new Size(120, 160);
        public static readonly Size SignatureSize = new Size(240, 80);
    }
}
