/*
 * kwg_edit.c - KMGisLib stand-in: the edit session and feature writes of a feature layer,
 * dispatched to its backend (engine.md §2.4): begin, save (keeps edit mode), stop (ends it),
 * add / update / delete features, append a vertex (GPS track logging), compress.
 */
#include "kwg_internal.h"
#include <stdlib.h>

KWG_API int KWG_FEATURELAYER_EDIT_BEGIN(int featurelayer_ptr)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (!L) return 0;
    if (L->is_edit) return 1;
    if (!L->ops || !L->ops->begin_edit || !L->ops->begin_edit(L)) return 0;
    L->is_edit = 1;
    return 1;
}

KWG_API int KWG_FEATURELAYER_EDIT_SAVE(int featurelayer_ptr)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (!L || !L->is_edit) return 0;
    if (L->ops && L->ops->save && !L->ops->save(L)) return 0;
    return 1;                                     /* edit mode is kept (decision §6.3) */
}

/* Write-through design: edits are on the data already, so stop(save = FALSE) cannot undo them;
 * it only leaves edit mode. A memory layer stays in edit mode. */
KWG_API int KWG_FEATURELAYER_EDIT_STOP(int featurelayer_ptr, int save)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (!L) return 0;
    int ok = 1;
    if (save && L->is_edit && L->ops && L->ops->save) ok = L->ops->save(L) ? 1 : 0;
    if (!L->always_edit) L->is_edit = 0;
    return ok;
}

KWG_API int KWG_FEATURELAYER_COMPRESS(int featurelayer_ptr)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (!L) return 0;
    if (!L->ops || !L->ops->pack) return 1;
    int ok = L->ops->pack(L) ? 1 : 0;
    if (ok && L->nsel) { free(L->sel); L->sel = NULL; L->nsel = 0; }   /* ids were renumbered */
    return ok;
}

/* a copy of the caller's geometry ready for the backend: polygons closed and in shapefile order */
static kwg_geom *prepare_geom(kwg_layer *L, int32_t geo_ptr, int *bad)
{
    *bad = 0;
    if (!geo_ptr) return NULL;
    kwg_geom *src = kwg_geom_get(geo_ptr);
    if (!src) { *bad = 1; return NULL; }
    kwg_geom *g = kwg_geom_copy(src);
    if (!g) { *bad = 1; return NULL; }
    if (g->nseg == 0 || g->npts == 0) { kwg_geom_clear(g); g->type = 0; }
    else if (g->type == 0) g->type = L->geom_type;
    kwg_geom_polygon_normalize(g);
    kwg_geom_bound(g);
    return g;
}

KWG_API int KWG_FEATURELAYER_ADD_FEATURE(int featurelayer_ptr, int row_ptr, int geo_ptr)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (!L || !L->is_edit || !L->ops || !L->ops->add) return -1;
    if (L->maxrecs > 0 && kwg_layer_count(L) >= L->maxrecs) return -1;
    kwg_row *row = NULL;
    if (row_ptr) {
        kwg_row *r = kwg_row_get(row_ptr);
        if (!r) return -1;
        row = kwg_row_new(L->nfields);
        if (!row) return -1;
        for (int i = 0; i < L->nfields && i < r->ncells; i++) kwg_row_set(row, i, r->cells[i]);
    }
    int bad;
    kwg_geom *g = prepare_geom(L, geo_ptr, &bad);
    if (bad) { kwg_row_free(row); return -1; }
    int idx = L->ops->add(L, row, g);
    return idx >= 0 ? idx : -1;
}

KWG_API int KWG_FEATURELAYER_UPDATE_DATAROW(int featurelayer_ptr, int nrow, int row_ptr)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    kwg_row *r = kwg_row_get(row_ptr);
    if (!L || !r || !L->is_edit || !L->ops || !L->ops->update_row) return 0;
    if (nrow < 0 || nrow >= kwg_layer_count(L)) return 0;
    kwg_row *row = kwg_row_new(L->nfields);
    if (!row) return 0;
    for (int i = 0; i < L->nfields && i < r->ncells; i++) kwg_row_set(row, i, r->cells[i]);
    return L->ops->update_row(L, nrow, row) ? 1 : 0;
}

KWG_API int KWG_FEATURELAYER_UPDATE_GEOMETRY(int featurelayer_ptr, int ngeometry, int geometry_ptr)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (!L || !L->is_edit || !L->ops || !L->ops->update_geom) return 0;
    if (ngeometry < 0 || ngeometry >= kwg_layer_count(L)) return 0;
    int bad;
    kwg_geom *g = prepare_geom(L, geometry_ptr, &bad);
    if (bad) return 0;
    return L->ops->update_geom(L, ngeometry, g) ? 1 : 0;
}

KWG_API int KWG_FEATURELAYER_DELETE_FEATURE(int featurelayer_ptr, int nfeature)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (!L || !L->is_edit || !L->ops || !L->ops->del) return 0;
    if (nfeature < 0 || nfeature >= kwg_layer_count(L)) return 0;
    return L->ops->del(L, nfeature) ? 1 : 0;
}

/* Append a vertex to the last part of feature n (polygons: before the closing vertex). */
KWG_API int KWG_FEATURELAYER_ADD_POINT(int featurelayer_ptr, int n, double x, double y, double z)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (!L || !L->is_edit || !L->ops || !L->ops->update_geom || kwg_layer_is_deleted(L, n)) return 0;
    kwg_geom *g = kwg_layer_read_geom(L, n);
    if (!g) return 0;
    if (g->type == 0) g->type = L->geom_type;
    int base = kwg_shpt_base(g->type);
    if (!kwg_shpt_has_z(g->type)) z = 0;
    int ok;
    if (base == 5 && g->nseg > 0 && g->seg_count[g->nseg - 1] >= 2) {
        /* insert before the closing vertex */
        int last = g->seg_start[g->nseg - 1] + g->seg_count[g->nseg - 1] - 1;
        double cx = g->x[last], cy = g->y[last], cz = g->z[last];
        g->x[last] = x; g->y[last] = y; g->z[last] = z;
        ok = kwg_geom_append(g, cx, cy, cz);
    } else if (base == 8) {
        /* multipoint: one segment per point */
        int *ss = realloc(g->seg_start, sizeof(int) * (g->nseg + 1));
        if (ss) g->seg_start = ss;
        int *sc = realloc(g->seg_count, sizeof(int) * (g->nseg + 1));
        if (sc) g->seg_count = sc;
        ok = 0;
        if (ss && sc) {
            g->seg_start[g->nseg] = g->npts; g->seg_count[g->nseg] = 0; g->nseg++;
            ok = kwg_geom_append(g, x, y, z);
        }
    } else if (base == 1) {
        ok = g->npts == 0 && kwg_geom_append(g, x, y, z);   /* a point holds one vertex */
    } else {
        ok = kwg_geom_append(g, x, y, z);
    }
    if (!ok) { kwg_geom_free(g); return 0; }
    kwg_geom_bound(g);
    return L->ops->update_geom(L, n, g) ? 1 : 0;
}
