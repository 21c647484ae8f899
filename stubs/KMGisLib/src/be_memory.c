/*
 * be_memory.c - KMGisLib stand-in: the memory layer backend (KWG_MEMORYLAYER_CREATE, engine.md §2.5):
 * records held in memory, always in edit mode, nothing persisted, at most maxrecs features.
 */
#include "kwg_internal.h"
#include <stdlib.h>
#include <string.h>
#include <stdio.h>

typedef struct { kwg_row *row; kwg_geom *g; int deleted; } mrec;
typedef struct { mrec *r; int n, cap; } mem_be;

static mem_be *MB(kwg_layer *L) { return (mem_be *)L->be; }

static int m_count(kwg_layer *L) { return MB(L)->n; }

static kwg_geom *m_read_geom(kwg_layer *L, int i)
{
    mem_be *b = MB(L);
    if (i < 0 || i >= b->n) return NULL;
    if (b->r[i].deleted || !b->r[i].g) return kwg_geom_new(0, 0, NULL);
    return kwg_geom_copy(b->r[i].g);
}

static kwg_row *m_read_row(kwg_layer *L, int i)
{
    mem_be *b = MB(L);
    if (i < 0 || i >= b->n) return NULL;
    kwg_row *r = kwg_row_new(L->nfields);
    if (r && b->r[i].row)
        for (int k = 0; k < L->nfields && k < b->r[i].row->ncells; k++) kwg_row_set(r, k, b->r[i].row->cells[k]);
    return r;
}

static int m_is_deleted(kwg_layer *L, int i)
{
    mem_be *b = MB(L);
    return i >= 0 && i < b->n && b->r[i].deleted;
}

static int m_add(kwg_layer *L, kwg_row *row, kwg_geom *g)
{
    mem_be *b = MB(L);
    if (b->n == b->cap) {
        int nc = b->cap ? b->cap * 2 : 16;
        mrec *a = realloc(b->r, sizeof(mrec) * nc);
        if (!a) { kwg_row_free(row); kwg_geom_free(g); return -1; }
        b->r = a; b->cap = nc;
    }
    b->r[b->n].row = row; b->r[b->n].g = g; b->r[b->n].deleted = 0;
    return b->n++;
}

static int m_update_geom(kwg_layer *L, int i, kwg_geom *g)
{
    mem_be *b = MB(L);
    if (i < 0 || i >= b->n) { kwg_geom_free(g); return 0; }
    kwg_geom_free(b->r[i].g);
    b->r[i].g = g;
    return 1;
}

static int m_update_row(kwg_layer *L, int i, kwg_row *row)
{
    mem_be *b = MB(L);
    if (i < 0 || i >= b->n) { kwg_row_free(row); return 0; }
    kwg_row_free(b->r[i].row);
    b->r[i].row = row;
    return 1;
}

static int m_del(kwg_layer *L, int i)
{
    mem_be *b = MB(L);
    if (i < 0 || i >= b->n || b->r[i].deleted) return 0;
    b->r[i].deleted = 1;
    return 1;
}

static int m_begin(kwg_layer *L) { return 1; }

static int m_pack(kwg_layer *L)
{
    mem_be *b = MB(L);
    int k = 0;
    for (int i = 0; i < b->n; i++) {
        if (b->r[i].deleted) { kwg_row_free(b->r[i].row); kwg_geom_free(b->r[i].g); continue; }
        b->r[k++] = b->r[i];
    }
    b->n = k;
    return 1;
}

static void m_close(kwg_layer *L)
{
    mem_be *b = MB(L);
    if (!b) return;
    for (int i = 0; i < b->n; i++) { kwg_row_free(b->r[i].row); kwg_geom_free(b->r[i].g); }
    free(b->r);
    free(b);
    L->be = NULL;
}

static const kwg_backend_ops mem_ops = {
    .name = "memory",
    .count = m_count, .read_geom = m_read_geom, .read_row = m_read_row, .is_deleted = m_is_deleted,
    .add = m_add, .update_geom = m_update_geom, .update_row = m_update_row, .del = m_del,
    .begin_edit = m_begin, .save = NULL, .pack = m_pack, .extent = NULL, .close = m_close,
};

/* fld_names: ",id,name," (a leading comma per name and a closing one; plain "id,name" too);
 * fld_types: one letter per field, D Double, F Float, N Int, C String (missing -> C). */
KWG_API int KWG_MEMORYLAYER_CREATE(const char *name, const char *caption, int geometry_type, int maxrecs,
                                   const char *fld_names, const char *fld_types, const int *fld_lens,
                                   const int *fld_decs, int fld_count)
{
    KWG_GUARD;
    int shpt = kwg_geomtype_in(geometry_type);
    if (shpt < 0 || fld_count < 0) return 0;
    mem_be *b = calloc(1, sizeof *b);
    if (!b) return 0;
    kwg_layer *L = kwg_layer_new(LT_FEATURE, FC_MEMORY, shpt, name, caption ? caption : name, &mem_ops, b);
    if (!L) { free(b); return 0; }
    char *names = kwg_strdup(fld_names);
    char *save = NULL, *tok = names ? strtok_r(names, ",", &save) : NULL;
    size_t ntypes = fld_types ? strlen(fld_types) : 0;
    for (int i = 0; i < fld_count; i++) {
        char fallback[32];
        while (tok && !*tok) tok = strtok_r(NULL, ",", &save);
        if (!tok) { snprintf(fallback, sizeof fallback, "FIELD%d", i + 1); }
        char letter = (size_t)i < ntypes ? fld_types[i] : 'C';
        int type = FT_STRING;
        switch (letter) {
        case 'N': case 'n': type = FT_INT; break;
        case 'F': case 'f': case 'D': case 'd': type = FT_DOUBLE; break;
        default: type = FT_STRING; letter = 'C'; break;
        }
        kwg_layer_add_field(L, tok ? tok : fallback, type, fld_lens ? fld_lens[i] : 0,
                            fld_decs ? fld_decs[i] : 0, letter);
        if (tok) tok = strtok_r(NULL, ",", &save);
    }
    free(names);
    L->maxrecs = maxrecs;
    L->is_edit = 1;
    L->always_edit = 1;
    return L->id;
}
