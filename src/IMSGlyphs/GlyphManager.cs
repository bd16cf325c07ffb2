using System.Drawing;

namespace IMSGlyphs
{
    /// <summary>The program's glyphs. Their art is missing here: each is a blank placeholder.</summary>
    public static class GlyphManager
    {
        public static Image Settings { get; } = Blank();
        public static Image Templates { get; } = Blank();
        public static Image Favorites { get; } = Blank();
        public static Image Save { get; } = Blank();
        public static Image Edit { get; } = Blank();
        public static Image Cancel { get; } = Blank();

        static Image Blank() => new Bitmap(16, 16);
    }
}
