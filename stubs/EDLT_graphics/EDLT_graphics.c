/* Stand-in for the native eDLT screen renderer (EDLT_graphics.dll): takes the eDLT configuration memory, page
 * and colours it is given, and draws a blank 240 x 400 screen in the background colour; icons are blank 30 x 30
 * squares in the foreground colour. The decorated C++ entry-point names are mapped onto these by eDLT.dll.config. */
#include <string.h>

#define SCREEN_W 240
#define SCREEN_H 400
#define ICON_W 30

static unsigned char screen24[SCREEN_W * SCREEN_H * 3];
static unsigned char background, foreground = 1;

/* Colour index to a grey level, stored B, G, R as the 24 bpp bitmap wants: 0 black, 1 white, others index * 16. */
static void rgb_of(unsigned char colour, unsigned char *rgb)
{
    unsigned char grey = colour == 0 ? 0 : colour == 1 ? 0xFF : (unsigned char)(colour * 16);
    rgb[0] = rgb[1] = rgb[2] = grey;
}

void fninit(void) { }

void fnset_page(unsigned char p) { (void)p; }

void fnset_colours(unsigned char bg, unsigned char fg) { background = bg; foreground = fg; }

int fnset_eeprom_config(unsigned int address, unsigned int size, unsigned char *data)
{
    (void)address; (void)size; (void)data;
    return 1;
}

void fndraw_screen(void)
{
    unsigned char rgb[3];
    int i;
    rgb_of(background, rgb);
    for (i = 0; i < SCREEN_W * SCREEN_H; i++) memcpy(screen24 + 3 * i, rgb, 3);
}

unsigned char *fnget_screen_24bpp(void) { return screen24; }

void fnget_icon_24bpp(unsigned char *buffer, unsigned char index)
{
    unsigned char rgb[3];
    int i;
    (void)index;
    rgb_of(foreground, rgb);
    for (i = 0; i < ICON_W * ICON_W; i++) memcpy(buffer + 3 * i, rgb, 3);
}
