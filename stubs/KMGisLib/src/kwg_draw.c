/*
 * kwg_draw.c - KMGisLib stand-in: the plain map renderer and paint (engine.md §2.12, §4.3).
 * KWG_DRAWWORK_DRAWMAP draws every visible feature layer (layer 0 first, at the bottom) into an
 * ARGB32 buffer of the frame size: white background, points as small marks, polylines stroked,
 * polygons filled and outlined, in the colours of the layer's render; selected features in the
 * selection colour. No labels, rasters, bitmap or font symbols (a plain stand-in renderer).
 * KWG_DRAWWORK_PAINT blits the buffer onto the Graphics' HDC through libgdiplus. The int-HDC
 * calls KWG_DRAW_FONT and KWGTransparentBlt2 cannot work on 64-bit and are no-ops.
 */
#include "kwg_internal.h"
#include <stdlib.h>
#include <string.h>
#include <math.h>

/* libgdiplus flat API (Debian ships no headers; linked with -lgdiplus) */
typedef int GpStatus;
extern GpStatus GdipCreateFromHDC(void *hdc, void **graphics);
extern GpStatus GdipCreateBitmapFromScan0(int width, int height, int stride, int format, unsigned char *scan0, void **bitmap);
extern GpStatus GdipDrawImageI(void *graphics, void *image, int x, int y);
extern GpStatus GdipDisposeImage(void *image);
extern GpStatus GdipDeleteGraphics(void *graphics);
#define PixelFormat32bppARGB 0x0026200A

typedef struct { uint32_t *px; int w, h; } canvas;

typedef struct alphaline {
    int32_t id, dw;
    int color, color1;
    double width;
    int n, cap;
    double *x, *y;
} alphaline;

typedef struct drawwork {
    int32_t id;
    canvas c;
    int32_t lastmap;                 /* not a reference: looked up when used */
    int nal, calc;
    int32_t *al;                     /* owned alpha lines */
} drawwork;

void kwg_draw_style_default(kwg_draw_style *st)
{
    memset(st, 0, sizeof *st);
    st->pt_size = 8;
    st->pt_line_color = 0x000000; st->pt_line_width = 1; st->pt_fill_color = 0x0000FF;   /* red */
    st->nline = 1; st->line_color[0] = 0x000000; st->line_width[0] = 1;
    st->poly_line_color = 0x000000; st->poly_line_width = 1; st->poly_fill_color = 0xFFFFFF;
}

static uint32_t argb(int c, int alpha)
{
    uint32_t r = c & 0xFF, g = (c >> 8) & 0xFF, b = (c >> 16) & 0xFF;
    return ((uint32_t)alpha << 24) | (r << 16) | (g << 8) | b;
}

/* ---------------------------------------------------------------- rasteriser */

static void span(canvas *c, int y, double xa, double xb, uint32_t col)
{
    if (y < 0 || y >= c->h) return;
    /* pixels whose centre lies in [xa, xb) */
    int x0 = (int)ceil(xa - 0.5), x1 = (int)ceil(xb - 0.5) - 1;
    if (x0 < 0) x0 = 0;
    if (x1 >= c->w) x1 = c->w - 1;
    uint32_t *row = c->px + (size_t)y * c->w;
    for (int x = x0; x <= x1; x++) row[x] = col;
}

/* even-odd fill of rings given in pixel coordinates (ring r: pts [start[r], start[r]+cnt[r])) */
static void fill_rings(canvas *c, const double *x, const double *y, const int *start, const int *cnt, int nr, uint32_t col)
{
    double miny = 1e300, maxy = -1e300;
    int total = 0;
    for (int r = 0; r < nr; r++)
        for (int i = 0; i < cnt[r]; i++) {
            double v = y[start[r] + i];
            if (v < miny) miny = v;
            if (v > maxy) maxy = v;
            total++;
        }
    if (total < 3) return;
    int y0 = (int)floor(miny), y1 = (int)ceil(maxy);
    if (y0 < 0) y0 = 0;
    if (y1 > c->h - 1) y1 = c->h - 1;
    double *xs = malloc(sizeof(double) * (total + 1));
    if (!xs) return;
    for (int py = y0; py <= y1; py++) {
        double sy = py + 0.5;
        int n = 0;
        for (int r = 0; r < nr; r++) {
            int s = start[r], m = cnt[r];
            for (int i = 0, j = m - 1; i < m; j = i++) {
                double yi = y[s + i], yj = y[s + j];
                if ((yi > sy) != (yj > sy))
                    xs[n++] = x[s + i] + (sy - yi) * (x[s + j] - x[s + i]) / (yj - yi);
            }
        }
        /* insertion sort (few crossings) */
        for (int i = 1; i < n; i++) {
            double v = xs[i]; int k = i - 1;
            while (k >= 0 && xs[k] > v) { xs[k + 1] = xs[k]; k--; }
            xs[k + 1] = v;
        }
        for (int i = 0; i + 1 < n; i += 2) span(c, py, xs[i], xs[i + 1], col);
    }
    free(xs);
}

static void disc(canvas *c, double cx, double cy, double r, uint32_t col)
{
    if (r <= 0.5) {
        int x = (int)floor(cx), y = (int)floor(cy);
        if (x >= 0 && y >= 0 && x < c->w && y < c->h) c->px[(size_t)y * c->w + x] = col;
        return;
    }
    int y0 = (int)floor(cy - r), y1 = (int)ceil(cy + r);
    for (int py = y0; py <= y1; py++) {
        double dy = py + 0.5 - cy;
        if (fabs(dy) > r) continue;
        double dx = sqrt(r * r - dy * dy);
        span(c, py, cx - dx, cx + dx, col);
    }
}

/* clip a segment to the rectangle [x0,x1]x[y0,y1] (Liang-Barsky) */
static int clip(double *ax, double *ay, double *bx, double *by, double x0, double y0, double x1, double y1)
{
    double t0 = 0, t1 = 1, dx = *bx - *ax, dy = *by - *ay;
    double p[4] = { -dx, dx, -dy, dy }, q[4] = { *ax - x0, x1 - *ax, *ay - y0, y1 - *ay };
    for (int i = 0; i < 4; i++) {
        if (p[i] == 0) { if (q[i] < 0) return 0; continue; }
        double t = q[i] / p[i];
        if (p[i] < 0) { if (t > t1) return 0; if (t > t0) t0 = t; }
        else { if (t < t0) return 0; if (t < t1) t1 = t; }
    }
    double nax = *ax + t0 * dx, nay = *ay + t0 * dy, nbx = *ax + t1 * dx, nby = *ay + t1 * dy;
    *ax = nax; *ay = nay; *bx = nbx; *by = nby;
    return 1;
}

static void line(canvas *c, double ax, double ay, double bx, double by, double width, uint32_t col)
{
    double m = width + 2;
    if (!clip(&ax, &ay, &bx, &by, -m, -m, c->w + m, c->h + m)) return;
    if (width <= 1.5) {
        /* one-pixel line through the pixel centres */
        double dx = bx - ax, dy = by - ay;
        int n = (int)ceil(fmax(fabs(dx), fabs(dy)));
        for (int i = 0; i <= n; i++) {
            double t = n ? (double)i / n : 0;
            int x = (int)floor(ax + t * dx), y = (int)floor(ay + t * dy);
            if (x >= 0 && y >= 0 && x < c->w && y < c->h) c->px[(size_t)y * c->w + x] = col;
        }
        return;
    }
    double dx = bx - ax, dy = by - ay, len = sqrt(dx * dx + dy * dy), h = width / 2;
    if (len > 0) {
        double nx = -dy / len * h, ny = dx / len * h;
        double qx[4] = { ax + nx, bx + nx, bx - nx, ax - nx }, qy[4] = { ay + ny, by + ny, by - ny, ay - ny };
        int st = 0, ct = 4;
        fill_rings(c, qx, qy, &st, &ct, 1, col);
    }
    disc(c, ax, ay, h, col);
    disc(c, bx, by, h, col);
}

static void polyline(canvas *c, const double *x, const double *y, int n, int closed, double width, uint32_t col)
{
    for (int i = 0; i + 1 < n; i++) line(c, x[i], y[i], x[i + 1], y[i + 1], width, col);
    if (closed && n > 2) line(c, x[n - 1], y[n - 1], x[0], y[0], width, col);
    if (n == 1) disc(c, x[0], y[0], width / 2, col);
}

/* ---------------------------------------------------------------- map drawing */

static void to_pixels(const kwg_dispcond *dc, const kwg_layer *L, const kwg_geom *g, double *px, double *py)
{
    for (int i = 0; i < g->npts; i++) {
        double x = g->x[i], y = g->y[i];
        if (!L->anglelock) kwg_dc_rotate(dc, x, y, &x, &y, 0);
        kwg_dc_to_pixel_f(dc, x, y, &px[i], &py[i]);
    }
}

static void draw_feature(canvas *c, const kwg_dispcond *dc, const kwg_layer *L, const kwg_geom *g,
                         const kwg_draw_style *st, int selected)
{
    double *px = malloc(sizeof(double) * g->npts), *py = malloc(sizeof(double) * g->npts);
    if (!px || !py) { free(px); free(py); return; }
    to_pixels(dc, L, g, px, py);
    double bx0 = 1e300, by0 = 1e300, bx1 = -1e300, by1 = -1e300;
    for (int i = 0; i < g->npts; i++) {
        bx0 = fmin(bx0, px[i]); bx1 = fmax(bx1, px[i]); by0 = fmin(by0, py[i]); by1 = fmax(by1, py[i]);
    }
    int base = kwg_shpt_base(g->type ? g->type : L->geom_type);
    double pad = 64;
    if (bx1 < -pad || by1 < -pad || bx0 > c->w + pad || by0 > c->h + pad) goto done;
    if (base != 1 && base != 8 && dc->min_px_w > 0 && dc->min_px_h > 0 &&
        bx1 - bx0 < dc->min_px_w && by1 - by0 < dc->min_px_h) goto done;
    uint32_t selc = argb(dc->sel_color, 255);
    double selw = dc->sel_width > 0 ? dc->sel_width : 1;
    if (base == 1 || base == 8) {
        double r = (st->pt_size > 0 ? st->pt_size : 8) / 2.0;
        for (int i = 0; i < g->npts; i++) {
            double lw = st->pt_line_width > 0 ? st->pt_line_width : 0;
            if (lw > 0) disc(c, px[i], py[i], r, argb(st->pt_line_color, 255));
            disc(c, px[i], py[i], r - lw, argb(st->pt_fill_color, 255));
            if (selected) {
                disc(c, px[i], py[i], r + selw, selc);
                disc(c, px[i], py[i], r, argb(st->pt_fill_color, 255));
            }
        }
    } else if (base == 3) {
        for (int k = 0; k < st->nline && k < KWG_MAX_LINESYM; k++)
            for (int s = 0; s < g->nseg; s++)
                polyline(c, px + g->seg_start[s], py + g->seg_start[s], g->seg_count[s], 0,
                         st->line_width[k] > 0 ? st->line_width[k] : 1, argb(st->line_color[k], 255));
        if (selected)
            for (int s = 0; s < g->nseg; s++)
                polyline(c, px + g->seg_start[s], py + g->seg_start[s], g->seg_count[s], 0, selw, selc);
    } else if (base == 5) {
        fill_rings(c, px, py, g->seg_start, g->seg_count, g->nseg, argb(st->poly_fill_color, 255));
        double lw = selected ? selw : st->poly_line_width;
        uint32_t lc = selected ? selc : argb(st->poly_line_color, 255);
        if (lw > 0)
            for (int s = 0; s < g->nseg; s++)
                polyline(c, px + g->seg_start[s], py + g->seg_start[s], g->seg_count[s], 1, lw, lc);
    }
done:
    free(px); free(py);
}

static int layer_in_scale(const kwg_layer *L, double s)
{
    return (L->min_scale == 0 || s >= L->min_scale) && (L->max_scale == 0 || s <= L->max_scale);
}

static void draw_layer(canvas *c, const kwg_dispcond *dc, kwg_layer *L)
{
    double vx0 = dc->cx - c->w * dc->s / 2, vx1 = dc->cx + c->w * dc->s / 2;
    double vy0 = dc->cy - c->h * dc->s / 2, vy1 = dc->cy + c->h * dc->s / 2;
    int n = kwg_layer_count(L);
    for (int i = 0; i < n; i++) {
        if (kwg_layer_is_deleted(L, i)) continue;
        kwg_geom *g = kwg_layer_read_geom(L, i);
        if (!g || g->npts == 0) { kwg_geom_free(g); continue; }
        /* bbox pre-filter (only without rotation; with rotation the pixel test decides) */
        if ((L->anglelock || dc->angle % 360 == 0) && dc->s > 0) {
            double m = 64 * dc->s;
            if (g->maxx < vx0 - m || g->minx > vx1 + m || g->maxy < vy0 - m || g->miny > vy1 + m) {
                kwg_geom_free(g); continue;
            }
        }
        int sel = 0;
        for (int k = 0; k < L->nsel && !sel; k++) sel = L->sel[k] == i;
        kwg_draw_style st;
        kwg_draw_style_default(&st);
        kwg_layer_draw_style(L, i, NULL, &st);
        draw_feature(c, dc, L, g, &st, sel);
        kwg_geom_free(g);
    }
}

/* ---------------------------------------------------------------- exports */

static void drawwork_free_cb(void *p)
{
    drawwork *d = p;
    for (int i = 0; i < d->nal; i++) kwg_h_unref(d->al[i]);
    free(d->al);
    free(d->c.px);
    free(d);
}

KWG_API int KWG_DRAWWORK_CREATE(void)
{
    KWG_GUARD;
    drawwork *d = calloc(1, sizeof *d);
    if (!d) return 0;
    d->id = kwg_h_new(KT_DRAWWORK, d, drawwork_free_cb);
    if (!d->id) { free(d); return 0; }
    return d->id;
}

KWG_API void KWG_DRAWWORK_DELETE(int drawwork_ptr)
{
    KWG_GUARD;
    if (kwg_h_get(drawwork_ptr, KT_DRAWWORK)) kwg_h_unref(drawwork_ptr);
}

KWG_API int KWG_DRAWWORK_DRAWMAP(int drawwork_ptr, int map_ptr)
{
    KWG_GUARD;
    drawwork *d = kwg_h_get(drawwork_ptr, KT_DRAWWORK);
    kwg_map *m = kwg_map_get(map_ptr);
    kwg_dispcond *dc = m ? kwg_dc_get(m->dc) : NULL;
    if (!d || !dc || dc->W <= 0 || dc->H <= 0 || !(dc->s > 0)) return 0;
    if (d->c.w != dc->W || d->c.h != dc->H || !d->c.px) {
        uint32_t *px = malloc(sizeof(uint32_t) * (size_t)dc->W * dc->H);
        if (!px) return 0;
        free(d->c.px);
        d->c.px = px; d->c.w = dc->W; d->c.h = dc->H;
    }
    size_t n = (size_t)d->c.w * d->c.h;
    for (size_t i = 0; i < n; i++) d->c.px[i] = 0xFFFFFFFFu;
    for (int i = 0; i < m->nlayers; i++) {
        kwg_layer *L = kwg_featurelayer_get(m->layers[i]);
        if (!L || !L->visible || !layer_in_scale(L, dc->s)) continue;
        draw_layer(&d->c, dc, L);
    }
    d->lastmap = map_ptr;
    return 1;
}

static int blit(void *hdc, canvas *c, int offx, int offy)
{
    void *g = NULL, *bmp = NULL;
    if (!hdc || !c->px || GdipCreateFromHDC(hdc, &g) != 0 || !g) return 0;
    int ok = GdipCreateBitmapFromScan0(c->w, c->h, c->w * 4, PixelFormat32bppARGB, (unsigned char *)c->px, &bmp) == 0 && bmp;
    if (ok) ok = GdipDrawImageI(g, bmp, offx, offy) == 0;
    if (bmp) GdipDisposeImage(bmp);
    GdipDeleteGraphics(g);
    return ok;
}

KWG_API int KWG_DRAWWORK_PAINT(int drawwork_ptr, void *hdc, int offx, int offy)
{
    KWG_GUARD;
    drawwork *d = kwg_h_get(drawwork_ptr, KT_DRAWWORK);
    if (!d || !d->c.px) return 0;
    return blit(hdc, &d->c, offx, offy) ? 1 : 0;
}

static void alphaline_free_cb(void *p)
{
    alphaline *a = p;
    free(a->x); free(a->y); free(a);
}

KWG_API int KWG_DRAWWORK_CreateAlphaLineWork(int drawwork_ptr, int color, int color1, double dWidth)
{
    KWG_GUARD;
    drawwork *d = kwg_h_get(drawwork_ptr, KT_DRAWWORK);
    if (!d) return 0;
    if (d->nal == d->calc) {
        int nc = d->calc ? d->calc * 2 : 4;
        int32_t *l = realloc(d->al, sizeof(int32_t) * nc);
        if (!l) return 0;
        d->al = l; d->calc = nc;
    }
    alphaline *a = calloc(1, sizeof *a);
    if (!a) return 0;
    a->dw = drawwork_ptr; a->color = color; a->color1 = color1; a->width = dWidth > 0 ? dWidth : 1;
    a->id = kwg_h_new(KT_ALPHALINE, a, alphaline_free_cb);
    if (!a->id) { free(a); return 0; }
    d->al[d->nal++] = a->id;
    return a->id;
}

static alphaline *get_al(drawwork *d, int p)
{
    alphaline *a = kwg_h_get(p, KT_ALPHALINE);
    return (d && a && a->dw == d->id) ? a : NULL;
}

KWG_API void KWG_DRAWWORK_AlphaLineWorkAddPoint(int drawwork_ptr, int p, double x, double y)
{
    KWG_GUARD;
    alphaline *a = get_al(kwg_h_get(drawwork_ptr, KT_DRAWWORK), p);
    if (!a || !isfinite(x) || !isfinite(y)) return;
    if (a->n == a->cap) {
        int nc = a->cap ? a->cap * 2 : 16;
        double *nx = realloc(a->x, sizeof(double) * nc);
        if (nx) a->x = nx;
        double *ny = realloc(a->y, sizeof(double) * nc);
        if (ny) a->y = ny;
        if (!nx || !ny) return;
        a->cap = nc;
    }
    a->x[a->n] = x; a->y[a->n] = y; a->n++;
}

KWG_API void KWG_DRAWWORK_PaintAlphaLine(int drawwork_ptr, void *hdc, int p)
{
    KWG_GUARD;
    drawwork *d = kwg_h_get(drawwork_ptr, KT_DRAWWORK);
    alphaline *a = get_al(d, p);
    kwg_map *m = d ? kwg_map_get(d->lastmap) : NULL;
    kwg_dispcond *dc = m ? kwg_dc_get(m->dc) : NULL;
    if (!a || !dc || dc->W <= 0 || dc->H <= 0 || !(dc->s > 0) || a->n < 1) return;
    canvas c = { calloc((size_t)dc->W * dc->H, sizeof(uint32_t)), dc->W, dc->H };   /* transparent */
    double *px = malloc(sizeof(double) * a->n), *py = malloc(sizeof(double) * a->n);
    if (c.px && px && py) {
        for (int i = 0; i < a->n; i++) {
            double x, y;
            kwg_dc_rotate(dc, a->x[i], a->y[i], &x, &y, 0);
            kwg_dc_to_pixel_f(dc, x, y, &px[i], &py[i]);
        }
        polyline(&c, px, py, a->n, 0, a->width, argb(a->color1, 128));
        /* 1-px outline along both edges of the band */
        double h = a->width / 2;
        for (int i = 0; i + 1 < a->n; i++) {
            double dx = px[i + 1] - px[i], dy = py[i + 1] - py[i], len = sqrt(dx * dx + dy * dy);
            if (len <= 0) continue;
            double nx = -dy / len * h, ny = dx / len * h;
            line(&c, px[i] + nx, py[i] + ny, px[i + 1] + nx, py[i + 1] + ny, 1, argb(a->color, 255));
            line(&c, px[i] - nx, py[i] - ny, px[i + 1] - nx, py[i + 1] - ny, 1, argb(a->color, 255));
        }
        blit(hdc, &c, 0, 0);
    }
    free(c.px); free(px); free(py);
}

KWG_API void KWG_DRAWWORK_DeleteAlphaLineWork(int drawwork_ptr, int p)
{
    KWG_GUARD;
    drawwork *d = kwg_h_get(drawwork_ptr, KT_DRAWWORK);
    if (!get_al(d, p)) return;
    for (int i = 0; i < d->nal; i++)
        if (d->al[i] == p) { memmove(&d->al[i], &d->al[i + 1], sizeof(int32_t) * (d->nal - i - 1)); d->nal--; break; }
    kwg_h_unref(p);
}

/* The HDCs of these two arrive as 32-bit ints truncated from 64-bit pointers (engine.md §0.2.4):
 * they cannot be used, so both are no-ops; MapControl draws these with System.Drawing. */
static int warned_font, warned_blt;

KWG_API void KWG_DRAW_FONT(int hdc, int x, int y, const char *fontname, int fontindex, int fontsize, double fontangle, int fontcolor)
{
    KWG_GUARD;
    kwg_warn_once(&warned_font, "KWG_DRAW_FONT: a 32-bit HDC cannot be used on 64-bit; nothing drawn");
}

KWG_API void KWGTransparentBlt2(int hdcDest, int nXOriginDest, int nYOriginDest, int nWidthDest, int nHeightDest,
                                int hdcSrc, int nXOriginSrc, int nYOriginSrc, int nWidthSrc, int nHeightSrc, int crTransparent)
{
    KWG_GUARD;
    kwg_warn_once(&warned_blt, "KWGTransparentBlt2: 32-bit HDCs cannot be used on 64-bit; nothing drawn");
}
