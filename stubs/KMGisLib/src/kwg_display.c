/*
 * kwg_display.c - KMGisLib stand-in: the display condition (KWG_DISPLAYCONDITION_*, engine.md §2.2),
 * the map view: frame in pixels, centre and scale (map units per pixel), rotation about a pivot,
 * pixel <-> map conversion (x right, y down from the top-left), full envelope, selection drawing.
 */
#include "kwg_internal.h"
#include <stdlib.h>
#include <math.h>

static void dc_free_cb(void *p)
{
    kwg_dispcond *dc = p;
    if (dc->proj) kwg_h_unref(dc->proj);
    if (dc->cs) kwg_h_unref(dc->cs);
    free(dc);
}

kwg_dispcond *kwg_dispcond_new(int32_t map)
{
    kwg_dispcond *dc = calloc(1, sizeof *dc);
    if (!dc) return NULL;
    dc->s = 1.0;
    dc->sel_color = 0xFFFF00;   /* cyan */
    dc->sel_width = 2;
    dc->dpi = 96;
    const char *e = getenv("KMGIS_DPI");
    double v;
    if (e && kwg_parse_double(e, &v) && v > 0) dc->dpi = v;
    dc->map = map;
    dc->id = kwg_h_new(KT_DISPCOND, dc, dc_free_cb);
    if (!dc->id) { free(dc); return NULL; }
    return dc;
}

kwg_dispcond *kwg_dc_get(int32_t id) { return kwg_h_get(id, KT_DISPCOND); }

static void dc_env(const kwg_dispcond *dc, double *minx, double *miny, double *maxx, double *maxy)
{
    if ((dc->W <= 0 || dc->H <= 0) && dc->env_pending) {
        *minx = dc->pminx; *miny = dc->pminy; *maxx = dc->pmaxx; *maxy = dc->pmaxy;
        return;
    }
    *minx = dc->cx - dc->W * dc->s / 2;
    *maxx = dc->cx + dc->W * dc->s / 2;
    *miny = dc->cy - dc->H * dc->s / 2;
    *maxy = dc->cy + dc->H * dc->s / 2;
}

static int dc_valid(const kwg_dispcond *dc) { return dc && dc->W > 0 && dc->H > 0 && dc->s > 0 && isfinite(dc->s); }

void kwg_dc_rotate(const kwg_dispcond *dc, double x, double y, double *ox, double *oy, int inverse)
{
    if (!dc || dc->angle % 360 == 0) { *ox = x; *oy = y; return; }
    double px = dc->has_ac ? dc->acx : dc->cx, py = dc->has_ac ? dc->acy : dc->cy;
    double th = dc->angle * M_PI / 180.0;
    if (inverse) th = -th;
    double c = cos(th), s = sin(th), dx = x - px, dy = y - py;
    *ox = px + dx * c - dy * s;
    *oy = py + dx * s + dy * c;
}

void kwg_dc_to_pixel_f(const kwg_dispcond *dc, double x, double y, double *px, double *py)
{
    double minx = dc->cx - dc->W * dc->s / 2, maxy = dc->cy + dc->H * dc->s / 2;
    *px = (x - minx) / dc->s;
    *py = (maxy - y) / dc->s;
}

/* scale that fits the box into the frame (0 if it cannot be computed) */
static double fit_scale(const kwg_dispcond *dc, double minx, double miny, double maxx, double maxy)
{
    double dx = fabs(maxx - minx), dy = fabs(maxy - miny);
    if (dc->W <= 0 || dc->H <= 0 || (dx == 0 && dy == 0)) return 0;
    double s1 = dx / dc->W, s2 = dy / dc->H;
    return s1 > s2 ? s1 : s2;
}

/* ---------------------------------------------------------------- exports */

KWG_API void KWG_DISPLAYCONDITION_SET_FRAME(int displaycondition_ptr, int width, int height)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (!dc) return;
    dc->W = width > 0 ? width : 0;
    dc->H = height > 0 ? height : 0;
    if (dc->env_pending && dc->W > 0 && dc->H > 0) {
        double s = fit_scale(dc, dc->pminx, dc->pminy, dc->pmaxx, dc->pmaxy);
        if (s > 0) dc->s = s;
        dc->env_pending = 0;
    }
}

KWG_API int KWG_DISPLAYCONDITION_GET_FRAME_WIDTH(int displaycondition_ptr)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    return dc ? dc->W : 0;
}

KWG_API int KWG_DISPLAYCONDITION_GET_FRAME_HEIGHT(int displaycondition_ptr)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    return dc ? dc->H : 0;
}

KWG_API void KWG_DISPLAYCONDITION_GET_FRAME_METER(int displaycondition_ptr, double *width, double *height)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (!dc || !width || !height) return;
    *width = dc->W / dc->dpi * 0.0254;
    *height = dc->H / dc->dpi * 0.0254;
}

KWG_API void KWG_DISPLAYCONDITION_SET_SMALLEST_PIXEL(int displaycondition_ptr, int width, int height)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (dc) { dc->min_px_w = width; dc->min_px_h = height; }
}

KWG_API int KWG_DISPLAYCONDITION_GET_SMALLEST_WIDTH_PIXEL(int displaycondition_ptr)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    return dc ? dc->min_px_w : 0;
}

KWG_API int KWG_DISPLAYCONDITION_GET_SMALLEST_HEIGHT_PIXEL(int displaycondition_ptr)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    return dc ? dc->min_px_h : 0;
}

KWG_API void KWG_DISPLAYCONDITION_SET_ENVLOPE(int displaycondition_ptr, double minx, double miny, double maxx, double maxy)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (!dc || !isfinite(minx) || !isfinite(miny) || !isfinite(maxx) || !isfinite(maxy)) return;
    double t;
    if (minx > maxx) { t = minx; minx = maxx; maxx = t; }
    if (miny > maxy) { t = miny; miny = maxy; maxy = t; }
    dc->cx = (minx + maxx) / 2;
    dc->cy = (miny + maxy) / 2;
    dc->view_set = 1;
    if (maxx - minx == 0 && maxy - miny == 0) return;     /* a single point: re-centre only */
    if (dc->W > 0 && dc->H > 0) {
        double s = fit_scale(dc, minx, miny, maxx, maxy);
        if (s > 0 && isfinite(s)) dc->s = s;
        dc->env_pending = 0;
    } else {
        dc->env_pending = 1;
        dc->pminx = minx; dc->pminy = miny; dc->pmaxx = maxx; dc->pmaxy = maxy;
    }
}

KWG_API void KWG_DISPLAYCONDITION_GET_ENVLOPE(int displaycondition_ptr, double *minx, double *miny, double *maxx, double *maxy)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (!dc || !minx || !miny || !maxx || !maxy) return;
    dc_env(dc, minx, miny, maxx, maxy);
}

KWG_API void KWG_DISPLAYCONDITION_MATH_SCALE(int displaycondition_ptr, double minx, double miny, double max, double maxy, double *scale)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (!dc || !scale) return;
    double s = fit_scale(dc, minx, miny, max, maxy);
    if (s > 0 && isfinite(s)) *scale = s;
}

KWG_API void KWG_DISPLAYCONDITION_SET_SCALE(int displaycondition_ptr, double scale)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (!dc || !(scale > 0) || !isfinite(scale)) return;
    dc->s = scale;
    dc->env_pending = 0;
    dc->view_set = 1;
}

KWG_API void KWG_DISPLAYCONDITION_GET_SCALE(int displaycondition_ptr, double *scale)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (dc && scale) *scale = dc->s;
}

KWG_API void KWG_DISPLAYCONDITION_GET_CENTER(int displaycondition_ptr, double *x, double *y)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (dc && x && y) { *x = dc->cx; *y = dc->cy; }
}

KWG_API void KWG_DISPLAYCONDITION_SET_CENTER(int displaycondition_ptr, double x, double y)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (!dc || !isfinite(x) || !isfinite(y)) return;
    if (dc->env_pending) {   /* keep the pending box size around the new centre */
        double hw = (dc->pmaxx - dc->pminx) / 2, hh = (dc->pmaxy - dc->pminy) / 2;
        dc->pminx = x - hw; dc->pmaxx = x + hw; dc->pminy = y - hh; dc->pmaxy = y + hh;
    }
    dc->cx = x; dc->cy = y;
    dc->view_set = 1;
}

KWG_API void KWG_DISPLAYCONDITION_GET_FULLENVLOPE(int displaycondition_ptr, double *minx, double *miny, double *maxx, double *maxy)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (!dc || !minx || !miny || !maxx || !maxy) return;
    kwg_map *m = kwg_map_get(dc->map);
    int any = 0;
    double A = 0, B = 0, C = 0, D = 0;
    for (int i = 0; m && i < m->nlayers; i++) {
        kwg_layer *L = kwg_layer_get(m->layers[i]);
        double a, b, c, d;
        if (!L || !kwg_layer_extent(L, &a, &b, &c, &d)) continue;
        if (!L->anglelock && dc->angle % 360 != 0) {
            double xs[4] = { a, c, c, a }, ys[4] = { b, b, d, d }, rx, ry;
            for (int k = 0; k < 4; k++) {
                kwg_dc_rotate(dc, xs[k], ys[k], &rx, &ry, 0);
                if (k == 0) { a = c = rx; b = d = ry; }
                else { if (rx < a) a = rx; if (rx > c) c = rx; if (ry < b) b = ry; if (ry > d) d = ry; }
            }
        }
        if (!any) { A = a; B = b; C = c; D = d; any = 1; }
        else { if (a < A) A = a; if (b < B) B = b; if (c > C) C = c; if (d > D) D = d; }
    }
    *minx = A; *miny = B; *maxx = C; *maxy = D;
}

KWG_API int KWG_DISPLAYCONDITION_PIXEL_TO_MAP(int displaycondition_ptr, int x1, int y1, double *x2, double *y2)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (!dc_valid(dc) || !x2 || !y2) return 0;
    double minx, miny, maxx, maxy;
    dc_env(dc, &minx, &miny, &maxx, &maxy);
    *x2 = minx + x1 * dc->s;
    *y2 = maxy - y1 * dc->s;
    return 1;
}

KWG_API int KWG_DISPLAYCONDITION_MAP_TO_PIXEL(int displaycondition_ptr, double x1, double y1, int *x2, int *y2)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (!dc_valid(dc) || !x2 || !y2 || !isfinite(x1) || !isfinite(y1)) return 0;
    double px, py;
    kwg_dc_to_pixel_f(dc, x1, y1, &px, &py);
    const double lim = 1073741824.0;
    px = px > lim ? lim : px < -lim ? -lim : px;
    py = py > lim ? lim : py < -lim ? -lim : py;
    *x2 = (int)lround(px);
    *y2 = (int)lround(py);
    return 1;
}

KWG_API void KWG_DISPLAYCONDITION_SET_ANGLE(int displaycondition_ptr, int angle)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (dc) dc->angle = angle;
}

KWG_API int KWG_DISPLAYCONDITION_GET_ANGLE(int displaycondition_ptr)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    return dc ? dc->angle : 0;
}

KWG_API void KWG_DISPLAYCONDITION_SET_ANGLECENTER(int displaycondition_ptr, double x, double y)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (dc && isfinite(x) && isfinite(y)) { dc->acx = x; dc->acy = y; dc->has_ac = 1; }
}

KWG_API void KWG_DISPLAYCONDITION_GET_ANGLECENTER(int displaycondition_ptr, double *x, double *y)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (!dc || !x || !y) return;
    *x = dc->has_ac ? dc->acx : dc->cx;
    *y = dc->has_ac ? dc->acy : dc->cy;
}

KWG_API void KWG_DISPLAYCONDITION_CLEAR_ANGLECENTER(int displaycondition_ptr)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (dc) dc->has_ac = 0;
}

KWG_API void KWG_DISPLAYCONDITION_GET_DISPLAYPOINT(int displaycondition_ptr, double x1, double y1, double *x2, double *y2, int projection_ptr, int anglelock)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (!dc || !x2 || !y2) return;
    double x = x1, y = y1;
    if (projection_ptr && !kwg_projection_apply(projection_ptr, dc->cs, 0, &x, &y)) return;
    if (!anglelock) kwg_dc_rotate(dc, x, y, &x, &y, 0);
    *x2 = x; *y2 = y;
}

KWG_API void KWG_DISPLAYCONDITION_GET_MAP_POINT(int displaycondition_ptr, double x1, double y1, double *x2, double *y2, int projection_ptr, int anglelock)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (!dc || !x2 || !y2) return;
    double x = x1, y = y1;
    if (!anglelock) kwg_dc_rotate(dc, x, y, &x, &y, 1);
    if (projection_ptr && !kwg_projection_apply(projection_ptr, dc->cs, 1, &x, &y)) return;
    *x2 = x; *y2 = y;
}

/* non-transfer stores: the display condition takes its own reference */
static void dc_store(int32_t *slot, int32_t id, int tag)
{
    if (id && !kwg_h_get(id, tag)) return;
    if (id) kwg_h_ref(id);
    if (*slot) kwg_h_unref(*slot);
    *slot = id;
}

KWG_API void KWG_DISPLAYCONDITION_SET_PROJECTION(int displaycondition_ptr, int projection_ptr)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (dc) dc_store(&dc->proj, projection_ptr, KT_PROJECTION);
}

KWG_API int KWG_DISPLAYCONDITION_GET_PROJECTION(int displaycondition_ptr)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    return (dc && kwg_h_tag(dc->proj)) ? dc->proj : 0;
}

KWG_API void KWG_DISPLAYCONDITION_SET_COORDINATESYSTEM(int displaycondition_ptr, int coordinatesystem_ptr)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (dc) dc_store(&dc->cs, coordinatesystem_ptr, KT_COORDSYS);
}

KWG_API int KWG_DISPLAYCONDITION_GET_COORDINATESYSTEM(int displaycondition_ptr)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    return (dc && kwg_h_tag(dc->cs)) ? dc->cs : 0;
}

KWG_API void KWG_DISPLAYCONDITION_SET_SELECTION_COLOR(int displaycondition_ptr, int color)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (dc) dc->sel_color = color & 0xFFFFFF;
}

KWG_API int KWG_DISPLAYCONDITION_GET_SELECTION_COLOR(int displaycondition_ptr)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    return dc ? dc->sel_color : 0;
}

KWG_API void KWG_DISPLAYCONDITION_SET_SELECTION_LINE_WIDTH(int displaycondition_ptr, int width)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (dc) dc->sel_width = width;
}

KWG_API int KWG_DISPLAYCONDITION_GET_SELECTION_LINE_WIDTH(int displaycondition_ptr)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    return dc ? dc->sel_width : 0;
}

KWG_API int KWG_DISPLAYCONDITION_GET_LABEL_DODGE(int displaycondition_ptr)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    return (dc && dc->label_dodge) ? 1 : 0;
}

KWG_API int KWG_DISPLAYCONDITION_GET_LABEL_OPENDODGE(int displaycondition_ptr)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (!dc) return 0;
    dc->label_dodge = 1;
    return 1;
}

KWG_API int KWG_DISPLAYCONDITION_GET_LABEL_CLOSEDODGE(int displaycondition_ptr)
{
    KWG_GUARD;
    kwg_dispcond *dc = kwg_dc_get(displaycondition_ptr);
    if (!dc) return 0;
    dc->label_dodge = 0;
    return 1;
}
