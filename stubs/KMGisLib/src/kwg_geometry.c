/*
 * kwg_geometry.c - KMGisLib stand-in: geometry objects (KWG_GEOMETRY_*, engine.md §2.8) and the
 * internal geometry helpers (copy, bound, append, polygon ring closing, opening and orientation).
 */
#include "kwg_internal.h"
#include <stdlib.h>
#include <string.h>
#include <math.h>

static int geom_reserve(kwg_geom *g, int npts)
{
    size_t n = sizeof(double) * (npts ? npts : 1);
    double *x = realloc(g->x, n);
    if (x) g->x = x;
    double *y = realloc(g->y, n);
    if (y) g->y = y;
    double *z = realloc(g->z, n);
    if (z) g->z = z;
    return x && y && z;
}

kwg_geom *kwg_geom_new(int type, int nseg, const int32_t *counts)
{
    if (nseg < 0) return NULL;
    kwg_geom *g = calloc(1, sizeof *g);
    if (!g) return NULL;
    g->type = type;
    g->seg_start = calloc(nseg ? nseg : 1, sizeof(int));
    g->seg_count = calloc(nseg ? nseg : 1, sizeof(int));
    int total = 0;
    for (int i = 0; i < nseg; i++) {
        int c = counts ? counts[i] : 0;
        if (c < 0) c = 0;
        g->seg_start[i] = total;
        g->seg_count[i] = c;
        total += c;
    }
    g->nseg = nseg;
    g->npts = total;
    if (!g->seg_start || !g->seg_count || !geom_reserve(g, total)) { kwg_geom_free(g); return NULL; }
    memset(g->x, 0, sizeof(double) * (total ? total : 1));
    memset(g->y, 0, sizeof(double) * (total ? total : 1));
    memset(g->z, 0, sizeof(double) * (total ? total : 1));
    return g;
}

kwg_geom *kwg_geom_copy(const kwg_geom *s)
{
    if (!s) return NULL;
    kwg_geom *g = kwg_geom_new(s->type, s->nseg, NULL);
    if (!g) return NULL;
    memcpy(g->seg_start, s->seg_start, sizeof(int) * s->nseg);
    memcpy(g->seg_count, s->seg_count, sizeof(int) * s->nseg);
    g->npts = s->npts;
    if (!geom_reserve(g, s->npts)) { kwg_geom_free(g); return NULL; }
    memcpy(g->x, s->x, sizeof(double) * s->npts);
    memcpy(g->y, s->y, sizeof(double) * s->npts);
    memcpy(g->z, s->z, sizeof(double) * s->npts);
    g->minx = s->minx; g->miny = s->miny; g->maxx = s->maxx; g->maxy = s->maxy;
    return g;
}

void kwg_geom_free(kwg_geom *g)
{
    if (!g) return;
    free(g->seg_start); free(g->seg_count); free(g->x); free(g->y); free(g->z);
    free(g);
}

void kwg_geom_clear(kwg_geom *g)
{
    if (!g) return;
    g->nseg = 0; g->npts = 0;
    g->minx = g->miny = g->maxx = g->maxy = 0;
}

void kwg_geom_bound(kwg_geom *g)
{
    if (!g) return;
    if (g->npts == 0) { g->minx = g->miny = g->maxx = g->maxy = 0; return; }
    g->minx = g->maxx = g->x[0];
    g->miny = g->maxy = g->y[0];
    for (int i = 1; i < g->npts; i++) {
        if (g->x[i] < g->minx) g->minx = g->x[i];
        if (g->x[i] > g->maxx) g->maxx = g->x[i];
        if (g->y[i] < g->miny) g->miny = g->y[i];
        if (g->y[i] > g->maxy) g->maxy = g->y[i];
    }
}

int kwg_geom_append(kwg_geom *g, double x, double y, double z)
{
    if (!g) return 0;
    if (g->nseg == 0) {
        int *a = realloc(g->seg_start, sizeof(int)), *b = realloc(g->seg_count, sizeof(int));
        if (a) g->seg_start = a;
        if (b) g->seg_count = b;
        if (!a || !b) return 0;
        g->nseg = 1; g->seg_start[0] = g->npts; g->seg_count[0] = 0;
    }
    if (!geom_reserve(g, g->npts + 1)) return 0;
    g->x[g->npts] = x; g->y[g->npts] = y; g->z[g->npts] = z;
    g->npts++;
    g->seg_count[g->nseg - 1]++;
    return 1;
}

static void geom_free_cb(void *p) { kwg_geom_free(p); }

int32_t kwg_geom_register(kwg_geom *g)
{
    if (!g) return 0;
    int32_t id = kwg_h_new(KT_GEOMETRY, g, geom_free_cb);
    if (!id) { kwg_geom_free(g); return 0; }
    g->id = id;
    return id;
}

kwg_geom *kwg_geom_get(int32_t id) { return kwg_h_get(id, KT_GEOMETRY); }

/* ring area (shoelace, positive counter-clockwise) over points [s, s+n) */
static double ring_area(const kwg_geom *g, int s, int n)
{
    double a = 0;
    for (int i = 0; i < n; i++) {
        int j = (i + 1) % n;
        a += g->x[s + i] * g->y[s + j] - g->x[s + j] * g->y[s + i];
    }
    return a / 2;
}

static int point_in_ring(const kwg_geom *g, int s, int n, double px, double py)
{
    int in = 0;
    for (int i = 0, j = n - 1; i < n; j = i++) {
        double xi = g->x[s + i], yi = g->y[s + i], xj = g->x[s + j], yj = g->y[s + j];
        if (((yi > py) != (yj > py)) && (px < (xj - xi) * (py - yi) / (yj - yi) + xi)) in = !in;
    }
    return in;
}

void kwg_geom_polygon_normalize(kwg_geom *g)
{
    if (!g || kwg_shpt_base(g->type) != 5 || g->nseg == 0) return;
    /* 1. close rings: rebuild the point arrays with a closing vertex where missing */
    int extra = 0;
    for (int k = 0; k < g->nseg; k++) {
        int s = g->seg_start[k], n = g->seg_count[k];
        if (n > 0 && (g->x[s] != g->x[s + n - 1] || g->y[s] != g->y[s + n - 1])) extra++;
    }
    if (extra) {
        int total = g->npts + extra;
        double *x = malloc(sizeof(double) * total), *y = malloc(sizeof(double) * total), *z = malloc(sizeof(double) * total);
        if (!x || !y || !z) { free(x); free(y); free(z); return; }
        int p = 0;
        for (int k = 0; k < g->nseg; k++) {
            int s = g->seg_start[k], n = g->seg_count[k];
            g->seg_start[k] = p;
            for (int i = 0; i < n; i++, p++) { x[p] = g->x[s + i]; y[p] = g->y[s + i]; z[p] = g->z[s + i]; }
            if (n > 0 && (g->x[s] != g->x[s + n - 1] || g->y[s] != g->y[s + n - 1])) {
                x[p] = g->x[s]; y[p] = g->y[s]; z[p] = g->z[s]; p++;
                g->seg_count[k] = n + 1;
            }
        }
        free(g->x); free(g->y); free(g->z);
        g->x = x; g->y = y; g->z = z; g->npts = total;
    }
    /* 2. orientation: a ring inside an odd number of other rings is a hole (counter-clockwise),
     *    the others are outer rings (clockwise) */
    for (int k = 0; k < g->nseg; k++) {
        int s = g->seg_start[k], n = g->seg_count[k];
        if (n < 3) continue;
        int depth = 0;
        for (int m = 0; m < g->nseg; m++) {
            if (m == k || g->seg_count[m] < 3) continue;
            /* test a vertex of ring k that is not on ring m's boundary: use the first vertex */
            if (point_in_ring(g, g->seg_start[m], g->seg_count[m], g->x[s], g->y[s])) depth++;
        }
        int hole = depth & 1;
        double a = ring_area(g, s, n);
        int ccw = a > 0;
        if ((hole && !ccw) || (!hole && ccw)) {
            for (int i = 0, j = n - 1; i < j; i++, j--) {
                double t;
                t = g->x[s + i]; g->x[s + i] = g->x[s + j]; g->x[s + j] = t;
                t = g->y[s + i]; g->y[s + i] = g->y[s + j]; g->y[s + j] = t;
                t = g->z[s + i]; g->z[s + i] = g->z[s + j]; g->z[s + j] = t;
            }
        }
    }
    kwg_geom_bound(g);
}

/* rings as the program keeps them: without the vertex that repeats the first (in place) */
void kwg_geom_polygon_open(kwg_geom *g)
{
    if (!g || kwg_shpt_base(g->type) != 5) return;
    int p = 0;
    for (int k = 0; k < g->nseg; k++) {
        int s = g->seg_start[k], n = g->seg_count[k];
        if (n > 1 && g->x[s] == g->x[s + n - 1] && g->y[s] == g->y[s + n - 1]) n--;
        memmove(g->x + p, g->x + s, sizeof(double) * n);
        memmove(g->y + p, g->y + s, sizeof(double) * n);
        memmove(g->z + p, g->z + s, sizeof(double) * n);
        g->seg_start[k] = p; g->seg_count[k] = n; p += n;
    }
    g->npts = p;
}

/* ---------------------------------------------------------------- exports */

KWG_API int KWG_GEOMETRY_CREATE(int geometry_type, int segment_count, const int *segment_pointcount)
{
    KWG_GUARD;
    if (segment_count < 0 || (segment_count > 0 && !segment_pointcount)) return 0;
    return kwg_geom_register(kwg_geom_new(geometry_type, segment_count, segment_pointcount));
}

KWG_API void KWG_GEOMETRY_DELETE(int geometry_ptr)
{
    KWG_GUARD;
    if (kwg_geom_get(geometry_ptr)) kwg_h_unref(geometry_ptr);
}

KWG_API void KWG_GEOMETRY_CLEAR(int geometry_ptr)
{
    KWG_GUARD;
    kwg_geom_clear(kwg_geom_get(geometry_ptr));
}

KWG_API int KWG_GEOMETRY_GET_TYPE(int geometry_ptr)
{
    KWG_GUARD;
    kwg_geom *g = kwg_geom_get(geometry_ptr);
    return g ? g->type : 0;
}

#define BOUND_GETTER(NAME, FIELD) \
KWG_API void NAME(int geometry_ptr, double *v) \
{ KWG_GUARD; kwg_geom *g = kwg_geom_get(geometry_ptr); if (g && v) *v = g->FIELD; }
BOUND_GETTER(KWG_GEOMETRY_GET_MINX, minx)
BOUND_GETTER(KWG_GEOMETRY_GET_MINY, miny)
BOUND_GETTER(KWG_GEOMETRY_GET_MAXX, maxx)
BOUND_GETTER(KWG_GEOMETRY_GET_MAXY, maxy)

KWG_API int KWG_GEOMETRY_GET_SEGMENT_COUNT(int geometry_ptr)
{
    KWG_GUARD;
    kwg_geom *g = kwg_geom_get(geometry_ptr);
    return g ? g->nseg : 0;
}

KWG_API int KWG_GEOMETRY_GET_POINT_COUNT(int geometry_ptr)
{
    KWG_GUARD;
    kwg_geom *g = kwg_geom_get(geometry_ptr);
    return g ? g->npts : 0;
}

KWG_API int KWG_GEOMETRY_GET_SEGMENT_POINT_COUNT(int geometry_ptr, int nsegment)
{
    KWG_GUARD;
    kwg_geom *g = kwg_geom_get(geometry_ptr);
    return (g && nsegment >= 0 && nsegment < g->nseg) ? g->seg_count[nsegment] : 0;
}

/* flat index of (segment, point), or -1 */
static int seg_index(const kwg_geom *g, int seg, int pt)
{
    if (!g || seg < 0 || seg >= g->nseg || pt < 0 || pt >= g->seg_count[seg]) return -1;
    return g->seg_start[seg] + pt;
}

static double *coord_array(kwg_geom *g, int axis) { return axis == 0 ? g->x : axis == 1 ? g->y : g->z; }

static void get_flat(int h, int i, double *v, int axis)
{
    KWG_GUARD;
    kwg_geom *g = kwg_geom_get(h);
    if (g && v && i >= 0 && i < g->npts) *v = coord_array(g, axis)[i];
}
static void get_seg(int h, int s, int i, double *v, int axis)
{
    KWG_GUARD;
    kwg_geom *g = kwg_geom_get(h);
    int k = seg_index(g, s, i);
    if (k >= 0 && v) *v = coord_array(g, axis)[k];
}
static int set_flat(int h, int i, double v, int axis)
{
    KWG_GUARD;
    kwg_geom *g = kwg_geom_get(h);
    if (!g || i < 0 || i >= g->npts) return 0;
    coord_array(g, axis)[i] = v;
    return 1;
}
static int set_seg(int h, int s, int i, double v, int axis)
{
    KWG_GUARD;
    kwg_geom *g = kwg_geom_get(h);
    int k = seg_index(g, s, i);
    if (k < 0) return 0;
    coord_array(g, axis)[k] = v;
    return 1;
}

KWG_API void KWG_GEOMETRY_GET_POINTX(int g, int n, double *x) { get_flat(g, n, x, 0); }
KWG_API void KWG_GEOMETRY_GET_POINTY(int g, int n, double *y) { get_flat(g, n, y, 1); }
KWG_API void KWG_GEOMETRY_GET_POINTZ(int g, int n, double *z) { get_flat(g, n, z, 2); }
KWG_API void KWG_GEOMETRY_GET_SEGMENT_POINTX(int g, int s, int n, double *x) { get_seg(g, s, n, x, 0); }
KWG_API void KWG_GEOMETRY_GET_SEGMENT_POINTY(int g, int s, int n, double *y) { get_seg(g, s, n, y, 1); }
KWG_API void KWG_GEOMETRY_GET_SEGMENT_POINTZ(int g, int s, int n, double *z) { get_seg(g, s, n, z, 2); }
KWG_API int KWG_GEOMETRY_SET_POINTX(int g, int n, double x) { return set_flat(g, n, x, 0); }
KWG_API int KWG_GEOMETRY_SET_POINTY(int g, int n, double y) { return set_flat(g, n, y, 1); }
KWG_API int KWG_GEOMETRY_SET_POINTZ(int g, int n, double z) { return set_flat(g, n, z, 2); }
KWG_API int KWG_GEOMETRY_SET_SEGMENT_POINTX(int g, int s, int n, double x) { return set_seg(g, s, n, x, 0); }
KWG_API int KWG_GEOMETRY_SET_SEGMENT_POINTY(int g, int s, int n, double y) { return set_seg(g, s, n, y, 1); }
KWG_API int KWG_GEOMETRY_SET_SEGMENT_POINTZ(int g, int s, int n, double z) { return set_seg(g, s, n, z, 2); }

KWG_API void KWG_GEOMETRY_MATH_BOUND(int geometry_ptr)
{
    KWG_GUARD;
    kwg_geom_bound(kwg_geom_get(geometry_ptr));
}
