using System.Drawing;
using System.Drawing.Imaging;

namespace eDLT
{
    public partial class CBusEDLTGraphicsDllWrapper
    {
        /// <summary>
        /// One icon of the renderer as a 24 bpp bitmap of GetIconSize(), copied out of the renderer's buffer.
        /// </summary>
        public static unsafe Bitmap GetIcon24Bpp(byte index)
        {
            Size size = GetIconSize();
            byte[] buffer = new byte[size.Width * size.Height * 3];
            fixed (byte* p = buffer)
            {
                fnget_icon_24bpp(p, index);
                using (var view = new Bitmap(size.Width, size.Height, 3 * size.Width, PixelFormat.Format24bppRgb, (System.IntPtr)p))
                    return new Bitmap(view);
            }
        }
    }
}
