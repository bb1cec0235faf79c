/*
 * Stand-in for Windows' gdi32.dll and user32.dll: exactly the functions that CNotepad's WIN32
 * class (src/tekst/WIN32.cs) declares, for Mono off Windows, where Windows GDI does not exist.
 * It does the real work through the flat API of libgdiplus, the library Mono's System.Drawing
 * runs on. The program's config (App.config, os="!windows") maps gdi32.dll and user32.dll here.
 *
 * What the handles are under Mono:
 *  - an HDC from Graphics.GetHdc() is that Graphics' own GpGraphics, marked busy until
 *    ReleaseHdc; GdipCreateFromHDC gives a usable GpGraphics on the same surface (for a printer's
 *    PostScript surface it gives the busy one back, which is then released while drawing);
 *  - a font from Font.ToHfont() is the Font's own GpFont, never freed here. As GDI does with a
 *    logical font, the DC takes the installed font of that face name, size and style (the
 *    sans-serif family where none is installed): fonts added to a PrivateFontCollection reach
 *    neither GDI on Windows nor libgdiplus' text metrics;
 *  - a bitmap from Bitmap.GetHbitmap() is a GpBitmap clone that the caller owns; once selected
 *    into a compatible DC, DeleteObject disposes of it;
 *  - brushes, pens and compatible DCs are this library's own objects.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int GpStatus;
typedef void GpGraphics, GpFont, GpFontFamily, GpBrush, GpPen, GpImage, GpStringFormat;
typedef uint16_t WCHAR;
typedef uint32_t COLORREF;
typedef int BOOL;
typedef struct { float X, Y, Width, Height; } RectF;

GpStatus GdipCreateFromHDC(void *hdc, GpGraphics **graphics);
GpStatus GdipDeleteGraphics(GpGraphics *graphics);
GpStatus GdipGetDC(GpGraphics *graphics, void **hdc);
GpStatus GdipReleaseDC(GpGraphics *graphics, void *hdc);
GpStatus GdipCreateFontFamilyFromName(const WCHAR *name, void *collection, GpFontFamily **family);
GpStatus GdipGetGenericFontFamilySansSerif(GpFontFamily **family);
GpStatus GdipGetFamilyName(GpFontFamily *family, WCHAR *name, int language);
GpStatus GdipCreateFont(GpFontFamily *family, float size, int style, int unit, GpFont **font);
GpStatus GdipGetFontSize(GpFont *font, float *size);
GpStatus GdipGetFontUnit(GpFont *font, int *unit);
GpStatus GdipDeleteFont(GpFont *font);
GpStatus GdipGetFamily(GpFont *font, GpFontFamily **family);
GpStatus GdipDeleteFontFamily(GpFontFamily *family);
GpStatus GdipGetFontStyle(GpFont *font, int *style);
GpStatus GdipGetFontHeight(GpFont *font, GpGraphics *graphics, float *height);
GpStatus GdipGetCellAscent(GpFontFamily *family, int style, uint16_t *ascent);
GpStatus GdipGetCellDescent(GpFontFamily *family, int style, uint16_t *descent);
GpStatus GdipGetLineSpacing(GpFontFamily *family, int style, uint16_t *spacing);
GpStatus GdipStringFormatGetGenericTypographic(GpStringFormat **format);
GpStatus GdipGetStringFormatFlags(GpStringFormat *format, int *flags);
GpStatus GdipSetStringFormatFlags(GpStringFormat *format, int flags);
GpStatus GdipDeleteStringFormat(GpStringFormat *format);
GpStatus GdipMeasureString(GpGraphics *graphics, const WCHAR *text, int length, GpFont *font,
    const RectF *layout, GpStringFormat *format, RectF *box, int *fitted, int *lines);
GpStatus GdipDrawString(GpGraphics *graphics, const WCHAR *text, int length, GpFont *font,
    const RectF *layout, GpStringFormat *format, GpBrush *brush);
GpStatus GdipCreateSolidFill(uint32_t argb, GpBrush **brush);
GpStatus GdipDeleteBrush(GpBrush *brush);
GpStatus GdipFillRectangleI(GpGraphics *graphics, GpBrush *brush, int x, int y, int w, int h);
GpStatus GdipCreatePen1(uint32_t argb, float width, int unit, GpPen **pen);
GpStatus GdipDeletePen(GpPen *pen);
GpStatus GdipDrawLine(GpGraphics *graphics, GpPen *pen, float x1, float y1, float x2, float y2);
GpStatus GdipDrawImageRectRectI(GpGraphics *graphics, GpImage *image, int dx, int dy, int dw, int dh,
    int sx, int sy, int sw, int sh, int unit, void *attributes, void *callback, void *data);
GpStatus GdipDisposeImage(GpImage *image);
GpStatus GdipGetDpiX(GpGraphics *graphics, float *dpi);
GpStatus GdipSaveGraphics(GpGraphics *graphics, unsigned int *state);
GpStatus GdipRestoreGraphics(GpGraphics *graphics, unsigned int state);
GpStatus GdipSetPageUnit(GpGraphics *graphics, int unit);
GpStatus GdipResetWorldTransform(GpGraphics *graphics);
GpStatus GdipScaleWorldTransform(GpGraphics *graphics, float sx, float sy, int order);

#define UNIT_PIXEL 2
#define UNIT_POINT 3
#define MEASURE_TRAILING_SPACES 0x0800
#define TRANSPARENT 1
#define OPAQUE 2
#define FOREIGN_DCS 64

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef struct { int32_t cx, cy; } SIZE;
typedef struct { int32_t x, y; } POINT;
typedef struct {
    int32_t tmHeight, tmAscent, tmDescent, tmInternalLeading, tmExternalLeading, tmAveCharWidth,
        tmMaxCharWidth, tmWeight, tmOverhang, tmDigitizedAspectX, tmDigitizedAspectY;
    WCHAR tmFirstChar, tmLastChar, tmDefaultChar, tmBreakChar;
    uint8_t tmItalic, tmUnderlined, tmStruckOut, tmPitchAndFamily, tmCharSet;
} TEXTMETRICW;

enum { BRUSH = 1, PEN, DC };

/* One object of this library: a brush or pen (colour, width) or a device context's state. */
typedef struct Obj {
    int type;
    COLORREF color;
    int width;
    void *hdc;          /* DC: the handle it stands for */
    void *font_handle;  /* DC: the font handle last selected, handed back on the next select */
    GpFont *font;       /* DC: this library's clone of that font */
    struct Obj *pen;    /* DC: the selected pen */
    GpImage *bitmap;    /* DC: the selected bitmap (compatible DCs) */
    COLORREF text_color;
    int bk_mode;
    POINT pos;
    struct Obj *next;
} Obj;

typedef struct Bitmap { GpImage *image; struct Bitmap *next; } Bitmap;

static Obj *own;               /* brushes, pens and compatible DCs alive */
static Bitmap *bitmaps;        /* bitmap clones handed over through SelectObject */
static Obj foreign[FOREIGN_DCS]; /* state of the HDCs that Graphics.GetHdc handed over */
static int next_foreign;

static Obj *find_own(void *h)
{
    for (Obj *o = own; o; o = o->next)
        if (o == h)
            return o;
    return NULL;
}

static Obj *new_own(int type)
{
    Obj *o = calloc(1, sizeof(Obj));
    o->type = type;
    o->next = own;
    own = o;
    return o;
}

static void free_own(Obj *o)
{
    for (Obj **p = &own; *p; p = &(*p)->next)
        if (*p == o) {
            *p = o->next;
            break;
        }
    if (o->font)
        GdipDeleteFont(o->font);
    free(o);
}

static void reset_dc(Obj *d, void *hdc)
{
    if (d->font)
        GdipDeleteFont(d->font);
    memset(d, 0, sizeof(Obj));
    d->type = DC;
    d->hdc = hdc;
    d->bk_mode = OPAQUE;
}

/* The state of a DC: a compatible DC of this library, or a Graphics' HDC (oldest state reused). */
static Obj *dc(void *hdc)
{
    Obj *d = find_own(hdc);
    if (d)
        return d->type == DC ? d : NULL;
    for (int i = 0; i < FOREIGN_DCS; i++)
        if (foreign[i].type == DC && foreign[i].hdc == hdc)
            return &foreign[i];
    d = &foreign[next_foreign];
    next_foreign = (next_foreign + 1) % FOREIGN_DCS;
    reset_dc(d, hdc);
    return d;
}

static unsigned int printer_state;

static GpGraphics *begin(void *hdc)
{
    GpGraphics *g = NULL;
    float dpi;
    if (find_own(hdc) || GdipCreateFromHDC(hdc, &g) != 0)
        return NULL;
    if (g == hdc) {
        /* a printer's surface counts in points: as on a printer DC, one unit is one printer dot */
        GdipReleaseDC(g, hdc);
        GdipSaveGraphics(g, &printer_state);
        GdipGetDpiX(g, &dpi);
        GdipSetPageUnit(g, UNIT_PIXEL);
        GdipResetWorldTransform(g);
        GdipScaleWorldTransform(g, 72 / dpi, 72 / dpi, 0);
    }
    return g;
}

static void end(GpGraphics *g, void *hdc)
{
    void *h;
    if (g == hdc) {
        GdipRestoreGraphics(g, printer_state);
        GdipGetDC(g, &h);
    } else
        GdipDeleteGraphics(g);
}

static uint32_t argb(COLORREF c)
{
    return 0xFF000000u | ((c & 0xFF) << 16) | (c & 0xFF00) | ((c >> 16) & 0xFF);
}

/* libgdiplus hands out a new generic typographic format on each call: the caller deletes it */
static GpStringFormat *typographic(void)
{
    GpStringFormat *format;
    int flags;
    GdipStringFormatGetGenericTypographic(&format);
    GdipGetStringFormatFlags(format, &flags);
    GdipSetStringFormatFlags(format, flags | MEASURE_TRAILING_SPACES);
    return format;
}

static void metrics(GpGraphics *g, GpFont *font, int *ascent, int *descent)
{
    GpFontFamily *family;
    int style;
    float height;
    uint16_t up, down, spacing;
    GdipGetFamily(font, &family);
    GdipGetFontStyle(font, &style);
    GdipGetFontHeight(font, g, &height);
    GdipGetCellAscent(family, style, &up);
    GdipGetCellDescent(family, style, &down);
    GdipGetLineSpacing(family, style, &spacing);
    GdipDeleteFontFamily(family);
    *ascent = (int)(height * up / spacing + 0.5f);
    *descent = (int)(height * down / spacing + 0.5f);
}

static float measure(GpGraphics *g, GpFont *font, const WCHAR *text, int length)
{
    RectF layout = { 0, 0, 0, 0 }, box = { 0, 0, 0, 0 };
    GpStringFormat *format = typographic();
    GdipMeasureString(g, text, length, font, &layout, format, &box, NULL, NULL);
    GdipDeleteStringFormat(format);
    return box.Width;
}

static void fill(GpGraphics *g, COLORREF color, int x, int y, int w, int h)
{
    GpBrush *brush;
    GdipCreateSolidFill(argb(color), &brush);
    GdipFillRectangleI(g, brush, x, y, w, h);
    GdipDeleteBrush(brush);
}

static void installed_font(GpFont *font, GpFont **installed)
{
    GpFontFamily *family;
    WCHAR name[32];
    float size;
    int style, unit;
    GdipGetFamily(font, &family);
    GdipGetFamilyName(family, name, 0);
    GdipDeleteFontFamily(family);
    GdipGetFontSize(font, &size);
    GdipGetFontStyle(font, &style);
    GdipGetFontUnit(font, &unit);
    if (GdipCreateFontFamilyFromName(name, NULL, &family) != 0)
        GdipGetGenericFontFamilySansSerif(&family);
    /* a logical font's height is in the screen's pixels, whatever DC it is selected into */
    if (unit == UNIT_POINT) {
        size = size * 96 / 72;
        unit = UNIT_PIXEL;
    }
    GdipCreateFont(family, size, style, unit, installed);
    GdipDeleteFontFamily(family);
}

void *SelectObject(void *hdc, void *h)
{
    Obj *d = dc(hdc), *o = find_own(h);
    void *previous;
    if (!d || !h)
        return NULL;
    if (o && o->type == PEN) {
        previous = d->pen;
        d->pen = o;
        return previous;
    }
    if (o)
        return NULL;
    if (find_own(hdc)) {
        Bitmap *b = malloc(sizeof(Bitmap));
        b->image = h;
        b->next = bitmaps;
        bitmaps = b;
        previous = d->bitmap;
        d->bitmap = h;
        return previous;
    }
    previous = d->font_handle;
    if (d->font)
        GdipDeleteFont(d->font);
    d->font = NULL;
    d->font_handle = h;
    installed_font(h, &d->font);
    return previous;
}

BOOL DeleteObject(void *h)
{
    Obj *o = find_own(h);
    if (o && o->type != DC) {
        for (int i = 0; i < FOREIGN_DCS; i++)
            if (foreign[i].pen == o)
                foreign[i].pen = NULL;
        for (Obj *d = own; d; d = d->next)
            if (d->pen == o)
                d->pen = NULL;
        free_own(o);
        return 1;
    }
    for (Bitmap **p = &bitmaps; *p; p = &(*p)->next)
        if ((*p)->image == h) {
            Bitmap *b = *p;
            *p = b->next;
            for (Obj *d = own; d; d = d->next)
                if (d->bitmap == h)
                    d->bitmap = NULL;
            GdipDisposeImage(h);
            free(b);
            return 1;
        }
    return 1;
}

void *CreateSolidBrush(COLORREF color)
{
    Obj *o = new_own(BRUSH);
    o->color = color;
    return o;
}

int FillRect(void *hdc, const RECT *rect, void *brush)
{
    Obj *b = find_own(brush);
    GpGraphics *g;
    if (!b || b->type != BRUSH || !(g = begin(hdc)))
        return 0;
    fill(g, b->color, rect->left, rect->top, rect->right - rect->left, rect->bottom - rect->top);
    end(g, hdc);
    return 1;
}

BOOL GetTextExtentPointW(void *hdc, const WCHAR *text, int length, SIZE *size)
{
    Obj *d = dc(hdc);
    GpGraphics *g;
    int ascent, descent;
    if (!d || !d->font || !(g = begin(hdc)))
        return 0;
    metrics(g, d->font, &ascent, &descent);
    size->cx = (int)(measure(g, d->font, text, length) + 0.5f);
    size->cy = ascent + descent;
    end(g, hdc);
    return 1;
}

BOOL GetTextMetricsW(void *hdc, TEXTMETRICW *tm)
{
    Obj *d = dc(hdc);
    GpGraphics *g;
    int ascent, descent;
    if (!d || !d->font || !(g = begin(hdc)))
        return 0;
    metrics(g, d->font, &ascent, &descent);
    end(g, hdc);
    memset(tm, 0, sizeof(TEXTMETRICW));
    tm->tmAscent = ascent;
    tm->tmDescent = descent;
    tm->tmHeight = ascent + descent;
    return 1;
}

COLORREF SetTextColor(void *hdc, COLORREF color)
{
    Obj *d = dc(hdc);
    COLORREF previous;
    if (!d)
        return 0xFFFFFFFF;
    previous = d->text_color;
    d->text_color = color;
    return previous;
}

int SetBkMode(void *hdc, int mode)
{
    Obj *d = dc(hdc);
    int previous;
    if (!d)
        return 0;
    previous = d->bk_mode;
    d->bk_mode = mode;
    return previous;
}

BOOL TextOutW(void *hdc, int x, int y, const WCHAR *text, int length)
{
    Obj *d = dc(hdc);
    GpGraphics *g;
    GpBrush *brush;
    GpStringFormat *format;
    RectF layout = { (float)x, (float)y, 0, 0 };
    if (!d || !d->font || !(g = begin(hdc)))
        return 0;
    if (d->bk_mode == OPAQUE) {
        int ascent, descent;
        metrics(g, d->font, &ascent, &descent);
        fill(g, 0xFFFFFF, x, y, (int)(measure(g, d->font, text, length) + 0.5f), ascent + descent);
    }
    format = typographic();
    GdipCreateSolidFill(argb(d->text_color), &brush);
    GdipDrawString(g, text, length, d->font, &layout, format, brush);
    GdipDeleteBrush(brush);
    GdipDeleteStringFormat(format);
    end(g, hdc);
    return 1;
}

void *CreatePen(int style, int width, COLORREF color)
{
    Obj *o = new_own(PEN);
    o->width = width < 1 ? 1 : width;
    o->color = color;
    return o;
}

BOOL MoveToEx(void *hdc, int x, int y, POINT *previous)
{
    Obj *d = dc(hdc);
    if (!d)
        return 0;
    if (previous)
        *previous = d->pos;
    d->pos.x = x;
    d->pos.y = y;
    return 1;
}

BOOL LineTo(void *hdc, int x, int y)
{
    Obj *d = dc(hdc);
    GpGraphics *g;
    GpPen *pen;
    if (!d || !d->pen || !(g = begin(hdc)))
        return 0;
    /* half-pixel offsets put the line on the pixel centres, where GDI lights whole pixels */
    GdipCreatePen1(argb(d->pen->color), (float)d->pen->width, UNIT_PIXEL, &pen);
    GdipDrawLine(g, pen, d->pos.x + 0.5f, d->pos.y + 0.5f, x + 0.5f, y + 0.5f);
    GdipDeletePen(pen);
    end(g, hdc);
    d->pos.x = x;
    d->pos.y = y;
    return 1;
}

void *CreateCompatibleDC(void *hdc)
{
    Obj *d = new_own(DC);
    d->hdc = d;
    d->bk_mode = OPAQUE;
    return d;
}

BOOL DeleteDC(void *hdc)
{
    Obj *d = find_own(hdc);
    if (!d || d->type != DC)
        return 0;
    free_own(d);
    return 1;
}

BOOL BitBlt(void *hdc, int x, int y, int w, int h, void *source, int sx, int sy, uint32_t rop)
{
    Obj *s = find_own(source);
    GpGraphics *g;
    if (!s || s->type != DC || !s->bitmap || !(g = begin(hdc)))
        return 0;
    GdipDrawImageRectRectI(g, s->bitmap, x, y, w, h, sx, sy, w, h, UNIT_PIXEL, NULL, NULL, NULL);
    end(g, hdc);
    return 1;
}
