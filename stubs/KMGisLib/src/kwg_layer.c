/*
 * kwg_layer.c - KMGisLib stand-in: layer objects and the backend dispatch; the exports
 * KWG_LAYER_* (engine.md §2.3) and the common KWG_FEATURELAYER_* properties and reads (§2.4).
 */
#include "kwg_internal.h"
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <math.h>
#include <stdio.h>

static void layer_free_cb(void *p)
{
    kwg_layer *L = p;
    if (L->ops && L->ops->close) L->ops->close(L);
    if (L->render) kwg_h_unref(L->render);
    if (L->label) kwg_h_unref(L->label);
    if (L->projection) kwg_h_unref(L->projection);
    if (L->spatial_index) kwg_h_unref(L->spatial_index);
    if (L->data_index) kwg_h_unref(L->data_index);
    free(L->fields); free(L->sel); free(L->name); free(L->caption);
    free(L);
}

static char *base_caption(const char *name)
{
    const char *b = name ? name : "";
    const char *s = strrchr(b, '/'); if (s) b = s + 1;
    s = strrchr(b, '\\'); if (s) b = s + 1;
    char *c = strdup(b);
    if (!c) return NULL;
    char *dot = strrchr(c, '.');
    if (dot && dot != c) *dot = 0;
    return c;
}

kwg_layer *kwg_layer_new(int kind, int fc_type, int geom_type, const char *name, const char *caption,
                         const kwg_backend_ops *ops, void *be)
{
    KWG_GUARD;
    kwg_layer *L = calloc(1, sizeof *L);
    if (!L) return NULL;
    L->kind = kind; L->fc_type = fc_type; L->geom_type = geom_type;
    L->name = kwg_strdup(name);
    L->caption = caption ? kwg_strdup(caption) : base_caption(name);
    L->visible = 1; L->label_field = -1; L->selectable = 1;
    L->ops = ops; L->be = be;
    L->id = kwg_h_new(KT_LAYER, L, layer_free_cb);
    if (!L->id) { L->ops = NULL; layer_free_cb(L); return NULL; }
    if (kind == LT_FEATURE) {
        L->render = kwg_render_new_default();
        L->label = kwg_label_new();
    }
    return L;
}

int kwg_layer_add_field(kwg_layer *L, const char *name, int type, int width, int decimals, char letter)
{
    if (!L) return 0;
    kwg_field *f = realloc(L->fields, sizeof(kwg_field) * (L->nfields + 1));
    if (!f) return 0;
    L->fields = f;
    kwg_field *d = &f[L->nfields++];
    memset(d, 0, sizeof *d);
    snprintf(d->name, sizeof d->name, "%s", name ? name : "");
    d->type = type; d->width = width; d->decimals = decimals; d->letter = letter;
    return 1;
}

kwg_layer *kwg_layer_get(int32_t id) { return kwg_h_get(id, KT_LAYER); }

kwg_layer *kwg_featurelayer_get(int32_t id)
{
    kwg_layer *L = kwg_h_get(id, KT_LAYER);
    return (L && L->kind == LT_FEATURE) ? L : NULL;
}

int kwg_layer_count(kwg_layer *L)
{
    if (!L || !L->ops || !L->ops->count) return 0;
    int n = L->ops->count(L);
    return n > 0 ? n : 0;
}

int kwg_layer_is_deleted(kwg_layer *L, int i)
{
    if (!L || !L->ops || !L->ops->is_deleted) return 0;
    return L->ops->is_deleted(L, i) ? 1 : 0;
}

kwg_geom *kwg_layer_read_geom(kwg_layer *L, int i)
{
    if (!L || !L->ops || !L->ops->read_geom || i < 0 || i >= kwg_layer_count(L)) return NULL;
    kwg_geom *g = L->ops->read_geom(L, i);
    if (g) kwg_geom_bound(g);
    return g;
}

kwg_row *kwg_layer_read_row(kwg_layer *L, int i)
{
    if (!L || !L->ops || !L->ops->read_row || i < 0 || i >= kwg_layer_count(L)) return NULL;
    return L->ops->read_row(L, i);
}

int kwg_layer_extent(kwg_layer *L, double *minx, double *miny, double *maxx, double *maxy)
{
    if (!L) return 0;
    if (L->ops && L->ops->extent && L->ops->extent(L, minx, miny, maxx, maxy)) return 1;
    int n = kwg_layer_count(L), any = 0;
    double a = 0, b = 0, c = 0, d = 0;
    for (int i = 0; i < n; i++) {
        if (kwg_layer_is_deleted(L, i)) continue;
        kwg_geom *g = kwg_layer_read_geom(L, i);
        if (g && g->npts > 0) {
            if (!any) { a = g->minx; b = g->miny; c = g->maxx; d = g->maxy; any = 1; }
            else {
                if (g->minx < a) a = g->minx;
                if (g->miny < b) b = g->miny;
                if (g->maxx > c) c = g->maxx;
                if (g->maxy > d) d = g->maxy;
            }
        }
        kwg_geom_free(g);
    }
    *minx = a; *miny = b; *maxx = c; *maxy = d;
    return any;
}

int kwg_layer_find_field(kwg_layer *L, const char *name)
{
    if (!L || !name) return -1;
    for (int i = 0; i < L->nfields; i++)
        if (strcasecmp(L->fields[i].name, name) == 0) return i;
    return -1;
}

/* ---------------------------------------------------------------- KWG_LAYER_* */

KWG_API void KWG_LAYER_DELETE(int layer_ptr)
{
    KWG_GUARD;
    if (kwg_layer_get(layer_ptr)) kwg_h_unref(layer_ptr);
}

KWG_API int KWG_LAYER_GET_TYPE(int layer_ptr)
{
    KWG_GUARD;
    kwg_layer *L = kwg_layer_get(layer_ptr);
    return L ? L->kind : LT_NONE;
}

KWG_API void KWG_LAYER_GET_NAME(int layer_ptr, char *layer_name)
{
    KWG_GUARD;
    kwg_layer *L = kwg_layer_get(layer_ptr);
    if (L) kwg_outstr(layer_name, L->name);
}

KWG_API void KWG_LAYER_GET_CAPTION(int layer_ptr, char *layer_caption)
{
    KWG_GUARD;
    kwg_layer *L = kwg_layer_get(layer_ptr);
    if (L) kwg_outstr(layer_caption, L->caption);
}

KWG_API void KWG_LAYER_SET_CAPTION(int layer_ptr, const char *layer_caption)
{
    KWG_GUARD;
    kwg_layer *L = kwg_layer_get(layer_ptr);
    if (!L) return;
    char *c = kwg_strdup(layer_caption);
    if (c) { free(L->caption); L->caption = c; }
}

KWG_API void KWG_LAYER_SET_VISIBLE(int layer_ptr, int visible)
{
    KWG_GUARD;
    kwg_layer *L = kwg_layer_get(layer_ptr);
    if (L) L->visible = visible ? 1 : 0;
}

KWG_API int KWG_LAYER_GET_VISIBLE(int layer_ptr)
{
    KWG_GUARD;
    kwg_layer *L = kwg_layer_get(layer_ptr);
    return L ? (L->visible ? 1 : 0) : 0;
}

KWG_API void KWG_LAYER_SET_MINSCALE(int layer_ptr, double scale)
{
    KWG_GUARD;
    kwg_layer *L = kwg_layer_get(layer_ptr);
    if (L && isfinite(scale) && scale >= 0) L->min_scale = scale;
}

KWG_API void KWG_LAYER_GET_MINSCALE(int layer_ptr, double *scale)
{
    KWG_GUARD;
    kwg_layer *L = kwg_layer_get(layer_ptr);
    if (L && scale) *scale = L->min_scale;
}

KWG_API void KWG_LAYER_SET_MAXSCALE(int layer_ptr, double scale)
{
    KWG_GUARD;
    kwg_layer *L = kwg_layer_get(layer_ptr);
    if (L && isfinite(scale) && scale >= 0) L->max_scale = scale;
}

KWG_API void KWG_LAYER_GET_MAXSCALE(int layer_ptr, double *scale)
{
    KWG_GUARD;
    kwg_layer *L = kwg_layer_get(layer_ptr);
    if (L && scale) *scale = L->max_scale;
}

KWG_API void KWG_LAYER_SET_LAYERAUTO(int layer_ptr, int b)
{
    KWG_GUARD;
    kwg_layer *L = kwg_layer_get(layer_ptr);
    if (L) L->layer_auto = b ? 1 : 0;
}

KWG_API int KWG_LAYER_GET_LAYERAUTO(int layer_ptr)
{
    KWG_GUARD;
    kwg_layer *L = kwg_layer_get(layer_ptr);
    return L ? (L->layer_auto ? 1 : 0) : 0;
}

KWG_API int KWG_LAYER_GET_MAP(int layer_ptr)
{
    KWG_GUARD;
    kwg_layer *L = kwg_layer_get(layer_ptr);
    if (!L || !kwg_map_get(L->map)) return 0;
    return L->map;
}

/* ---------------------------------------------------------------- KWG_FEATURELAYER_* properties */

#define FL_GET(expr, neutral) KWG_GUARD; kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr); return L ? (expr) : (neutral)

KWG_API int KWG_FEATURELAYER_GET_TYPE(int featurelayer_ptr) { FL_GET(L->fc_type, 0); }
KWG_API int KWG_FEATURELAYER_GET_GEOMETRYTYPE(int featurelayer_ptr) { FL_GET(L->geom_type, 0); }
KWG_API int KWG_FEATURELAYER_GET_LABELINDEX(int featurelayer_ptr) { FL_GET(L->label_field, -1); }
KWG_API int KWG_FEATURELAYER_GET_LABELCACHE(int featurelayer_ptr) { FL_GET(L->label, 0); }
KWG_API int KWG_FEATURELAYER_GET_FIELD_COUNT(int featurelayer_ptr) { FL_GET(L->nfields, 0); }
KWG_API int KWG_FEATURELAYER_GET_GEOMETRY_COUNT(int featurelayer_ptr) { FL_GET(kwg_layer_count(L), 0); }
KWG_API int KWG_FEATURELAYER_IS_EDIT(int featurelayer_ptr) { FL_GET(L->is_edit ? 1 : 0, 0); }
KWG_API int KWG_FEATURELAYER_GET_ANGLELOCK(int featurelayer_ptr) { FL_GET(L->anglelock ? 1 : 0, 0); }
KWG_API int KWG_FEATURELAYER_GET_SELECTABLE(int featurelayer_ptr) { FL_GET(L->selectable ? 1 : 0, 0); }
KWG_API int KWG_FEATURELAYER_GET_SELECTION_COUNT(int featurelayer_ptr) { FL_GET(L->nsel, 0); }
KWG_API int KWG_FEATURELAYER_GET_RENDER(int featurelayer_ptr) { FL_GET(kwg_h_tag(L->render) ? L->render : 0, 0); }
KWG_API int KWG_FEATURELAYER_GET_PROJECTION(int featurelayer_ptr) { FL_GET(kwg_h_tag(L->projection) ? L->projection : 0, 0); }
KWG_API int KWG_FEATURELAYER_GET_SPATIAL_INDEX_ENGINE(int featurelayer_ptr) { FL_GET(kwg_h_tag(L->spatial_index) ? L->spatial_index : 0, 0); }
KWG_API int KWG_FEATURELAYER_DATA_INDEX_ENGINE(int featurelayer_ptr) { FL_GET(kwg_h_tag(L->data_index) ? L->data_index : 0, 0); }

KWG_API void KWG_FEATURELAYER_SET_LABELINDEX(int featurelayer_ptr, int index)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (L) L->label_field = index;
}

KWG_API int KWG_FEATURELAYER_GET_FIELD_TYPE(int featurelayer_ptr, int nfield)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    return (L && nfield >= 0 && nfield < L->nfields) ? L->fields[nfield].type : FT_NOTTYPE;
}

KWG_API int KWG_FEATURELAYER_GET_FIELD_DECIMAL(int featurelayer_ptr, int nfield)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    return (L && nfield >= 0 && nfield < L->nfields) ? L->fields[nfield].decimals : 0;
}

KWG_API int KWG_FEATURELAYER_GET_FIELD_NAME(int featurelayer_ptr, int nfield, char *field_name)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (!L || nfield < 0 || nfield >= L->nfields) return 0;
    kwg_outstr(field_name, L->fields[nfield].name);
    return 1;
}

KWG_API int KWG_FEATURELAYER_GET_DATAROW(int featurelayer_ptr, int nrow)
{
    KWG_GUARD;
    return kwg_row_register(kwg_layer_read_row(kwg_featurelayer_get(featurelayer_ptr), nrow));
}

KWG_API int KWG_FEATURELAYER_GET_GEOMETRY(int featurelayer_ptr, int ngeometry)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    kwg_geom *g = kwg_layer_read_geom(L, ngeometry);
    if (g && kwg_layer_is_deleted(L, ngeometry)) kwg_geom_clear(g);
    kwg_geom_polygon_open(g);
    return kwg_geom_register(g);
}

KWG_API void KWG_FEATURELAYER_GET_ENVLOPE(int featurelayer_ptr, double *minx, double *miny, double *maxx, double *maxy)
{
    KWG_GUARD;
    kwg_layer *L = kwg_layer_get(featurelayer_ptr);
    if (!L || !minx || !miny || !maxx || !maxy) return;
    double a = 0, b = 0, c = 0, d = 0;
    kwg_layer_extent(L, &a, &b, &c, &d);
    *minx = a; *miny = b; *maxx = c; *maxy = d;
}

/* non-transfer store: the layer takes its own reference */
static void store_ref(int32_t *slot, int32_t id, int tag)
{
    if (id && !kwg_h_get(id, tag)) return;
    if (id) kwg_h_ref(id);
    if (*slot) kwg_h_unref(*slot);
    *slot = id;
}

KWG_API void KWG_FEATURELAYER_SET_PROJECTION(int featurelayer_ptr, int projection_ptr)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (L) store_ref(&L->projection, projection_ptr, KT_PROJECTION);
}

KWG_API void KWG_FEATURELAYER_SET_SPATIAL_INDEX_ENGINE(int featurelayer_ptr, int p_spatial_index_engine)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (L) store_ref(&L->spatial_index, p_spatial_index_engine, KT_SPATIALINDEX);
}

KWG_API void KWG_FEATURELAYER_SET_DATA_INDEX_ENGINE(int featurelayer_ptr, int p_drv)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (L) store_ref(&L->data_index, p_drv, KT_DATAINDEX);
}

/* transfer: the layer takes over the caller's reference and frees its previous render */
KWG_API void KWG_FEATURELAYER_SET_RENDER(int featurelayer_ptr, int render_ptr)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (!L || !kwg_h_get(render_ptr, KT_RENDER) || render_ptr == L->render) return;
    if (L->render) kwg_h_unref(L->render);
    L->render = render_ptr;
}

KWG_API void KWG_FEATURELAYER_SET_ANGLELOCK(int featurelayer_ptr, int anglelock)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (L) L->anglelock = anglelock ? 1 : 0;
}

KWG_API void KWG_FEATURELAYER_SET_SELECTABLE(int featurelayer_ptr, int selectable)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (L) L->selectable = selectable ? 1 : 0;
}

KWG_API void KWG_FEATURELAYER_SET_LABEL_MINSCALE(int featurelayer_ptr, double scale)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (L && isfinite(scale) && scale >= 0) L->label_min = scale;
}

KWG_API void KWG_FEATURELAYER_GET_LABEL_MINSCALE(int featurelayer_ptr, double *scale)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (L && scale) *scale = L->label_min;
}

KWG_API void KWG_FEATURELAYER_SET_LABEL_MAXSCALE(int featurelayer_ptr, double scale)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (L && isfinite(scale) && scale >= 0) L->label_max = scale;
}

KWG_API void KWG_FEATURELAYER_GET_LABEL_MAXSCALE(int featurelayer_ptr, double *scale)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (L && scale) *scale = L->label_max;
}

KWG_API void KWG_FEATURELAYER_SET_SELECTION(int featurelayer_ptr, const int *list_id, int count)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (!L) return;
    if (count < 0) count = 0;
    int32_t *s = NULL;
    if (count > 0 && list_id) {
        s = malloc(sizeof(int32_t) * count);
        if (!s) return;
        memcpy(s, list_id, sizeof(int32_t) * count);
    } else count = 0;
    free(L->sel);
    L->sel = s; L->nsel = count;
}
