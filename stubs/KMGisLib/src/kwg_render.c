/*
 * kwg_render.c - KMGisLib stand-in: simple and group renders and label objects (engine.md §2.10, §2.11),
 * and the core hooks kwg_render_new_default, kwg_label_new, kwg_layer_draw_style (kwg_internal.h).
 *
 * RENDER_GET_TYPE: 0 simple, 1 group. A simple render holds one STYLE; a group render ("unique
 * values") holds a base STYLE and a list of {value text, STYLE}: GROUPRENDER_ADD copies the style it
 * is given (§0.3), SIMPLERENDER_SET_STYLE is a transfer. The plain renderer of the core takes each
 * record's colours from its layer's render: the style of the group whose value equals the record's
 * group-field text (trailing blanks ignored), else the base style.
 * Labels are stored and read back (font size, allow-same, arrangement, level); they are not drawn.
 */
#include "kwg_internal.h"
#include <stdlib.h>
#include <string.h>

/* from kwg_style.c */
int32_t kwg_style_new_default(void);
int32_t kwg_style_copy(int32_t id);
int     kwg_style_fill_draw(int32_t id, kwg_draw_style *out);
int32_t kwg_hold_take(int32_t id, int tag);
void    kwg_hold_drop(int32_t id);

enum { RT_SIMPLE = 0, RT_GROUP = 1 };

typedef struct { char *value; int32_t style; } group_entry;

typedef struct {
    int held;                      /* header shared with kwg_style.c objects (unused for renders) */
    int kind;                      /* RT_SIMPLE / RT_GROUP */
    int32_t style;                 /* simple: the style; group: the base style (held) */
    int field;                     /* group field index */
    int n;
    group_entry *e;                /* groups (styles held) */
} render;

typedef struct {
    int fontsize, allowsame, arrangement, level;
} label;

static render *rget(int32_t id, int kind)
{
    render *r = kwg_h_get(id, KT_RENDER);
    return (r && (kind < 0 || r->kind == kind)) ? r : NULL;
}

static void render_free_cb(void *p)
{
    render *r = p;
    if (r->style) kwg_hold_drop(r->style);
    for (int i = 0; i < r->n; i++) { free(r->e[i].value); kwg_hold_drop(r->e[i].style); }
    free(r->e);
    free(r);
}

static int32_t render_new(int kind, int field)
{
    render *r = calloc(1, sizeof *r);
    if (!r) return 0;
    r->kind = kind; r->field = field;
    r->style = kwg_hold_take(kwg_style_new_default(), KT_STYLE);
    int32_t id = kwg_h_new(KT_RENDER, r, render_free_cb);
    if (!id) render_free_cb(r);
    return id;
}

/* length of s without trailing blanks */
static size_t trimmed_len(const char *s)
{
    size_t n = strlen(s);
    while (n > 0 && (s[n - 1] == ' ' || s[n - 1] == '\t')) n--;
    return n;
}

static int group_find(const render *r, const char *value)
{
    const char *v = value ? value : "";
    size_t n = trimmed_len(v);
    for (int i = 0; i < r->n; i++)
        if (strlen(r->e[i].value) == n && memcmp(r->e[i].value, v, n) == 0) return i;
    return -1;
}

/* ---------------------------------------------------------------- RENDER / SIMPLERENDER */

KWG_API int KWG_RENDER_GET_TYPE(int render_ptr)
{
    KWG_GUARD;
    render *r = rget(render_ptr, -1);
    return r ? r->kind : 0;
}

KWG_API void KWG_RENDER_DELETE(int render_ptr)
{
    KWG_GUARD;
    if (rget(render_ptr, -1)) kwg_h_unref(render_ptr);
}

KWG_API int KWG_SIMPLERENDER_CREATE(void)
{
    KWG_GUARD;
    return render_new(RT_SIMPLE, -1);
}

KWG_API int KWG_SIMPLERENDER_GET_STYLE(int simplerender_ptr)
{
    KWG_GUARD;
    render *r = rget(simplerender_ptr, RT_SIMPLE);
    return (r && kwg_h_get(r->style, KT_STYLE)) ? r->style : 0;
}

/* transfer: the render takes the style and frees its previous one */
KWG_API void KWG_SIMPLERENDER_SET_STYLE(int simplerender_ptr, int style_ptr)
{
    KWG_GUARD;
    render *r = rget(simplerender_ptr, RT_SIMPLE);
    if (!r || style_ptr == r->style || !kwg_h_get(style_ptr, KT_STYLE)) return;
    int32_t old = r->style;
    r->style = kwg_hold_take(style_ptr, KT_STYLE);
    if (old) kwg_hold_drop(old);
}

/* ---------------------------------------------------------------- GROUPRENDER */

KWG_API int KWG_GROUPRENDER_CREATE(int nfiled)
{
    KWG_GUARD;
    return render_new(RT_GROUP, nfiled);
}

KWG_API int KWG_GROUPRENDER_GET_FIELD(int grouprender_ptr)
{
    KWG_GUARD;
    render *r = rget(grouprender_ptr, RT_GROUP);
    return r ? r->field : 0;
}

KWG_API int KWG_GROUPRENDER_GET_COUNT(int grouprender_ptr)
{
    KWG_GUARD;
    render *r = rget(grouprender_ptr, RT_GROUP);
    return r ? r->n : 0;
}

/* copies style into the group of value (a new group, or the existing one's style is replaced) */
KWG_API void KWG_GROUPRENDER_ADD(int grouprender_ptr, const char *value, int style_ptr)
{
    KWG_GUARD;
    render *r = rget(grouprender_ptr, RT_GROUP);
    if (!r) return;
    int32_t st = kwg_h_get(style_ptr, KT_STYLE) ? kwg_style_copy(style_ptr) : kwg_style_new_default();
    if (!kwg_hold_take(st, KT_STYLE)) return;
    int i = group_find(r, value);
    if (i >= 0) {
        kwg_hold_drop(r->e[i].style);
        r->e[i].style = st;
        return;
    }
    const char *v = value ? value : "";
    char *copy = strndup(v, trimmed_len(v));
    group_entry *e = copy ? realloc(r->e, sizeof(group_entry) * (r->n + 1)) : NULL;
    if (!e) { free(copy); kwg_hold_drop(st); return; }
    r->e = e;
    r->e[r->n].value = copy;
    r->e[r->n].style = st;
    r->n++;
}

static void group_remove(render *r, int i)
{
    free(r->e[i].value);
    kwg_hold_drop(r->e[i].style);
    memmove(r->e + i, r->e + i + 1, sizeof(group_entry) * (r->n - i - 1));
    r->n--;
}

KWG_API int  KWG_GROUPRENDER_DELETE_STYLE(int grouprender_ptr, const char *value)
{
    KWG_GUARD;
    render *r = rget(grouprender_ptr, RT_GROUP);
    int i = r ? group_find(r, value) : -1;
    if (i < 0) return 0;
    group_remove(r, i);
    return 1;
}

/* removes group nstyle (an index despite the name) */
KWG_API void KWG_GROUPRENDER_DELETE(int grouprender_ptr, int nstyle)
{
    KWG_GUARD;
    render *r = rget(grouprender_ptr, RT_GROUP);
    if (r && nstyle >= 0 && nstyle < r->n) group_remove(r, nstyle);
}

KWG_API int KWG_GROUPRENDER_GET_STYLE_BASE(int grouprender_ptr)
{
    KWG_GUARD;
    render *r = rget(grouprender_ptr, RT_GROUP);
    return (r && kwg_h_get(r->style, KT_STYLE)) ? r->style : 0;
}

KWG_API int KWG_GROUPRENDER_GET_STYLE(int grouprender_ptr, int nstyle)
{
    KWG_GUARD;
    render *r = rget(grouprender_ptr, RT_GROUP);
    return (r && nstyle >= 0 && nstyle < r->n) ? r->e[nstyle].style : 0;
}

KWG_API int  KWG_GROUPRENDER_GET_VALUE(int grouprender_ptr, int nstyle, char *value )
{
    KWG_GUARD;
    render *r = rget(grouprender_ptr, RT_GROUP);
    if (!r || nstyle < 0 || nstyle >= r->n || !value) return 0;
    kwg_outstr(value, r->e[nstyle].value);
    return 1;
}

KWG_API int KWG_GROUPRENDER_GET_INDEX(int grouprender_ptr, const char *value)
{
    KWG_GUARD;
    render *r = rget(grouprender_ptr, RT_GROUP);
    return r ? group_find(r, value) : -1;
}

/* ---------------------------------------------------------------- LABEL */

static void label_free_cb(void *p) { free(p); }

#define LBL(id) label *lb = kwg_h_get((id), KT_LABEL)

KWG_API int KWG_LABEL_GET_FONTSIZE(int label_ptr)
{
    KWG_GUARD;
    LBL(label_ptr);
    return lb ? lb->fontsize : 0;
}

KWG_API void KWG_LABEL_SET_FONTSIZE(int label_ptr, int fontsize)
{
    KWG_GUARD;
    LBL(label_ptr);
    if (lb) lb->fontsize = fontsize;
}

KWG_API int  KWG_LABEL_GET_ALLOWSAME(int label_ptr)
{
    KWG_GUARD;
    LBL(label_ptr);
    return (lb && lb->allowsame) ? 1 : 0;
}

KWG_API void KWG_LABEL_SET_ALLOWSAME(int label_ptr, int  allowsame)
{
    KWG_GUARD;
    LBL(label_ptr);
    if (lb) lb->allowsame = allowsame ? 1 : 0;
}

KWG_API int KWG_LABEL_GET_ARRANGEMENTTYPE(int label_ptr)
{
    KWG_GUARD;
    LBL(label_ptr);
    return lb ? lb->arrangement : 0;
}

/* LabelArrangementType: 0 SpaceReturn, 1 Split, 2 Along */
KWG_API void KWG_LABEL_SET_ARRANGEMENTTYPE(int label_ptr, int type)
{
    KWG_GUARD;
    LBL(label_ptr);
    if (lb && type >= 0 && type <= 2) lb->arrangement = type;
}

KWG_API int KWG_LABEL_GET_LEVEL(int label_ptr)
{
    KWG_GUARD;
    LBL(label_ptr);
    return lb ? lb->level : 0;
}

KWG_API void KWG_LABEL_SET_LEVEL(int label_ptr, int level)
{
    KWG_GUARD;
    LBL(label_ptr);
    if (lb) lb->level = level;
}


/* ---------------------------------------------------------------- core hooks (kwg_internal.h) */

int32_t kwg_render_new_default(void)
{
    KWG_GUARD;
    return render_new(RT_SIMPLE, -1);
}

/* defaults: font size 12, the same text may repeat, arrangement SpaceReturn, level 0 */
int32_t kwg_label_new(void)
{
    KWG_GUARD;
    label *lb = calloc(1, sizeof *lb);
    if (!lb) return 0;
    lb->fontsize = 12; lb->allowsame = 1;
    int32_t id = kwg_h_new(KT_LABEL, lb, label_free_cb);
    if (!id) free(lb);
    return id;
}

int kwg_layer_draw_style(kwg_layer *L, int rec, const kwg_row *row, kwg_draw_style *st)
{
    KWG_GUARD;
    kwg_draw_style_default(st);
    render *r = L ? rget(L->render, -1) : NULL;
    if (!r) return 0;
    int32_t style = r->style;
    if (r->kind == RT_GROUP && r->n > 0) {
        kwg_row *own = NULL;
        if (!row) row = own = kwg_layer_read_row(L, rec);
        const char *cell = row ? kwg_row_cell(row, r->field) : NULL;
        int i = cell ? group_find(r, cell) : -1;
        if (i >= 0) style = r->e[i].style;
        kwg_row_free(own);
    }
    return kwg_style_fill_draw(style, st);
}
