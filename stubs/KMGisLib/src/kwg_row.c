/*
 * kwg_row.c - KMGisLib stand-in: data rows (KWG_DATAROW_*, engine.md §2.6) and row creation with a
 * layer's schema (KWG_SHAPELAYER_CREATEROW, KWG_MEMLAYER_CREATEROW, KWG_FEATURELAYER_NEW_DATAROW).
 */
#include "kwg_internal.h"
#include <stdlib.h>
#include <string.h>

kwg_row *kwg_row_new(int ncells)
{
    if (ncells < 0) return NULL;
    kwg_row *r = calloc(1, sizeof *r);
    if (!r) return NULL;
    r->cells = calloc(ncells ? ncells : 1, sizeof(char *));
    if (!r->cells) { free(r); return NULL; }
    r->ncells = ncells;
    return r;
}

kwg_row *kwg_row_copy(const kwg_row *s)
{
    if (!s) return NULL;
    kwg_row *r = kwg_row_new(s->ncells);
    if (!r) return NULL;
    for (int i = 0; i < s->ncells; i++) kwg_row_set(r, i, s->cells[i]);
    return r;
}

void kwg_row_clear(kwg_row *r)
{
    if (!r) return;
    for (int i = 0; i < r->ncells; i++) { free(r->cells[i]); r->cells[i] = NULL; }
}

void kwg_row_free(kwg_row *r)
{
    if (!r) return;
    kwg_row_clear(r);
    free(r->cells);
    free(r);
}

int kwg_row_set(kwg_row *r, int i, const char *text)
{
    if (!r || i < 0 || i >= r->ncells) return 0;
    char *c = text ? strdup(text) : NULL;
    if (text && !c) return 0;
    free(r->cells[i]);
    r->cells[i] = c;
    return 1;
}

const char *kwg_row_cell(const kwg_row *r, int i)
{
    if (!r || i < 0 || i >= r->ncells) return NULL;
    return r->cells[i];
}

static void row_free_cb(void *p) { kwg_row_free(p); }

int32_t kwg_row_register(kwg_row *r)
{
    if (!r) return 0;
    int32_t id = kwg_h_new(KT_DATAROW, r, row_free_cb);
    if (!id) { kwg_row_free(r); return 0; }
    r->id = id;
    return id;
}

kwg_row *kwg_row_get(int32_t id) { return kwg_h_get(id, KT_DATAROW); }

/* ---------------------------------------------------------------- exports */

KWG_API void KWG_DATAROW_DELETE(int datarow_ptr)
{
    KWG_GUARD;
    if (kwg_row_get(datarow_ptr)) kwg_h_unref(datarow_ptr);
}

KWG_API void KWG_DATAROW_CLEAR(int datarow_ptr)
{
    KWG_GUARD;
    kwg_row_clear(kwg_row_get(datarow_ptr));
}

KWG_API int KWG_DATAROW_GET_CELL(int datarow_ptr, int nfield, char *cell_string)
{
    KWG_GUARD;
    kwg_row *r = kwg_row_get(datarow_ptr);
    if (!r || nfield < 0 || nfield >= r->ncells) return 0;
    kwg_outstr(cell_string, r->cells[nfield]);
    return 1;
}

KWG_API int KWG_DATAROW_SET_CELL(int datarow_ptr, int nfield, const char *cell_string)
{
    KWG_GUARD;
    return kwg_row_set(kwg_row_get(datarow_ptr), nfield, cell_string ? cell_string : "") ? 1 : 0;
}

/* an empty row with the schema of any feature layer */
static int create_row(int layer)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(layer);
    if (!L) return 0;
    return kwg_row_register(kwg_row_new(L->nfields));
}

KWG_API int KWG_SHAPELAYER_CREATEROW(int shplayer_ptr) { return create_row(shplayer_ptr); }
KWG_API int KWG_MEMLAYER_CREATEROW(int memlayer_ptr) { return create_row(memlayer_ptr); }
KWG_API int KWG_FEATURELAYER_NEW_DATAROW(int featurelayer_ptr) { return create_row(featurelayer_ptr); }
