using System.Drawing;

namespace eDLT.Properties
{
    /// <summary>
    /// The screen's button images. The original image resources are not in the tree: each is a blank
    /// (transparent) 16 x 16 placeholder, made once.
    /// </summary>
    internal static class Resources
    {
        private static Bitmap blank;

        private static Bitmap Blank => blank ?? (blank = new Bitmap(16, 16));

        internal static Bitmap AddGroup => Blank;
        internal static Bitmap AddScene => Blank;
        internal static Bitmap Copy => Blank;
        internal static Bitmap DeleteScene => Blank;
        internal static Bitmap EditGroup => Blank;
        internal static Bitmap arrow_down_icon => Blank;
        internal static Bitmap arrow_up_icon => Blank;
        internal static Bitmap capture => Blank;
        internal static Bitmap clear => Blank;
        internal static Bitmap leftarrow => Blank;
        internal static Bitmap micro10x16_cross_Std => Blank;
        internal static Bitmap micro10x16_pen_Std => Blank;
        internal static Bitmap paste => Blank;
        internal static Bitmap rightarrow => Blank;
    }
}
