/*
 * Stand-in for NativeTool.dll (the maker's native helper library), for the entry points ControlsLib
 * reaches at run time (AlphaControl.cs, MediaFunctions.cs): rotated ("vertical") text drawn through
 * libgdiplus, which is what Mono's System.Drawing draws with, and the length of a WAV file.
 * Built as libNativeTool.so and bound by the <dllmap> in ControlsLib.dll.config.
 *
 * Under Mono, Graphics.GetHdc() hands out the libgdiplus Graphics itself as the HDC; GdipCreateFromHDC
 * makes a second Graphics on the same surface, which these functions draw on and delete again.
 * Strings are UTF-16 (CharSet.Unicode). Font metrics and angles, as far as the callers show them:
 * - CreateVertFont() makes the font of DrawVertString/MeasureString: Tahoma 8 pt, text turned 90 degrees
 *   counter-clockwise (read upwards), drawn in black.
 * - CreateVertFont_1(Idx, Name, Size) makes font Idx (0..11) with a cell height of Size pixels, turned
 *   Idx x 30 degrees counter-clockwise: the twelve spokes of TrendBase's circular scale pick their font by
 *   that angle. DrawVertString_1 draws with it in the colour R, G, B.
 * - (X, Y) is the top-left corner of the text before it is turned, as with GDI's default text alignment.
 * - MeasureString/_1 give X = the text's length along its baseline and Y = its height, in pixels.
 * Fonts missing on the machine are replaced by the generic sans-serif family.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { float X, Y, Width, Height; } RectF;
extern int GdipCreateFromHDC(void *hdc, void **graphics);
extern int GdipDeleteGraphics(void *graphics);
extern int GdipCreateFontFamilyFromName(const uint16_t *name, void *collection, void **family);
extern int GdipGetGenericFontFamilySansSerif(void **family);
extern int GdipDeleteFontFamily(void *family);
extern int GdipCreateFont(void *family, float size, int style, int unit, void **font);
extern int GdipDeleteFont(void *font);
extern int GdipCreateSolidFill(uint32_t argb, void **brush);
extern int GdipDeleteBrush(void *brush);
extern int GdipCreateStringFormat(int flags, int language, void **format);
extern int GdipDeleteStringFormat(void *format);
extern int GdipTranslateWorldTransform(void *graphics, float dx, float dy, int order);
extern int GdipRotateWorldTransform(void *graphics, float angle, int order);
extern int GdipSetTextRenderingHint(void *graphics, int hint);
extern int GdipDrawString(void *graphics, const uint16_t *s, int len, void *font, const RectF *rect, void *format, void *brush);
extern int GdipMeasureString(void *graphics, const uint16_t *s, int len, void *font, const RectF *rect, void *format,
	RectF *box, int *chars, int *lines);

#define UNIT_PIXEL 2
#define UNIT_POINT 3
#define NO_WRAP_NO_CLIP 0x5000

typedef struct { uint16_t name[64]; float size; int unit; float angle; int made; } VertFont;
static VertFont fonts[13];	/* 0..11: CreateVertFont_1; 12: CreateVertFont */

static void set_font(int idx, const uint16_t *name, float size, int unit, float angle)
{
	int i = 0;
	if (idx < 0 || idx > 12) return;
	if (name) for (; name[i] && i < 63; i++) fonts[idx].name[i] = name[i];
	fonts[idx].name[i] = 0;
	fonts[idx].size = size;
	fonts[idx].unit = unit;
	fonts[idx].angle = angle;
	fonts[idx].made = 1;
}

static void *make_font(VertFont *f)
{
	void *family = NULL, *font = NULL;
	if (GdipCreateFontFamilyFromName(f->name, NULL, &family) != 0 || !family)
		if (GdipGetGenericFontFamilySansSerif(&family) != 0) return NULL;
	GdipCreateFont(family, f->size, 0, f->unit, &font);
	GdipDeleteFontFamily(family);
	return font;
}

static int len16(const uint16_t *s)
{
	int n = 0;
	while (s && s[n]) n++;
	return n;
}

static void measure(int idx, const uint16_t *s, void *hdc, int32_t *x, int32_t *y)
{
	void *g = NULL, *font, *format = NULL;
	RectF layout = {0, 0, 0, 0}, box = {0, 0, 0, 0};
	if (idx < 0 || idx > 12 || !fonts[idx].made || !hdc || !s) return;
	if (GdipCreateFromHDC(hdc, &g) != 0 || !g) return;
	font = make_font(&fonts[idx]);
	GdipCreateStringFormat(NO_WRAP_NO_CLIP, 0, &format);
	if (font && GdipMeasureString(g, s, len16(s), font, &layout, format, &box, NULL, NULL) == 0) {
		if (x) *x = (int32_t)(box.Width + 0.5f);
		if (y) *y = (int32_t)(box.Height + 0.5f);
	}
	if (format) GdipDeleteStringFormat(format);
	if (font) GdipDeleteFont(font);
	if (g != hdc) GdipDeleteGraphics(g);
}

static void draw(int idx, const uint16_t *s, void *hdc, int x, int y, uint32_t rgb)
{
	void *g = NULL, *font, *format = NULL, *brush = NULL;
	RectF layout = {0, 0, 0, 0};
	if (idx < 0 || idx > 12 || !fonts[idx].made || !hdc || !s) return;
	if (GdipCreateFromHDC(hdc, &g) != 0 || !g) return;
	font = make_font(&fonts[idx]);
	GdipCreateStringFormat(NO_WRAP_NO_CLIP, 0, &format);
	GdipCreateSolidFill(0xFF000000u | rgb, &brush);
	GdipSetTextRenderingHint(g, 4);	/* AntiAliasGridFit */
	GdipTranslateWorldTransform(g, (float)x, (float)y, 0);
	GdipRotateWorldTransform(g, -fonts[idx].angle, 0);
	if (font && brush) GdipDrawString(g, s, len16(s), font, &layout, format, brush);
	if (brush) GdipDeleteBrush(brush);
	if (format) GdipDeleteStringFormat(format);
	if (font) GdipDeleteFont(font);
	if (g != hdc) GdipDeleteGraphics(g);
}

void CreateVertFont(void)
{
	static const uint16_t tahoma[] = {'T', 'a', 'h', 'o', 'm', 'a', 0};
	set_font(12, tahoma, 8, UNIT_POINT, 90);
}

void DrawVertString(const uint16_t *s, void *hdc, int32_t x, int32_t y)
{
	draw(12, s, hdc, x, y, 0);
}

void MeasureString(const uint16_t *s, void *hdc, int32_t *x, int32_t *y)
{
	measure(12, s, hdc, x, y);
}

void CreateVertFont_1(int32_t idx, const uint16_t *name, int32_t size)
{
	if (idx >= 0 && idx < 12) set_font(idx, name, (float)size, UNIT_PIXEL, idx * 30.0f);
}

void DrawVertString_1(int32_t idx, const uint16_t *s, void *hdc, int32_t x, int32_t y, int32_t r, int32_t g, int32_t b)
{
	if (idx >= 0 && idx < 12) draw(idx, s, hdc, x, y, ((uint32_t)(r & 255) << 16) | ((g & 255) << 8) | (b & 255));
}

void MeasureString_1(int32_t idx, const uint16_t *s, void *hdc, int32_t *x, int32_t *y)
{
	if (idx >= 0 && idx < 12) measure(idx, s, hdc, x, y);
}

static uint32_t le32(const unsigned char *p) { return p[0] | (p[1] << 8) | (p[2] << 16) | ((uint32_t)p[3] << 24); }

/* Length of a RIFF/WAVE file in milliseconds (data bytes / bytes per second); 0 for anything else.
 * Backslashes in the path become '/'. */
int32_t Get_MediaLength(const uint16_t *name16)
{
	char path[4096];
	unsigned char h[12], ck[8], fmt[16];
	size_t o = 0;
	uint32_t rate = 0;
	FILE *f;
	if (!name16) return 0;
	for (; *name16 && o + 4 < sizeof(path); name16++) {
		uint32_t c = *name16 == '\\' ? '/' : *name16;
		if (c < 0x80) path[o++] = c;
		else if (c < 0x800) { path[o++] = 0xC0 | (c >> 6); path[o++] = 0x80 | (c & 0x3F); }
		else { path[o++] = 0xE0 | (c >> 12); path[o++] = 0x80 | ((c >> 6) & 0x3F); path[o++] = 0x80 | (c & 0x3F); }
	}
	path[o] = 0;
	if (!(f = fopen(path, "rb"))) return 0;
	if (fread(h, 1, 12, f) != 12 || memcmp(h, "RIFF", 4) || memcmp(h + 8, "WAVE", 4)) { fclose(f); return 0; }
	while (fread(ck, 1, 8, f) == 8) {
		uint32_t size = le32(ck + 4);
		if (!memcmp(ck, "fmt ", 4) && size >= 16) {
			if (fread(fmt, 1, 16, f) != 16) break;
			rate = le32(fmt + 8);	/* nAvgBytesPerSec */
			fseek(f, (long)(size - 16 + (size & 1)), SEEK_CUR);
		} else if (!memcmp(ck, "data", 4)) {
			fclose(f);
			return rate ? (int32_t)((uint64_t)size * 1000 / rate) : 0;
		} else
			fseek(f, (long)(size + (size & 1)), SEEK_CUR);
	}
	fclose(f);
	return 0;
}
