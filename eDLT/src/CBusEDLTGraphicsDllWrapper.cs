/*
 * Renders screen pages and icons through native functions imported from EDLT_graphics.dll and
 * wraps the results as GDI+ bitmaps. GetEDLTScreen initialises the library, sets colours, copies
 * several regions of a caller-supplied configuration buffer into it, selects a page, draws, and
 * then wraps the 24-bit screen pointer the library returns. GetEDLTIcons initialises the library
 * and collects every icon index for which GetIcon24Bpp returns a bitmap.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using CBusLogicModel;

namespace eDLT
{
    public partial class CBusEDLTGraphicsDllWrapper
    {

        [DllImport("EDLT_graphics.dll", EntryPoint = "?fninit@@YAXXZ", CallingConvention = CallingConvention.Cdecl)]
        static extern void fninit();

        [DllImport("EDLT_graphics.dll", EntryPoint = "?fndraw_screen@@YAXXZ", CallingConvention = CallingConvention.Cdecl)]
        static extern void fndraw_screen();

        [DllImport("EDLT_graphics.dll", EntryPoint = "?fnset_page@@YAXE@Z", CallingConvention = CallingConvention.Cdecl)]
        static extern void fnset_page(byte page);

        [DllImport("EDLT_graphics.dll", EntryPoint = "?fnset_colours@@YAXEE@Z", CallingConvention = CallingConvention.Cdecl)]
        static extern void fnset_colours(byte background, byte foreground);

        [DllImport("EDLT_graphics.dll", EntryPoint = "?fnset_level@@YAXEEE@Z", CallingConvention = CallingConvention.Cdecl)]
        static extern void fnset_level(byte application, byte group, byte new_level);

        [DllImport("EDLT_graphics.dll", EntryPoint = "?fnset_eeprom_config@@YA_NIIPAE@Z", CallingConvention = CallingConvention.Cdecl)]
        unsafe static extern bool fnset_eeprom_config(uint address, uint size, byte* data);

        [DllImport("EDLT_graphics.dll", EntryPoint = "?fnget_screen_1bpp@@YAPAEXZ", CallingConvention = CallingConvention.Cdecl)]
        unsafe static extern byte* fnget_screen_1bpp();

        [DllImport("EDLT_graphics.dll", EntryPoint = "?fnget_screen_24bpp@@YAPAEXZ", CallingConvention = CallingConvention.Cdecl)]
        unsafe static extern byte* fnget_screen_24bpp();

        [DllImport("EDLT_graphics.dll", EntryPoint = "?fnget_print_map@@YAXXZ", CallingConvention = CallingConvention.Cdecl)]
        static extern void fnget_print_map();

        [DllImport("EDLT_graphics.dll", EntryPoint = "?fnget_icon_1bpp@@YAXPAEE@Z", CallingConvention = CallingConvention.Cdecl)]
        unsafe static extern void fnget_icon_1bpp(byte* buffer, byte icon_index);

        [DllImport("EDLT_graphics.dll", EntryPoint = "?fnget_icon_24bpp@@YAXPAEE@Z", CallingConvention = CallingConvention.Cdecl)]
        unsafe static extern void fnget_icon_24bpp(byte* buffer, byte icon_index);

        /// <summary>
        /// Tries icon indexes 0 through 254; 255 is never requested because the loop stops at i
        /// &lt; 255. Indexes where GetIcon24Bpp returns null are left out, so the keys can have
        /// gaps.
        /// </summary>
        public static Dictionary<int, Bitmap> GetEDLTIcons()
        {
            fninit();

            Dictionary<int, Bitmap> bitmaps = new Dictionary<int, Bitmap>();
            for (byte i = 0; i < 255; i++)
            {
                Bitmap bitmap = GetIcon24Bpp(i);

                if (bitmap != null)
                {
                    // Copies the bitmap, so the stored image has its own pixel data rather than
                    // sharing the one GetIcon24Bpp returned.
                    bitmaps.Add(i, new Bitmap(bitmap));                   
                }
            }

            return bitmaps;
        }

        /// <summary>
        /// Fixed at 30 by 30; it is not read from the library or from the icons that GetEDLTIcons
        /// returns.
        /// </summary>
        public static Size GetIconSize()
        {           
            return new Size(30, 30);
        }

        /// <summary>
        /// configDataPtr must span at least 8442 bytes, since the last region starts at offset 8192
        /// and is 250 bytes long. Each region is read from the same offset in the buffer as the
        /// address passed to the library.
        /// </summary>
        public static unsafe Bitmap GetEDLTScreen(byte page, byte* configDataPtr, byte backColour, byte foreColour)
        {
            fninit();

            fnset_colours(backColour, foreColour);

            fnset_eeprom_config(0, 11, configDataPtr);
            fnset_eeprom_config(16, 39, configDataPtr + 16);
            fnset_eeprom_config(128, 48, configDataPtr + 128);
            fnset_eeprom_config(256, 704, configDataPtr + 256);
            fnset_eeprom_config(4096, 4096, configDataPtr + 4096);
            fnset_eeprom_config(8192, 250, configDataPtr + 8192);

            fnset_page(page);
            fndraw_screen();

            IntPtr ptr = (IntPtr)fnget_screen_24bpp();
            // Wraps the pointer in place: 240 pixels wide, 400 rows, and 720 bytes per row (3
            // bytes per pixel), or 288,000 bytes in all. A Bitmap built from a scan0 pointer reads
            // that native memory rather than a copy.
            return new Bitmap(240, 400, 3 * 240, PixelFormat.Format24bppRgb, ptr);
        }
    }        
}
