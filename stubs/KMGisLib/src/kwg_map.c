/*
 * kwg_map.c - KMGisLib stand-in: the map object (KWG_MAP_*, engine.md §2.1): name, its own display
 * condition and the ordered list of layer references (index 0 is drawn first, at the bottom).
 */
#include "kwg_internal.h"
#include <stdlib.h>
#include <string.h>


kwg_map *kwg_map_get(int32_t id) { return kwg_h_get(id, KT_MAP); }

static void map_free_cb(void *p)
{
    kwg_map *m = p;
    for (int i = 0; i < m->nlayers; i++) {
        kwg_layer *L = kwg_layer_get(m->layers[i]);
        if (L && L->map == m->id) L->map = 0;
        kwg_h_unref(m->layers[i]);
    }
    kwg_dispcond *dc = kwg_dc_get(m->dc);
    if (dc) dc->map = 0;
    if (m->dc) kwg_h_unref(m->dc);
    free(m->layers); free(m->name); free(m);
}

KWG_API int KWG_MAP_CREATE(const char *map_name)
{
    KWG_GUARD;
    kwg_map *m = calloc(1, sizeof *m);
    if (!m) return 0;
    m->name = kwg_strdup(map_name);
    m->id = kwg_h_new(KT_MAP, m, map_free_cb);
    if (!m->id) { free(m->name); free(m); return 0; }
    kwg_dispcond *dc = kwg_dispcond_new(m->id);
    m->dc = dc ? dc->id : 0;
    return m->id;
}

KWG_API void KWG_MAP_DELETE(int map_ptr)
{
    KWG_GUARD;
    if (kwg_map_get(map_ptr)) kwg_h_unref(map_ptr);
}

KWG_API void KWG_MAP_GET_NAME(int map_ptr, char *map_name)
{
    KWG_GUARD;
    kwg_map *m = kwg_map_get(map_ptr);
    if (m) kwg_outstr(map_name, m->name);
}

KWG_API int KWG_MAP_GET_DISPLAYCONDITION(int map_ptr)
{
    KWG_GUARD;
    kwg_map *m = kwg_map_get(map_ptr);
    return m ? m->dc : 0;
}

KWG_API int KWG_MAP_ADD_LAYER(int map_ptr, int layer_ptr)
{
    KWG_GUARD;
    kwg_map *m = kwg_map_get(map_ptr);
    kwg_layer *L = kwg_layer_get(layer_ptr);
    if (!m || !L || (L->map && kwg_map_get(L->map))) return -1;
    if (m->nlayers == m->cap) {
        int nc = m->cap ? m->cap * 2 : 8;
        int32_t *a = realloc(m->layers, sizeof(int32_t) * nc);
        if (!a) return -1;
        m->layers = a; m->cap = nc;
    }
    m->layers[m->nlayers] = layer_ptr;   /* takes over the caller's reference */
    L->map = m->id;
    /* first layer and no view yet: show the layer's extent */
    kwg_dispcond *dc = kwg_dc_get(m->dc);
    if (m->nlayers == 0 && dc && !dc->view_set) {
        double a, b, c, d;
        if (kwg_layer_extent(L, &a, &b, &c, &d) && (c > a || d > b))
            KWG_DISPLAYCONDITION_SET_ENVLOPE(dc->id, a, b, c, d);
    }
    return m->nlayers++;
}

KWG_API int KWG_MAP_REMOVE_LAYER(int map_ptr, int layer_index)
{
    KWG_GUARD;
    kwg_map *m = kwg_map_get(map_ptr);
    if (!m || layer_index < 0 || layer_index >= m->nlayers) return 0;
    int32_t id = m->layers[layer_index];
    memmove(&m->layers[layer_index], &m->layers[layer_index + 1], sizeof(int32_t) * (m->nlayers - layer_index - 1));
    m->nlayers--;
    kwg_layer *L = kwg_layer_get(id);
    if (L && L->map == m->id) L->map = 0;
    kwg_h_unref(id);
    return 1;
}

KWG_API int KWG_MAP_MOVE_LAYER(int map_ptr, int layer_oldindex, int layer_newindex)
{
    KWG_GUARD;
    kwg_map *m = kwg_map_get(map_ptr);
    if (!m || layer_oldindex < 0 || layer_oldindex >= m->nlayers || layer_newindex < 0 || layer_newindex >= m->nlayers)
        return 0;
    int32_t id = m->layers[layer_oldindex];
    if (layer_oldindex < layer_newindex)
        memmove(&m->layers[layer_oldindex], &m->layers[layer_oldindex + 1], sizeof(int32_t) * (layer_newindex - layer_oldindex));
    else if (layer_oldindex > layer_newindex)
        memmove(&m->layers[layer_newindex + 1], &m->layers[layer_newindex], sizeof(int32_t) * (layer_oldindex - layer_newindex));
    m->layers[layer_newindex] = id;
    return 1;
}

KWG_API int KWG_MAP_GET_LAYER(int map_ptr, int layer_index)
{
    KWG_GUARD;
    kwg_map *m = kwg_map_get(map_ptr);
    if (!m || layer_index < 0 || layer_index >= m->nlayers) return 0;
    return m->layers[layer_index];
}

KWG_API int KWG_MAP_GET_LAYERCOUNT(int map_ptr)
{
    KWG_GUARD;
    kwg_map *m = kwg_map_get(map_ptr);
    return m ? m->nlayers : 0;
}
