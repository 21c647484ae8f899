/*
 * kwg_style.c - KMGisLib stand-in: styles and symbols (STYLE, POLYGONSTYLE, LINESTYLE, LINESYMBOL,
 * POINTSTYLE, POINTSYMBOL feature/bmp/font; engine.md §2.9).
 *
 * Object model: a STYLE holds a point style, a line style and the polygon fields (the same STYLE id
 * is the "polygon style"); a LINESTYLE holds a scale and stacked LINESYMBOLs; a POINTSTYLE holds
 * POINTSYMBOLs of kind 1 feature, 2 bmp, 3 font. Colours are R + G*256 + B*65536.
 * Ownership (§0.3): SET/ADD of sub-styles and point symbols are transfers (the container takes over
 * the caller's reference); an object that already sits in a container is shared instead of stolen.
 * Line symbols exist only inside line styles, so LINESTYLE_ADD/SET_SYMBOL store a copy.
 * No symbol library is invented: LINESTYLE_FROMSID knows sid 0 only, POINTSYMBOLFEATURE_CREATE fails.
 * Bitmap symbols keep the path and the size read from the BMP header; their pixels are never loaded.
 */
#include "kwg_internal.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <math.h>

#define COLOR(c) ((int)((uint32_t)(c) & 0xFFFFFFu))

/* ---------------------------------------------------------------- shared part (kwg_render.c) */
/* Every object of the style part starts with this header: the number of containers holding it. */
typedef struct { int held; } hold_hdr;

/* transfer into a container: take over the caller's reference, or share one already held */
int32_t kwg_hold_take(int32_t id, int tag)
{
    hold_hdr *h = kwg_h_get(id, tag);
    if (!h) return 0;
    if (h->held > 0) kwg_h_ref(id);
    h->held++;
    return id;
}

/* a container lets go of an object it holds */
void kwg_hold_drop(int32_t id)
{
    hold_hdr *h = kwg_h_get(id, KT_NONE);
    if (!h) return;
    if (h->held > 0) h->held--;
    kwg_h_unref(id);
}

typedef struct { hold_hdr h; int width, color; } linesym;
typedef struct { hold_hdr h; double scale; int n; int32_t *syms; } linestyle;
typedef struct {
    hold_hdr h;
    int kind;                       /* 1 feature, 2 bmp, 3 font */
    int offx, offy;                 /* generic offsets, pixels */
    int sid, lwidth, lcolor, fcolor;                 /* feature */
    char *path; int ow, oh, w, h2;                   /* bmp */
    char *font; int charno, size, angle, color, foffx, foffy;  /* font */
} pointsym;
typedef struct { hold_hdr h; int n; int32_t *syms; } pointstyle;
typedef struct { hold_hdr h; int32_t ps, ls; int lwidth, lcolor, fcolor; } style;

/* ---------------------------------------------------------------- constructors / free */

static void linesym_free_cb(void *p) { free(p); }

static int32_t linesym_new(int width, int color)
{
    linesym *s = calloc(1, sizeof *s);
    if (!s) return 0;
    s->width = width; s->color = COLOR(color);
    int32_t id = kwg_h_new(KT_LINESYMBOL, s, linesym_free_cb);
    if (!id) free(s);
    return id;
}

/* append symbol id (already held by ls) */
static int ids_push(int *n, int32_t **arr, int32_t id)
{
    int32_t *a = realloc(*arr, sizeof(int32_t) * (*n + 1));
    if (!a) return 0;
    a[(*n)++] = id;
    *arr = a;
    return 1;
}

static void linestyle_free_cb(void *p)
{
    linestyle *ls = p;
    for (int i = 0; i < ls->n; i++) kwg_hold_drop(ls->syms[i]);
    free(ls->syms);
    free(ls);
}

static int32_t linesym_copy_into(linestyle *ls, int32_t sym)
{
    linesym *s = kwg_h_get(sym, KT_LINESYMBOL);
    if (!s) return 0;
    int32_t c = linesym_new(s->width, s->color);
    if (!c) return 0;
    kwg_hold_take(c, KT_LINESYMBOL);
    return c;
}

static int32_t linestyle_new(int with_default_symbol)
{
    linestyle *ls = calloc(1, sizeof *ls);
    if (!ls) return 0;
    ls->scale = 1.0;
    int32_t id = kwg_h_new(KT_LINESTYLE, ls, linestyle_free_cb);
    if (!id) { free(ls); return 0; }
    if (with_default_symbol) {
        int32_t s = linesym_new(1, 0x000000);        /* width 1, black */
        if (s && kwg_hold_take(s, KT_LINESYMBOL) && !ids_push(&ls->n, &ls->syms, s)) kwg_hold_drop(s);
    }
    return id;
}

static int32_t linestyle_copy(int32_t id)
{
    linestyle *src = kwg_h_get(id, KT_LINESTYLE);
    if (!src) return 0;
    int32_t c = linestyle_new(0);
    linestyle *dst = kwg_h_get(c, KT_LINESTYLE);
    if (!dst) return 0;
    dst->scale = src->scale;
    for (int i = 0; i < src->n; i++) {
        int32_t s = linesym_copy_into(dst, src->syms[i]);
        if (s && !ids_push(&dst->n, &dst->syms, s)) kwg_hold_drop(s);
    }
    return c;
}

static void pointsym_free_cb(void *p)
{
    pointsym *s = p;
    free(s->path); free(s->font); free(s);
}

static int32_t pointsym_register(pointsym *s)
{
    int32_t id = kwg_h_new(KT_POINTSYMBOL, s, pointsym_free_cb);
    if (!id) pointsym_free_cb(s);
    return id;
}

static int32_t pointsym_copy(int32_t id)
{
    pointsym *src = kwg_h_get(id, KT_POINTSYMBOL);
    if (!src) return 0;
    pointsym *s = malloc(sizeof *s);
    if (!s) return 0;
    *s = *src;
    s->h.held = 0;
    s->path = src->path ? strdup(src->path) : NULL;
    s->font = src->font ? strdup(src->font) : NULL;
    return pointsym_register(s);
}

static void pointstyle_free_cb(void *p)
{
    pointstyle *ps = p;
    for (int i = 0; i < ps->n; i++) kwg_hold_drop(ps->syms[i]);
    free(ps->syms);
    free(ps);
}

static int32_t pointstyle_new(int with_default_symbol)
{
    pointstyle *ps = calloc(1, sizeof *ps);
    if (!ps) return 0;
    int32_t id = kwg_h_new(KT_POINTSTYLE, ps, pointstyle_free_cb);
    if (!id) { free(ps); return 0; }
    if (with_default_symbol) {                       /* sid 0: 8-px circle, black outline 1, red fill */
        pointsym *s = calloc(1, sizeof *s);
        if (!s) return id;
        s->kind = 1; s->sid = 0; s->lwidth = 1; s->lcolor = 0x000000; s->fcolor = 0x0000FF;
        int32_t sid = pointsym_register(s);
        if (sid && kwg_hold_take(sid, KT_POINTSYMBOL) && !ids_push(&ps->n, &ps->syms, sid)) kwg_hold_drop(sid);
    }
    return id;
}

static int32_t pointstyle_copy(int32_t id)
{
    pointstyle *src = kwg_h_get(id, KT_POINTSTYLE);
    if (!src) return 0;
    int32_t c = pointstyle_new(0);
    pointstyle *dst = kwg_h_get(c, KT_POINTSTYLE);
    if (!dst) return 0;
    for (int i = 0; i < src->n; i++) {
        int32_t s = pointsym_copy(src->syms[i]);
        if (s && kwg_hold_take(s, KT_POINTSYMBOL) && !ids_push(&dst->n, &dst->syms, s)) kwg_hold_drop(s);
    }
    return c;
}

static void style_free_cb(void *p)
{
    style *st = p;
    if (st->ps) kwg_hold_drop(st->ps);
    if (st->ls) kwg_hold_drop(st->ls);
    free(st);
}

static int32_t style_register(style *st)
{
    int32_t id = kwg_h_new(KT_STYLE, st, style_free_cb);
    if (!id) style_free_cb(st);
    return id;
}

/* A new STYLE with the defaults of §2.9 (refcount 1, owned by the caller). */
int32_t kwg_style_new_default(void)
{
    KWG_GUARD;
    style *st = calloc(1, sizeof *st);
    if (!st) return 0;
    st->lwidth = 1; st->lcolor = 0x000000; st->fcolor = 0xFFFFFF;
    st->ps = kwg_hold_take(pointstyle_new(1), KT_POINTSTYLE);
    st->ls = kwg_hold_take(linestyle_new(1), KT_LINESTYLE);
    return style_register(st);
}

/* A deep copy of a STYLE (refcount 1), 0 if id is not a style. */
int32_t kwg_style_copy(int32_t id)
{
    KWG_GUARD;
    style *src = kwg_h_get(id, KT_STYLE);
    if (!src) return 0;
    style *st = calloc(1, sizeof *st);
    if (!st) return 0;
    st->lwidth = src->lwidth; st->lcolor = src->lcolor; st->fcolor = src->fcolor;
    st->ps = kwg_hold_take(pointstyle_copy(src->ps), KT_POINTSTYLE);
    st->ls = kwg_hold_take(linestyle_copy(src->ls), KT_LINESTYLE);
    return style_register(st);
}

/* The colours and widths of STYLE id for the plain renderer; out keeps its defaults where the
 * style has nothing (no style, empty point style, bitmap symbols). Returns 1 if id is a style. */
int kwg_style_fill_draw(int32_t id, kwg_draw_style *out)
{
    KWG_GUARD;
    style *st = kwg_h_get(id, KT_STYLE);
    if (!st) return 0;
    out->poly_line_width = st->lwidth; out->poly_line_color = st->lcolor; out->poly_fill_color = st->fcolor;
    linestyle *ls = kwg_h_get(st->ls, KT_LINESTYLE);
    if (ls) {
        double k = ls->scale > 0 ? ls->scale : 1.0;
        int n = 0;
        for (int i = 0; i < ls->n && n < KWG_MAX_LINESYM; i++) {
            linesym *s = kwg_h_get(ls->syms[i], KT_LINESYMBOL);
            if (!s) continue;
            out->line_color[n] = s->color;
            out->line_width[n] = s->width * k;
            n++;
        }
        out->nline = n;
    }
    pointstyle *ps = kwg_h_get(st->ps, KT_POINTSTYLE);
    for (int i = 0; ps && i < ps->n; i++) {
        pointsym *s = kwg_h_get(ps->syms[i], KT_POINTSYMBOL);
        if (s && s->kind == 1) {                     /* the first feature symbol gives the mark */
            out->pt_line_color = s->lcolor; out->pt_line_width = s->lwidth; out->pt_fill_color = s->fcolor;
            break;
        }
        if (s && s->kind == 3) {                     /* a font symbol: a mark in its colour and size */
            out->pt_line_color = out->pt_fill_color = s->color;
            if (s->size > 0) out->pt_size = s->size;
            break;
        }
    }
    return 1;
}

/* ---------------------------------------------------------------- STYLE / POLYGONSTYLE */

KWG_API int KWG_STYLE_CREATE(void)
{
    KWG_GUARD;
    return kwg_style_new_default();
}

KWG_API void KWG_STYLE_DELETE(int style_ptr)
{
    KWG_GUARD;
    if (kwg_h_get(style_ptr, KT_STYLE)) kwg_h_unref(style_ptr);
}

/* transfer: the style takes the sub-style and frees its previous one */
static void style_set_sub(int32_t *slot, int32_t id, int tag)
{
    if (!kwg_h_get(id, tag) || id == *slot) return;
    int32_t old = *slot;
    *slot = kwg_hold_take(id, tag);
    if (old) kwg_hold_drop(old);
}

KWG_API void KWG_STYLE_SET_LINESTYLE(int style_ptr, int linestyle_ptr)
{
    KWG_GUARD;
    style *st = kwg_h_get(style_ptr, KT_STYLE);
    if (st) style_set_sub(&st->ls, linestyle_ptr, KT_LINESTYLE);
}

KWG_API int KWG_STYLE_GET_LINESTYLE(int style_ptr)
{
    KWG_GUARD;
    style *st = kwg_h_get(style_ptr, KT_STYLE);
    return (st && kwg_h_get(st->ls, KT_LINESTYLE)) ? st->ls : 0;
}

KWG_API void KWG_STYLE_SET_POINTSTYLE(int style_ptr, int pointstyle_ptr)
{
    KWG_GUARD;
    style *st = kwg_h_get(style_ptr, KT_STYLE);
    if (st) style_set_sub(&st->ps, pointstyle_ptr, KT_POINTSTYLE);
}

KWG_API int KWG_STYLE_GET_POINTSTYLE(int style_ptr)
{
    KWG_GUARD;
    style *st = kwg_h_get(style_ptr, KT_STYLE);
    return (st && kwg_h_get(st->ps, KT_POINTSTYLE)) ? st->ps : 0;
}

KWG_API void KWG_POLYGONSTYLE_SET_LINEWIDTH(int style_ptr, int linewidth)
{
    KWG_GUARD;
    style *st = kwg_h_get(style_ptr, KT_STYLE);
    if (st) st->lwidth = linewidth;
}

KWG_API int KWG_POLYGONSTYLE_GET_LINEWIDTH(int style_ptr)
{
    KWG_GUARD;
    style *st = kwg_h_get(style_ptr, KT_STYLE);
    return st ? st->lwidth : 0;
}

KWG_API void KWG_POLYGONSTYLE_SET_LINECOLOR(int style_ptr, int linecolor)
{
    KWG_GUARD;
    style *st = kwg_h_get(style_ptr, KT_STYLE);
    if (st) st->lcolor = COLOR(linecolor);
}

KWG_API int KWG_POLYGONSTYLE_GET_LINECOLOR(int style_ptr)
{
    KWG_GUARD;
    style *st = kwg_h_get(style_ptr, KT_STYLE);
    return st ? st->lcolor : 0;
}

KWG_API void KWG_POLYGONSTYLE_SET_FILLCOLOR(int style_ptr, int fillcolor)
{
    KWG_GUARD;
    style *st = kwg_h_get(style_ptr, KT_STYLE);
    if (st) st->fcolor = COLOR(fillcolor);
}

KWG_API int KWG_POLYGONSTYLE_GET_FILLCOLOR(int style_ptr)
{
    KWG_GUARD;
    style *st = kwg_h_get(style_ptr, KT_STYLE);
    return st ? st->fcolor : 0;
}

/* ---------------------------------------------------------------- LINESTYLE / LINESYMBOL */

KWG_API int KWG_LINESTYLE_CREATE(void)
{
    KWG_GUARD;
    return linestyle_new(1);
}

/* sid 0 is the default line style; no symbol library is invented for other sids (§2.9) */
KWG_API int KWG_LINESTYLE_FROMSID(int sid)
{
    KWG_GUARD;
    return sid == 0 ? linestyle_new(1) : 0;
}

KWG_API void KWG_LINESTYLE_DELETE(int linestyle_ptr)
{
    KWG_GUARD;
    if (kwg_h_get(linestyle_ptr, KT_LINESTYLE)) kwg_h_unref(linestyle_ptr);
}

KWG_API void KWG_LINESTYLE_SET_SCALE(int linestyle_ptr, double scale)
{
    KWG_GUARD;
    linestyle *ls = kwg_h_get(linestyle_ptr, KT_LINESTYLE);
    if (ls && isfinite(scale)) ls->scale = scale;
}

KWG_API void KWG_LINESTYLE_GET_SCALE(int linestyle_ptr, double *scale)
{
    KWG_GUARD;
    linestyle *ls = kwg_h_get(linestyle_ptr, KT_LINESTYLE);
    if (ls && scale) *scale = ls->scale;
}

KWG_API int KWG_LINESTYLE_GET_SYMBOL_COUNT(int linestyle_ptr)
{
    KWG_GUARD;
    linestyle *ls = kwg_h_get(linestyle_ptr, KT_LINESTYLE);
    return ls ? ls->n : 0;
}

KWG_API void KWG_LINESTYLE_ADD_SYMBOL(int linestyle_ptr, int symbol_ptr)
{
    KWG_GUARD;
    linestyle *ls = kwg_h_get(linestyle_ptr, KT_LINESTYLE);
    if (!ls) return;
    int32_t c = linesym_copy_into(ls, symbol_ptr);
    if (c && !ids_push(&ls->n, &ls->syms, c)) kwg_hold_drop(c);
}

KWG_API int  KWG_LINESTYLE_SET_SYMBOL(int linestyle_ptr, int nsymbol, int symbol_ptr)
{
    KWG_GUARD;
    linestyle *ls = kwg_h_get(linestyle_ptr, KT_LINESTYLE);
    if (!ls || nsymbol < 0 || nsymbol >= ls->n) return 0;
    if (symbol_ptr == ls->syms[nsymbol]) return kwg_h_get(symbol_ptr, KT_LINESYMBOL) ? 1 : 0;
    int32_t c = linesym_copy_into(ls, symbol_ptr);
    if (!c) return 0;
    kwg_hold_drop(ls->syms[nsymbol]);
    ls->syms[nsymbol] = c;
    return 1;
}

KWG_API int KWG_LINESTYLE_GET_SYMBOL(int linestyle_ptr, int nsymbol)
{
    KWG_GUARD;
    linestyle *ls = kwg_h_get(linestyle_ptr, KT_LINESTYLE);
    return (ls && nsymbol >= 0 && nsymbol < ls->n) ? ls->syms[nsymbol] : 0;
}

KWG_API void KWG_LINESTYLE_CLEAR_SYMBOL(int linestyle_ptr)
{
    KWG_GUARD;
    linestyle *ls = kwg_h_get(linestyle_ptr, KT_LINESTYLE);
    if (!ls) return;
    for (int i = 0; i < ls->n; i++) kwg_hold_drop(ls->syms[i]);
    free(ls->syms);
    ls->syms = NULL; ls->n = 0;
}

KWG_API int KWG_LINESYMBOL_GET_WIDTH(int linesymbol_ptr)
{
    KWG_GUARD;
    linesym *s = kwg_h_get(linesymbol_ptr, KT_LINESYMBOL);
    return s ? s->width : 0;
}

KWG_API void KWG_LINESYMBOL_SET_WIDTH(int linesymbol_ptr, int width)
{
    KWG_GUARD;
    linesym *s = kwg_h_get(linesymbol_ptr, KT_LINESYMBOL);
    if (s) s->width = width;
}

KWG_API int KWG_LINESYMBOL_GET_COLOR(int linesymbol_ptr)
{
    KWG_GUARD;
    linesym *s = kwg_h_get(linesymbol_ptr, KT_LINESYMBOL);
    return s ? s->color : 0;
}

KWG_API void KWG_LINESYMBOL_SET_COLOR(int linesymbol_ptr, int color)
{
    KWG_GUARD;
    linesym *s = kwg_h_get(linesymbol_ptr, KT_LINESYMBOL);
    if (s) s->color = COLOR(color);
}

/* ---------------------------------------------------------------- POINTSTYLE */

KWG_API int KWG_POINTSTYLE_CREATE(void)
{
    KWG_GUARD;
    return pointstyle_new(0);                        /* empty: AddSymbol fills it */
}

KWG_API void KWG_POINTSTYLE_DELETE(int pointstyle_ptr)
{
    KWG_GUARD;
    if (kwg_h_get(pointstyle_ptr, KT_POINTSTYLE)) kwg_h_unref(pointstyle_ptr);
}

KWG_API int KWG_POINTSTYLE_GET_SYMBOL_COUNT(int pointstyle_ptr)
{
    KWG_GUARD;
    pointstyle *ps = kwg_h_get(pointstyle_ptr, KT_POINTSTYLE);
    return ps ? ps->n : 0;
}

/* transfer: the style takes over the symbol */
KWG_API void KWG_POINTSTYLE_ADD_SYMBOL(int pointstyle_ptr, int symbol_ptr)
{
    KWG_GUARD;
    pointstyle *ps = kwg_h_get(pointstyle_ptr, KT_POINTSTYLE);
    if (!ps || !kwg_h_get(symbol_ptr, KT_POINTSYMBOL)) return;
    kwg_hold_take(symbol_ptr, KT_POINTSYMBOL);
    if (!ids_push(&ps->n, &ps->syms, symbol_ptr)) kwg_hold_drop(symbol_ptr);
}

/* transfer: TRUE only for 0 <= nsymbol < count; the old symbol is freed */
KWG_API int  KWG_POINTSTYLE_SET_SYMBOL(int pointstyle_ptr, int nsymbol, int symbol_ptr)
{
    KWG_GUARD;
    pointstyle *ps = kwg_h_get(pointstyle_ptr, KT_POINTSTYLE);
    if (!ps || nsymbol < 0 || nsymbol >= ps->n || !kwg_h_get(symbol_ptr, KT_POINTSYMBOL)) return 0;
    if (ps->syms[nsymbol] == symbol_ptr) return 1;
    int32_t old = ps->syms[nsymbol];
    ps->syms[nsymbol] = kwg_hold_take(symbol_ptr, KT_POINTSYMBOL);
    kwg_hold_drop(old);
    return 1;
}

KWG_API int KWG_POINTSTYLE_GET_SYMBOL(int pointstyle_ptr, int nsymbol)
{
    KWG_GUARD;
    pointstyle *ps = kwg_h_get(pointstyle_ptr, KT_POINTSTYLE);
    return (ps && nsymbol >= 0 && nsymbol < ps->n) ? ps->syms[nsymbol] : 0;
}

/* removes symbol nsymbol */
KWG_API void KWG_POINTSTYLE_CLEAR_SYMBOL(int pointstyle_ptr, int nsymbol)
{
    KWG_GUARD;
    pointstyle *ps = kwg_h_get(pointstyle_ptr, KT_POINTSTYLE);
    if (!ps || nsymbol < 0 || nsymbol >= ps->n) return;
    int32_t old = ps->syms[nsymbol];
    memmove(ps->syms + nsymbol, ps->syms + nsymbol + 1, sizeof(int32_t) * (ps->n - nsymbol - 1));
    ps->n--;
    kwg_hold_drop(old);
}

/* ---------------------------------------------------------------- POINTSYMBOL (all kinds) */

static pointsym *psym(int32_t id, int kind)
{
    pointsym *s = kwg_h_get(id, KT_POINTSYMBOL);
    return (s && (kind == 0 || s->kind == kind)) ? s : NULL;
}

KWG_API int KWG_POINTSYMBOL_GET_TYPE(int pointsymbol_ptr)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbol_ptr, 0);
    return s ? s->kind : 0;
}

KWG_API void KWG_POINTSYMBOL_DELETE(int pointsymbol_ptr)
{
    KWG_GUARD;
    if (psym(pointsymbol_ptr, 0)) kwg_h_unref(pointsymbol_ptr);
}

KWG_API int KWG_POINTSYMBOL_GET_OFFSETX(int pointsymbol_ptr)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbol_ptr, 0);
    return s ? s->offx : 0;
}

KWG_API int KWG_POINTSYMBOL_GET_OFFSETY(int pointsymbol_ptr)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbol_ptr, 0);
    return s ? s->offy : 0;
}

KWG_API void KWG_POINTSYMBOL_SET_OFFSETX(int pointsymbol_ptr, int offsetx)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbol_ptr, 0);
    if (s) s->offx = offsetx;
}

KWG_API void KWG_POINTSYMBOL_SET_OFFSETY(int pointsymbol_ptr, int offsety)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbol_ptr, 0);
    if (s) s->offy = offsety;
}

/* ---------------------------------------------------------------- feature symbols */

/* a vector symbol from the symbol library by sid: the library is unknown, none is invented (§2.9) */
KWG_API int KWG_POINTSYMBOLFEATURE_CREATE(int Sid)
{
    KWG_GUARD;
    return 0;
}

KWG_API int KWG_POINTSYMBOLFEATURE_GET_SID(int pointsymbolfeature_ptr)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbolfeature_ptr, 1);
    return s ? s->sid : 0;
}

KWG_API int KWG_POINTSYMBOLFEATURE_GET_LINEWIDTH(int pointsymbolfeature_ptr)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbolfeature_ptr, 1);
    return s ? s->lwidth : 0;
}

KWG_API int KWG_POINTSYMBOLFEATURE_GET_LINECOLOR(int pointsymbolfeature_ptr)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbolfeature_ptr, 1);
    return s ? s->lcolor : 0;
}

KWG_API int KWG_POINTSYMBOLFEATURE_GET_FILLCOLOR(int pointsymbolfeature_ptr)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbolfeature_ptr, 1);
    return s ? s->fcolor : 0;
}

KWG_API void KWG_POINTSYMBOLFEATURE_SET_LINEWIDTH(int pointsymbolfeature_ptr, int linewidth)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbolfeature_ptr, 1);
    if (s) s->lwidth = linewidth;
}

KWG_API void KWG_POINTSYMBOLFEATURE_SET_LINECOLOR(int pointsymbolfeature_ptr, int color)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbolfeature_ptr, 1);
    if (s) s->lcolor = COLOR(color);
}

KWG_API void KWG_POINTSYMBOLFEATURE_SET_FILLCOLOR(int pointsymbolfeature_ptr, int color)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbolfeature_ptr, 1);
    if (s) s->fcolor = COLOR(color);
}

/* ---------------------------------------------------------------- bitmap symbols */

static int32_t le32(const unsigned char *b) { return (int32_t)(b[0] | b[1] << 8 | b[2] << 16 | (uint32_t)b[3] << 24); }

/* the path as given; the original size from the BMP header (0 x 0 when the file is missing) */
KWG_API int KWG_POINTSYMBOLBMP_CREATE(const char *bmpname)
{
    KWG_GUARD;
    pointsym *s = calloc(1, sizeof *s);
    if (!s) return 0;
    s->kind = 2;
    s->path = kwg_strdup(bmpname);
    char *p = kwg_path_normalize(s->path);
    FILE *f = p ? fopen(p, "rb") : NULL;
    unsigned char hd[26];
    if (f && fread(hd, 1, sizeof hd, f) == sizeof hd && hd[0] == 'B' && hd[1] == 'M') {
        int32_t w = le32(hd + 18), h = le32(hd + 22);
        if (le32(hd + 14) == 12) { w = hd[18] | hd[19] << 8; h = hd[20] | hd[21] << 8; }  /* OS/2 core header */
        s->ow = w < 0 ? -w : w;
        s->oh = h < 0 ? -h : h;
    }
    if (f) fclose(f);
    free(p);
    s->w = s->ow; s->h2 = s->oh;
    return pointsym_register(s);
}

KWG_API int  KWG_POINTSYMBOLBMP_GET_BMPNAME(int pointsysmbolbmp_ptr, char *bmpname )
{
    KWG_GUARD;
    pointsym *s = psym(pointsysmbolbmp_ptr, 2);
    if (!s || !s->path || !*s->path || !bmpname) return 0;
    kwg_outstr(bmpname, s->path);
    return 1;
}

KWG_API int KWG_POINTSYMBOLBMP_GET_ORIGINALWIDTH(int pointsysmbolbmp_ptr)
{
    KWG_GUARD;
    pointsym *s = psym(pointsysmbolbmp_ptr, 2);
    return s ? s->ow : 0;
}

KWG_API int KWG_POINTSYMBOLBMP_GET_ORIGINALHEIGHT(int pointsysmbolbmp_ptr)
{
    KWG_GUARD;
    pointsym *s = psym(pointsysmbolbmp_ptr, 2);
    return s ? s->oh : 0;
}

KWG_API int KWG_POINTSYMBOLBMP_GET_WIDTH(int pointsysmbolbmp_ptr)
{
    KWG_GUARD;
    pointsym *s = psym(pointsysmbolbmp_ptr, 2);
    return s ? s->w : 0;
}

KWG_API int KWG_POINTSYMBOLBMP_GET_HEIGHT(int pointsysmbolbmp_ptr)
{
    KWG_GUARD;
    pointsym *s = psym(pointsysmbolbmp_ptr, 2);
    return s ? s->h2 : 0;
}

KWG_API void KWG_POINTSYMBOLBMP_SET_WIDTH(int pointsysmbolbmp_ptr, int width)
{
    KWG_GUARD;
    pointsym *s = psym(pointsysmbolbmp_ptr, 2);
    if (s) s->w = width;
}

KWG_API void KWG_POINTSYMBOLBMP_SET_HEIGHT(int pointsysmbolbmp_ptr, int height)
{
    KWG_GUARD;
    pointsym *s = psym(pointsysmbolbmp_ptr, 2);
    if (s) s->h2 = height;
}

/* ---------------------------------------------------------------- font symbols */

/* defaults: size 12, angle 0, black, own offsets 0 */
KWG_API int KWG_POINTSYMBOLFONT_CREATE(const char *fontname, int charno)
{
    KWG_GUARD;
    pointsym *s = calloc(1, sizeof *s);
    if (!s) return 0;
    s->kind = 3;
    s->font = kwg_strdup(fontname);
    s->charno = charno;
    s->size = 12;
    return pointsym_register(s);
}

KWG_API int  KWG_POINTSYMBOLFONT_GET_FONTNAME(int pointsymbolfont_ptr, char *fontname )
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbolfont_ptr, 3);
    if (!s || !s->font || !*s->font || !fontname) return 0;
    kwg_outstr(fontname, s->font);
    return 1;
}

KWG_API int KWG_POINTSYMBOLFONT_GET_FONTINDEX(int pointsymbolfont_ptr)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbolfont_ptr, 3);
    return s ? s->charno : 0;
}

KWG_API int KWG_POINTSYMBOLFONT_GET_OFFSETX(int pointsymbolfont_ptr)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbolfont_ptr, 3);
    return s ? s->foffx : 0;
}

KWG_API int KWG_POINTSYMBOLFONT_GET_OFFSETY(int pointsymbolfont_ptr)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbolfont_ptr, 3);
    return s ? s->foffy : 0;
}

KWG_API int KWG_POINTSYMBOLFONT_GET_SIZE(int pointsymbolfont_ptr)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbolfont_ptr, 3);
    return s ? s->size : 0;
}

KWG_API int KWG_POINTSYMBOLFONT_GET_ANGLE(int pointsymbolfont_ptr)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbolfont_ptr, 3);
    return s ? s->angle : 0;
}

KWG_API int KWG_POINTSYMBOLFONT_GET_COLOR(int pointsymbolfont_ptr)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbolfont_ptr, 3);
    return s ? s->color : 0;
}

KWG_API void KWG_POINTSYMBOLFONT_SET_SIZE(int pointsymbolfont_ptr, int size)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbolfont_ptr, 3);
    if (s) s->size = size;
}

KWG_API void KWG_POINTSYMBOLFONT_SET_ANGLE(int pointsymbolfont_ptr, int angle)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbolfont_ptr, 3);
    if (s) s->angle = angle;
}

KWG_API void KWG_POINTSYMBOLFONT_SET_COLOR(int pointsymbolfont_ptr, int color)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbolfont_ptr, 3);
    if (s) s->color = COLOR(color);
}

KWG_API int  KWG_POINTSYMBOLFONT_SET_OFFSETX(int pointsymbolfont_ptr, int offsetx)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbolfont_ptr, 3);
    if (!s) return 0;
    s->foffx = offsetx;
    return 1;
}

KWG_API int  KWG_POINTSYMBOLFONT_SET_OFFSETY(int pointsymbolfont_ptr, int offsety)
{
    KWG_GUARD;
    pointsym *s = psym(pointsymbolfont_ptr, 3);
    if (!s) return 0;
    s->foffy = offsety;
    return 1;
}
