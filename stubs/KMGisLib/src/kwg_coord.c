/*
 * kwg_coord.c - KMGisLib stand-in: coordinate systems, Gauss/TM projections via PROJ, geodesic
 * distance, TransCoord (engine.md §2.14, §3) and the core hook kwg_projection_apply.
 *
 * A coordinate system is an ellipsoid {type, a, f}: 1 Beijing 1954 (Krassovsky), 2 Xi'an 1980
 * (IAG-75), 3 WGS 84, 4 custom (CREATE_CUSTOM; f > 1 is taken as 1/f), 5 Korean TM (Bessel 1841).
 * A Gauss projection holds zone rules only; the ellipsoid comes from the coordinate system passed
 * at call time. Transverse Mercator through PROJ (+proj=tmerc, one cached PJ per ellipsoid and
 * zone), k0 = 1, angles in decimal degrees, X = easting, Y = northing. Codes:
 *   1 Gauss3: zone n = floor((lon + 1.5) / 3), CM = 3n;  2 Gauss6: n = floor(lon / 6) + 1, CM = 6n - 3;
 *     latitude of origin 0, false easting 500 000 m (with has_zone: + n * 1 000 000), false northing 0.
 *     Inverse with has_zone: n = floor(X / 1e6); without: the CM of the last forward call (else 0).
 *   3..6 Korean belts West 125E, Mid 127E, East 129E, East Sea 131E (Korean 1985 belts, EPSG 2098,
 *     2097, 2096, 5167): latitude of origin 38N, false easting 200 000 m, false northing 500 000 m.
 *   CREATE_CUSTOM(type, line): CM = line exactly, latitude of origin 0, false easting 500 000 m.
 * GET_DISTANCE: geodesic on WGS 84 (PROJ geodesic.h); the arguments are taken in the callers'
 * order x1 = lon1, y1 = lat1, x2 = lon2, y2 = lat2 (§3.4).
 * TransCoord: the parameter-file format is unknown and none is invented; CREATE returns 0.
 */
#include "kwg_internal.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>
#include <proj.h>
#include <geodesic.h>

/* ---------------------------------------------------------------- coordinate systems */

enum { CS_BEIJING54 = 1, CS_XIAN80 = 2, CS_WGS84 = 3, CS_CUSTOM = 4, CS_KOREANTM = 5 };

typedef struct { int held; int type; double a, f; char *name; } coordsys;

static void coordsys_free_cb(void *p)
{
    coordsys *c = p;
    free(c->name); free(c);
}

static int32_t coordsys_new(int type, const char *name, double a, double f)
{
    coordsys *c = calloc(1, sizeof *c);
    if (!c) return 0;
    c->type = type; c->a = a; c->f = f; c->name = kwg_strdup(name);
    int32_t id = kwg_h_new(KT_COORDSYS, c, coordsys_free_cb);
    if (!id) coordsys_free_cb(c);
    return id;
}

KWG_API int KWG_COORDINATESYSTEM_CREATE_DEFINED(int nCoordinateSystemType)
{
    KWG_GUARD;
    switch (nCoordinateSystemType) {
    case CS_BEIJING54: return coordsys_new(CS_BEIJING54, "Beijing 1954", 6378245.0, 1 / 298.3);
    case CS_XIAN80:    return coordsys_new(CS_XIAN80, "Xian 1980", 6378140.0, 1 / 298.257);
    case CS_WGS84:     return coordsys_new(CS_WGS84, "WGS 84", 6378137.0, 1 / 298.257223563);
    case CS_KOREANTM:  return coordsys_new(CS_KOREANTM, "Korean TM (Bessel 1841)", 6377397.155, 1 / 299.1528128);
    default:           return 0;      /* Null, Custom (needs CREATE_CUSTOM) and unknown codes */
    }
}

KWG_API int KWG_COORDINATESYSTEM_CREATE_CUSTOM(const char *name, double a, double f)
{
    KWG_GUARD;
    if (!isfinite(a) || a <= 0 || !isfinite(f) || f < 0) return 0;
    if (f > 1) f = 1 / f;                 /* inverse flattening given */
    if (f >= 1) return 0;
    return coordsys_new(CS_CUSTOM, name, a, f);
}

KWG_API void KWG_COORDINATESYSTEM_DELETE(int coordinatesystem_ptr)
{
    KWG_GUARD;
    if (kwg_h_get(coordinatesystem_ptr, KT_COORDSYS)) kwg_h_unref(coordinatesystem_ptr);
}

KWG_API int KWG_COORDINATESYSTEM_GET_TYPE(int coordinatesystem_ptr)
{
    KWG_GUARD;
    coordsys *c = kwg_h_get(coordinatesystem_ptr, KT_COORDSYS);
    return c ? c->type : 0;
}

KWG_API void KWG_COORDINATESYSTEM_GET_A(int coordinatesystem_ptr, double *a)
{
    KWG_GUARD;
    coordsys *c = kwg_h_get(coordinatesystem_ptr, KT_COORDSYS);
    if (c && a) *a = c->a;
}

KWG_API void KWG_COORDINATESYSTEM_GET_F(int coordinatesystem_ptr, double *f)
{
    KWG_GUARD;
    coordsys *c = kwg_h_get(coordinatesystem_ptr, KT_COORDSYS);
    if (c && f) *f = c->f;
}

/* declared (lat1, lng1, lat2, lng2); every caller passes x = longitude first (§3.4) */
KWG_API void KWG_COORDINATESYSTEM_GET_DISTANCE(double lat1, double lng1, double lat2, double lng2, double *distance)
{
    KWG_GUARD;
    double lon1 = lat1, la1 = lng1, lon2 = lat2, la2 = lng2;
    if (!distance || !isfinite(lon1) || !isfinite(la1) || !isfinite(lon2) || !isfinite(la2) ||
        fabs(la1) > 90 || fabs(la2) > 90) return;
    struct geod_geodesic g;
    double s12 = NAN;
    geod_init(&g, 6378137.0, 1 / 298.257223563);
    geod_inverse(&g, la1, lon1, la2, lon2, &s12, NULL, NULL);
    if (isfinite(s12)) *distance = s12;
}

/* ---------------------------------------------------------------- projections */

enum { GP_GAUSS3 = 1, GP_GAUSS6 = 2, GP_KOREA_WEST = 3, GP_KOREA_MID = 4, GP_KOREA_EAST = 5, GP_KOREA_EASTSEA = 6 };

typedef struct {
    int held;
    int type;                      /* GaussProjectionType code */
    int has_zone;
    int custom;                    /* CREATE_CUSTOM: fixed CM */
    double cm;                     /* fixed CM (custom, Korean belts) */
    double last_cm; int have_last; /* CM of the last forward call (zoned types) */
} gaussproj;

static void gaussproj_free_cb(void *p) { free(p); }

static int32_t gaussproj_new(int type, int has_zone, int custom, double cm)
{
    gaussproj *g = calloc(1, sizeof *g);
    if (!g) return 0;
    g->type = type; g->has_zone = has_zone ? 1 : 0; g->custom = custom; g->cm = cm;
    int32_t id = kwg_h_new(KT_PROJECTION, g, gaussproj_free_cb);
    if (!id) free(g);
    return id;
}

KWG_API int KWG_GAUSSPROJECTION_CREATE_STANDARD(int gaussprojection_type, int  has_zone)
{
    KWG_GUARD;
    static const double korea_cm[] = { 125, 127, 129, 131 };
    switch (gaussprojection_type) {
    case GP_GAUSS3: case GP_GAUSS6:
        return gaussproj_new(gaussprojection_type, has_zone, 0, 0);
    case GP_KOREA_WEST: case GP_KOREA_MID: case GP_KOREA_EAST: case GP_KOREA_EASTSEA:
        return gaussproj_new(gaussprojection_type, 0, 0, korea_cm[gaussprojection_type - GP_KOREA_WEST]);
    default:
        return 0;
    }
}

KWG_API int KWG_GAUSSPROJECTION_CREATE_CUSTOM(int gaussprojection_type, double line)
{
    KWG_GUARD;
    if (!isfinite(line) || fabs(line) > 360) return 0;
    return gaussproj_new(gaussprojection_type, 0, 1, line);
}

KWG_API int KWG_GAUSSPROJECTION_GET_TYPE(int projection_ptr)
{
    KWG_GUARD;
    gaussproj *g = kwg_h_get(projection_ptr, KT_PROJECTION);
    return g ? g->type : 0;
}

KWG_API int KWG_PROJECTION_GET_TYPE(int projection_ptr)
{
    KWG_GUARD;
    return kwg_h_get(projection_ptr, KT_PROJECTION) ? 1 : 0;     /* 1 = Gauss */
}

KWG_API void KWG_PROJECTION_DELETE(int projection_ptr)
{
    KWG_GUARD;
    if (kwg_h_get(projection_ptr, KT_PROJECTION)) kwg_h_unref(projection_ptr);
}

/* one TM conversion per ellipsoid and zone, kept in a small cache (used under the global lock) */
typedef struct { double a, f, lat0, cm, fe, fn; PJ *P; } tm_entry;
#define TM_CACHE 16
static tm_entry g_tm[TM_CACHE];
static int g_tm_next;
static PJ_CONTEXT *g_ctx;

static PJ *tm_get(double a, double f, double lat0, double cm, double fe, double fn)
{
    for (int i = 0; i < TM_CACHE; i++)
        if (g_tm[i].P && g_tm[i].a == a && g_tm[i].f == f && g_tm[i].lat0 == lat0 && g_tm[i].cm == cm &&
            g_tm[i].fe == fe && g_tm[i].fn == fn) return g_tm[i].P;
    if (!g_ctx && !(g_ctx = proj_context_create())) return NULL;
    char def[256];
    snprintf(def, sizeof def, "+proj=tmerc +lat_0=%.12g +lon_0=%.12g +k=1 +x_0=%.3f +y_0=%.3f +a=%.4f +f=%.17g +units=m +no_defs",
             lat0, cm, fe, fn, a, f);
    PJ *P = proj_create(g_ctx, def);
    if (!P) return NULL;
    tm_entry *e = &g_tm[g_tm_next];
    g_tm_next = (g_tm_next + 1) % TM_CACHE;
    if (e->P) proj_destroy(e->P);
    e->a = a; e->f = f; e->lat0 = lat0; e->cm = cm; e->fe = fe; e->fn = fn; e->P = P;
    return P;
}

/* lon/lat (degrees) <-> X easting / Y northing (metres); 1 on success */
static int gauss_apply(gaussproj *g, const coordsys *c, int inverse, double *x, double *y)
{
    double a = c ? c->a : 6378137.0, f = c ? c->f : 1 / 298.257223563;
    double lat0 = 0, fe = 500000, fn = 0, cm, prefix = 0;
    if (!isfinite(*x) || !isfinite(*y)) return 0;
    if (g->type >= GP_KOREA_WEST && g->type <= GP_KOREA_EASTSEA && !g->custom) {
        lat0 = 38; fe = 200000; fn = 500000; cm = g->cm;
    } else if (g->custom) {
        cm = g->cm;
    } else if (!inverse) {
        double n = g->type == GP_GAUSS3 ? floor((*x + 1.5) / 3) : floor(*x / 6) + 1;
        cm = g->type == GP_GAUSS3 ? 3 * n : 6 * n - 3;
        if (g->has_zone) prefix = n * 1e6;
        g->last_cm = cm; g->have_last = 1;
    } else if (g->has_zone) {
        double n = floor(*x / 1e6);
        prefix = n * 1e6;
        cm = g->type == GP_GAUSS3 ? 3 * n : 6 * n - 3;
    } else {
        cm = g->have_last ? g->last_cm : 0;
    }
    PJ *P = tm_get(a, f, lat0, cm, fe, fn);
    if (!P) return 0;
    PJ_COORD in, out;
    if (!inverse) in = proj_coord(proj_torad(*x), proj_torad(*y), 0, 0);
    else in = proj_coord(*x - prefix, *y, 0, 0);
    proj_errno_reset(P);
    out = proj_trans(P, inverse ? PJ_INV : PJ_FWD, in);
    if (proj_errno(P) || !isfinite(out.xy.x) || !isfinite(out.xy.y)) return 0;
    if (!inverse) { *x = out.xy.x + prefix; *y = out.xy.y; }
    else { *x = proj_todeg(out.lp.lam); *y = proj_todeg(out.lp.phi); }
    return 1;
}

KWG_API void KWG_PROJECTION_CAL(int projection_ptr, int coordinatesystem_ptr, double longitude, double latitude, double *X, double *Y)
{
    KWG_GUARD;
    gaussproj *g = kwg_h_get(projection_ptr, KT_PROJECTION);
    coordsys *c = kwg_h_get(coordinatesystem_ptr, KT_COORDSYS);
    double x = longitude, y = latitude;
    if (!g || !c || !X || !Y || !gauss_apply(g, c, 0, &x, &y)) return;
    *X = x; *Y = y;
}

KWG_API void KWG_PROJECTION_INVCAL(int projection_ptr, int coordinatesystem_ptr, double X, double Y, double *longitude, double *latitude)
{
    KWG_GUARD;
    gaussproj *g = kwg_h_get(projection_ptr, KT_PROJECTION);
    coordsys *c = kwg_h_get(coordinatesystem_ptr, KT_COORDSYS);
    double x = X, y = Y;
    if (!g || !c || !longitude || !latitude || !gauss_apply(g, c, 1, &x, &y)) return;
    *longitude = x; *latitude = y;
}

/* ---------------------------------------------------------------- TransCoord */

/* the parameter-file format is unknown: no format is invented, the file never loads (§3.5) */
KWG_API int KWG_TRANSCOORD_CREATE(const char *name)
{
    KWG_GUARD;
    return 0;
}

KWG_API void KWG_TRANSCOORD_DELETE(int transcoord_ptr)
{
    KWG_GUARD;
    if (kwg_h_get(transcoord_ptr, KT_TRANSCOORD)) kwg_h_unref(transcoord_ptr);
}

KWG_API int  KWG_TRANS_POINT(int transcoord_ptr, double x1, double y1, double *x2, double *y2)
{
    KWG_GUARD;
    return 0;                      /* no TransCoord object can exist */
}


/* ---------------------------------------------------------------- core hook (kwg_internal.h) */

/* cs 0 = WGS 84; a stale or wrong cs fails */
int kwg_projection_apply(int32_t proj, int32_t cs, int inverse, double *x, double *y)
{
    KWG_GUARD;
    gaussproj *g = kwg_h_get(proj, KT_PROJECTION);
    coordsys *c = cs ? kwg_h_get(cs, KT_COORDSYS) : NULL;
    if (!g || (cs && !c) || !x || !y) return 0;
    double px = *x, py = *y;
    if (!gauss_apply(g, c, inverse, &px, &py)) return 0;
    *x = px; *y = py;
    return 1;
}
