/*
 * be_ogr.c - KMGisLib stand-in: the OGR layer backend (DXF drawings, or any other vector source,
 * through GDAL/OGR, read-only) and KRaster open (engine.md §2.5).
 * An OGR layer reads the features of the source's first layer once at open (feature index =
 * read order) and closes the source; it cannot be edited. KRaster: .kvr and .cdi have no
 * documented format and fail; other rasters GDAL reads give a layer with their extent (not drawn).
 */
#include "kwg_internal.h"
#include <gdal.h>
#include <ogr_api.h>
#include <cpl_error.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { int n; kwg_geom **g; kwg_row **r; } ogr_be;

static void gdal_init(void)
{
    static int done;
    if (!done) { GDALAllRegister(); done = 1; }
}

/* ---------------------------------------------------------------- OGR geometry -> kwg_geom */

/* parts of one kind, gathered from a (multi/collection) geometry */
typedef struct {
    int kind;                 /* 'P' points, 'L' lines, 'A' area rings; 0 = none yet */
    int nseg, cseg; int32_t *cnt;
    int npts, cpts; double *x, *y, *z;
    int z3;
} collector;

static int col_point(collector *c, double x, double y, double z)
{
    if (c->npts == c->cpts) {
        int n = c->cpts ? c->cpts * 2 : 64;
        double *a = realloc(c->x, sizeof(double) * n); if (!a) return 0; c->x = a;
        a = realloc(c->y, sizeof(double) * n); if (!a) return 0; c->y = a;
        a = realloc(c->z, sizeof(double) * n); if (!a) return 0; c->z = a;
        c->cpts = n;
    }
    c->x[c->npts] = x; c->y[c->npts] = y; c->z[c->npts] = z; c->npts++;
    return 1;
}

static int col_part(collector *c, OGRGeometryH g)
{
    int n = OGR_G_GetPointCount(g);
    if (n <= 0) return 1;
    if (c->nseg == c->cseg) {
        int m = c->cseg ? c->cseg * 2 : 8;
        int32_t *a = realloc(c->cnt, sizeof(int32_t) * m); if (!a) return 0;
        c->cnt = a; c->cseg = m;
    }
    for (int i = 0; i < n; i++) {
        double x = 0, y = 0, z = 0;
        OGR_G_GetPoint(g, i, &x, &y, &z);
        if (!col_point(c, x, y, z)) return 0;
    }
    c->cnt[c->nseg++] = n;
    return 1;
}

static void collect(collector *c, OGRGeometryH g)
{
    if (!g || OGR_G_IsEmpty(g)) return;
    OGRwkbGeometryType t = OGR_G_GetGeometryType(g);
    if (OGR_GT_IsNonLinear(t)) {                  /* arcs, curves: their linear approximation */
        OGRGeometryH lin = OGR_G_GetLinearGeometry(g, 0, NULL);
        if (lin && !OGR_GT_IsNonLinear(OGR_G_GetGeometryType(lin))) collect(c, lin);
        if (lin) OGR_G_DestroyGeometry(lin);
        return;
    }
    int kind;
    switch (wkbFlatten(t)) {
    case wkbPoint: kind = 'P'; break;
    case wkbLineString: kind = 'L'; break;
    case wkbPolygon: case wkbTriangle: kind = 'A'; break;
    case wkbMultiPoint: case wkbMultiLineString: case wkbMultiPolygon:
    case wkbGeometryCollection: case wkbPolyhedralSurface: case wkbTIN:
        for (int i = 0; i < OGR_G_GetGeometryCount(g); i++) collect(c, OGR_G_GetGeometryRef(g, i));
        return;
    default: return;
    }
    if (c->kind && c->kind != kind) return;      /* a mixed collection keeps its first kind */
    c->kind = kind;
    if (OGR_G_Is3D(g)) c->z3 = 1;
    if (kind == 'A')
        for (int i = 0; i < OGR_G_GetGeometryCount(g); i++) col_part(c, OGR_G_GetGeometryRef(g, i));
    else
        col_part(c, g);
}

static kwg_geom *from_ogr(OGRGeometryH g)
{
    collector c;
    memset(&c, 0, sizeof c);
    collect(&c, g);
    kwg_geom *r;
    if (!c.kind || !c.nseg) r = kwg_geom_new(0, 0, NULL);
    else {
        int type = c.kind == 'L' ? 3 : c.kind == 'A' ? 5 :
                   (c.nseg == 1 && wkbFlatten(OGR_G_GetGeometryType(g)) == wkbPoint) ? 1 : 8;
        if (c.z3) type += 10;
        r = kwg_geom_new(type, c.nseg, c.cnt);
        if (r)
            for (int i = 0; i < r->npts && i < c.npts; i++) { r->x[i] = c.x[i]; r->y[i] = c.y[i]; r->z[i] = c.z[i]; }
    }
    free(c.cnt); free(c.x); free(c.y); free(c.z);
    return r;
}

/* ---------------------------------------------------------------- backend ops */

static ogr_be *OB(kwg_layer *L) { return (ogr_be *)L->be; }

static int o_count(kwg_layer *L) { return OB(L)->n; }

static kwg_geom *o_read_geom(kwg_layer *L, int i)
{
    ogr_be *b = OB(L);
    if (i < 0 || i >= b->n) return NULL;
    return b->g[i] ? kwg_geom_copy(b->g[i]) : kwg_geom_new(0, 0, NULL);
}

static kwg_row *o_read_row(kwg_layer *L, int i)
{
    ogr_be *b = OB(L);
    if (i < 0 || i >= b->n) return NULL;
    return b->r[i] ? kwg_row_copy(b->r[i]) : kwg_row_new(L->nfields);
}

static void o_close(kwg_layer *L)
{
    ogr_be *b = OB(L);
    if (!b) return;
    for (int i = 0; i < b->n; i++) { kwg_geom_free(b->g[i]); kwg_row_free(b->r[i]); }
    free(b->g); free(b->r); free(b);
    L->be = NULL;
}

/* no begin_edit: EDIT_BEGIN fails and the layer stays read-only */
static const kwg_backend_ops ogr_ops = {
    .name = "ogr",
    .count = o_count, .read_geom = o_read_geom, .read_row = o_read_row, .close = o_close,
};

/* path without its extension (the layer name, engine.md §2.3); malloc'd */
static char *strip_ext(const char *p)
{
    char *s = kwg_strdup(p);
    char *dot = s ? strrchr(s, '.') : NULL, *slash = s ? strrchr(s, '/') : NULL;
    if (dot && (!slash || dot > slash)) *dot = 0;
    return s;
}

/* edit is ignored: OGR layers are read-only */
KWG_API int KWG_OGRLAYER_OPEN(const char *ogr_name, int edit)
{
    KWG_GUARD;
    char *path = kwg_path_normalize(ogr_name);
    if (!path) return 0;
    gdal_init();
    CPLPushErrorHandler(CPLQuietErrorHandler);
    GDALDatasetH ds = GDALOpenEx(path, GDAL_OF_VECTOR | GDAL_OF_READONLY, NULL, NULL, NULL);
    CPLPopErrorHandler();
    OGRLayerH lay = ds && GDALDatasetGetLayerCount(ds) > 0 ? GDALDatasetGetLayer(ds, 0) : NULL;
    ogr_be *b = lay ? calloc(1, sizeof *b) : NULL;
    if (!b) { if (ds) GDALClose(ds); free(path); return 0; }
    OGRFeatureDefnH defn = OGR_L_GetLayerDefn(lay);
    int nf = OGR_FD_GetFieldCount(defn), cap = 0, ok = 1, type = 0;
    OGRwkbGeometryType lt = OGR_L_GetGeomType(lay);
    OGR_L_ResetReading(lay);
    OGRFeatureH f;
    while (ok && (f = OGR_L_GetNextFeature(lay)) != NULL) {
        if (b->n == cap) {
            cap = cap ? cap * 2 : 64;
            kwg_geom **g = realloc(b->g, sizeof *g * cap); if (g) b->g = g;
            kwg_row **r = realloc(b->r, sizeof *r * cap); if (r) b->r = r;
            ok = g && r;
        }
        if (ok) {
            kwg_geom *g = from_ogr(OGR_F_GetGeometryRef(f));
            kwg_row *r = kwg_row_new(nf);
            for (int k = 0; r && k < nf; k++)
                if (OGR_F_IsFieldSetAndNotNull(f, k)) kwg_row_set(r, k, OGR_F_GetFieldAsString(f, k));
            b->g[b->n] = g; b->r[b->n] = r; b->n++;
            if (!type && g && g->nseg) type = g->type;
        }
        OGR_F_Destroy(f);
    }
    /* the layer's own type when it has one; a mixed layer (DXF) takes its first geometry's */
    switch (wkbFlatten(lt)) {
    case wkbPoint: type = wkbHasZ(lt) ? 11 : 1; break;
    case wkbMultiPoint: type = wkbHasZ(lt) ? 18 : 8; break;
    case wkbLineString: case wkbMultiLineString: type = wkbHasZ(lt) ? 13 : 3; break;
    case wkbPolygon: case wkbMultiPolygon: type = wkbHasZ(lt) ? 15 : 5; break;
    default: break;
    }
    char *name = strip_ext(path);
    kwg_layer *L = ok ? kwg_layer_new(LT_FEATURE, FC_OGR, type, name, NULL, &ogr_ops, b) : NULL;
    if (L) {
        for (int k = 0; k < nf; k++) {
            OGRFieldDefnH fd = OGR_FD_GetFieldDefn(defn, k);
            int t = FT_STRING; char letter = 'C';
            switch (OGR_Fld_GetType(fd)) {
            case OFTInteger: case OFTInteger64: t = FT_INT; letter = 'N'; break;
            case OFTReal: t = FT_DOUBLE; letter = 'F'; break;
            case OFTDate: case OFTDateTime: t = FT_DATE; letter = 'D'; break;
            default: break;
            }
            kwg_layer_add_field(L, OGR_Fld_GetNameRef(fd), t, OGR_Fld_GetWidth(fd), OGR_Fld_GetPrecision(fd), letter);
        }
    } else {
        for (int i = 0; i < b->n; i++) { kwg_geom_free(b->g[i]); kwg_row_free(b->r[i]); }
        free(b->g); free(b->r); free(b);
    }
    GDALClose(ds);
    free(name); free(path);
    return L ? L->id : 0;
}

/* ---------------------------------------------------------------- KRaster */

typedef struct { double minx, miny, maxx, maxy; } raster_be;

static int r_extent(kwg_layer *L, double *minx, double *miny, double *maxx, double *maxy)
{
    raster_be *b = L->be;
    *minx = b->minx; *miny = b->miny; *maxx = b->maxx; *maxy = b->maxy;
    return 1;
}

static void r_close(kwg_layer *L) { free(L->be); L->be = NULL; }

static const kwg_backend_ops raster_ops = { .name = "raster", .extent = r_extent, .close = r_close };

KWG_API int KWG_KRASTER_OPEN(const char *kraster_name)
{
    KWG_GUARD;
    static int warned;
    char *path = kwg_path_normalize(kraster_name);
    if (!path) return 0;
    const char *dot = strrchr(path, '.');
    if (dot && (!strcasecmp(dot, ".kvr") || !strcasecmp(dot, ".cdi"))) {
        kwg_warn_once(&warned, "KRaster .kvr/.cdi files are not supported (no documented format)");
        free(path);
        return 0;
    }
    gdal_init();
    CPLPushErrorHandler(CPLQuietErrorHandler);
    GDALDatasetH ds = GDALOpenEx(path, GDAL_OF_RASTER | GDAL_OF_READONLY, NULL, NULL, NULL);
    CPLPopErrorHandler();
    raster_be *b = ds ? calloc(1, sizeof *b) : NULL;
    if (!b) { if (ds) GDALClose(ds); free(path); return 0; }
    double gt[6] = { 0, 1, 0, 0, 0, -1 };
    if (GDALGetGeoTransform(ds, gt) != CE_None) { gt[0] = 0; gt[1] = 1; gt[2] = 0; gt[3] = 0; gt[4] = 0; gt[5] = -1; }
    double w = GDALGetRasterXSize(ds), h = GDALGetRasterYSize(ds);
    double cx[4] = { 0, w, 0, w }, cy[4] = { 0, 0, h, h };
    for (int i = 0; i < 4; i++) {
        double x = gt[0] + cx[i] * gt[1] + cy[i] * gt[2], y = gt[3] + cx[i] * gt[4] + cy[i] * gt[5];
        if (i == 0 || x < b->minx) b->minx = x;
        if (i == 0 || x > b->maxx) b->maxx = x;
        if (i == 0 || y < b->miny) b->miny = y;
        if (i == 0 || y > b->maxy) b->maxy = y;
    }
    GDALClose(ds);
    char *name = strip_ext(path);
    kwg_layer *L = kwg_layer_new(LT_KRASTER, FC_NOTTYPE, 0, name, NULL, &raster_ops, b);
    if (!L) free(b);
    free(name); free(path);
    return L ? L->id : 0;
}
