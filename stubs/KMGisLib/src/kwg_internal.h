/*
 * kwg_internal.h - internal API of the KMGisLib stand-in (libKMGisLib.so), the native map
 * engine of NorteZa, rewritten in C for Linux/Mono (spec: shared/notes/engine.md).
 *
 * Shared by all source files of the library:
 *   - the global recursive lock (KWG_GUARD at the top of every exported function),
 *   - the handle table (positive 32-bit ids with type tag and refcount, engine.md §0.3),
 *   - the object structs of the core (map, display condition, layer, geometry, row),
 *   - the layer backend vtable (kwg_backend_ops) that the memory, shapefile, OGR ... backends fill,
 *   - small helpers (output strings, paths, geometry type codes),
 *   - the hooks that the styles/renders/coordinate-system part (kwg_style.c, kwg_render.c,
 *     kwg_coord.c) implements for the core (default render, label object, draw style, projection).
 * Keep this header stable: only add to it.
 */
#ifndef KWG_INTERNAL_H
#define KWG_INTERNAL_H

#include <stdint.h>
#include <stddef.h>
#include "../include/kmgislib.h"

/* ---------------------------------------------------------------- lock ---------------- */
/* One process-wide recursive mutex (§0.3). Put KWG_GUARD; as the first statement of every
 * exported function: it locks and unlocks automatically on every return path. */
void kwg_lock(void);
void kwg_unlock(void);
void kwg_guard_release(int *dummy);
#define KWG_GUARD int kwg_guard_ __attribute__((cleanup(kwg_guard_release), unused)) = (kwg_lock(), 0)

/* ---------------------------------------------------------------- handles ------------- */
enum kwg_tag {
    KT_NONE = 0,
    KT_MAP, KT_DISPCOND, KT_LAYER, KT_GEOMETRY, KT_DATAROW,
    KT_STYLE, KT_LINESTYLE, KT_LINESYMBOL, KT_POINTSTYLE, KT_POINTSYMBOL,
    KT_RENDER, KT_LABEL, KT_COORDSYS, KT_PROJECTION, KT_TRANSCOORD,
    KT_SPATIALINDEX, KT_DATAINDEX, KT_DRAWWORK, KT_ALPHALINE,
    KT_COUNT_
};
typedef void (*kwg_free_fn)(void *obj);

/* Register obj under a new id (refcount 1). fr (may be NULL) frees obj when the count reaches 0;
 * it runs with the lock held and may unref children. Returns the id, 0 on failure. */
int32_t kwg_h_new(int tag, void *obj, kwg_free_fn fr);
/* Object of a live id of that tag; NULL for 0, stale or wrong-type ids. tag KT_NONE = any tag. */
void   *kwg_h_get(int32_t id, int tag);
int     kwg_h_tag(int32_t id);           /* tag of a live id, KT_NONE otherwise */
void    kwg_h_ref(int32_t id);           /* refcount++ (no-op for dead ids) */
void    kwg_h_unref(int32_t id);         /* refcount--; at 0 the slot dies and fr(obj) runs */
int     kwg_h_refcount(int32_t id);

/* ---------------------------------------------------------------- strings/paths ------- */
#define KWG_OUTBUF 255
/* copy at most 255 bytes of UTF-8 + NUL into dst, cut at a character boundary; NULL src -> "" */
void  kwg_outstr(char *dst, const char *src);
char *kwg_strdup(const char *s);          /* NULL -> "" copy */
/* Windows-CE path -> Linux path (malloc'd): '\' -> '/', runs of '/' collapsed, leading '/' is
 * the root, each missing component resolved case-insensitively when possible. */
char *kwg_path_normalize(const char *in);
void  kwg_warn_once(int *flag, const char *msg);   /* one-time stderr warning */
/* locale-independent number parse; accepts ',' as decimal separator. 1 = parsed */
int   kwg_parse_double(const char *s, double *out);

/* ---------------------------------------------------------------- codes (§8) ---------- */
enum { FT_NOTTYPE = 0, FT_STRING = 1, FT_INT = 2, FT_DOUBLE = 3, FT_DATE = 4 };        /* FieldType */
enum { FC_NOTTYPE = 0, FC_SHAPE = 1, FC_MEMORY = 2, FC_SHAPEGROUP = 3, FC_OGR = 4, FC_KSP = 5 };
enum { LT_NONE = 0, LT_FEATURE = 1, LT_KRASTER = 2 };                                     /* LayerType */
/* input geometry code (GeometryType / GEOTYPE / SHPT) -> SHPT code; 0 -> 0; -1 if invalid (§8.1) */
int kwg_geomtype_in(int t);
/* SHPT code -> base kind 1 point, 3 polyline, 5 polygon, 8 multipoint, 0 null/unknown */
int kwg_shpt_base(int shpt);
int kwg_shpt_has_z(int shpt);

/* ---------------------------------------------------------------- geometry ------------ */
typedef struct kwg_geom {
    int     type;          /* SHPT code or 0 */
    int     nseg;          /* segments (a point: 1 segment of 1 point; multipoint: 1 per point) */
    int    *seg_start;     /* flat index of the first point of each segment */
    int    *seg_count;     /* points per segment */
    int     npts;          /* total points */
    double *x, *y, *z;
    double  minx, miny, maxx, maxy;   /* bbox (kwg_geom_bound) */
    int32_t id;            /* handle when registered, else 0 */
} kwg_geom;

kwg_geom *kwg_geom_new(int type, int nseg, const int32_t *counts); /* coordinates 0 */
kwg_geom *kwg_geom_copy(const kwg_geom *g);
void      kwg_geom_free(kwg_geom *g);
void      kwg_geom_clear(kwg_geom *g);            /* nseg = npts = 0, type kept */
void      kwg_geom_bound(kwg_geom *g);
/* append a point to the last segment (creates one if none) */
int       kwg_geom_append(kwg_geom *g, double x, double y, double z);
int32_t   kwg_geom_register(kwg_geom *g);         /* new handle owning g */
kwg_geom *kwg_geom_get(int32_t id);               /* lookup */

/* ---------------------------------------------------------------- rows / fields ------- */
typedef struct kwg_field {
    char name[64];         /* UTF-8 */
    int  type;             /* FT_* */
    int  width;
    int  decimals;
    char letter;           /* backend letter ('C','N','F','D','L'...), informative */
} kwg_field;

typedef struct kwg_row {
    int    ncells;
    char **cells;          /* UTF-8 text, NULL = null */
    int32_t id;
} kwg_row;

kwg_row  *kwg_row_new(int ncells);
kwg_row  *kwg_row_copy(const kwg_row *r);
void      kwg_row_free(kwg_row *r);
void      kwg_row_clear(kwg_row *r);              /* all cells null */
int       kwg_row_set(kwg_row *r, int i, const char *text);  /* copies; NULL = null */
const char *kwg_row_cell(const kwg_row *r, int i);           /* NULL if null / out of range */
int32_t   kwg_row_register(kwg_row *r);
kwg_row  *kwg_row_get(int32_t id);

/* ---------------------------------------------------------------- layers + backends --- */
typedef struct kwg_layer kwg_layer;

/* Backend vtable. Records are 0-based; count includes records marked deleted.
 * Any member may be NULL: the core then answers with the neutral value noted. */
typedef struct kwg_backend_ops {
    const char *name;
    int       (*count)(kwg_layer *L);                          /* NULL -> 0 */
    kwg_geom *(*read_geom)(kwg_layer *L, int i);               /* new geometry (caller frees), NULL for a bad index;
                                                                  deleted/null record -> geometry with nseg 0 */
    kwg_row  *(*read_row)(kwg_layer *L, int i);                /* new row with L->nfields cells, NULL for a bad index */
    int       (*is_deleted)(kwg_layer *L, int i);              /* NULL -> never deleted */
    /* writes (called only in edit mode). They TAKE OWNERSHIP of row / g (either may be NULL
     * = empty attributes / null shape) and must free them. Polygons arrive closed and in
     * shapefile ring order (outer clockwise, holes counter-clockwise). */
    int       (*add)(kwg_layer *L, kwg_row *row, kwg_geom *g); /* new index or -1 */
    int       (*update_geom)(kwg_layer *L, int i, kwg_geom *g);/* 1/0 */
    int       (*update_row)(kwg_layer *L, int i, kwg_row *row);/* 1/0 */
    int       (*del)(kwg_layer *L, int i);                     /* mark deleted, 1/0 */
    int       (*begin_edit)(kwg_layer *L);                     /* reopen writable, 1/0; NULL -> cannot edit */
    int       (*save)(kwg_layer *L);                           /* flush, 1/0; NULL -> 1 */
    int       (*pack)(kwg_layer *L);                           /* remove deleted + renumber, 1/0; NULL -> 1 */
    int       (*extent)(kwg_layer *L, double *minx, double *miny, double *maxx, double *maxy);
                                                               /* 1 if known; NULL/0 -> core computes from geometries */
    void      (*close)(kwg_layer *L);                          /* free L->be; called once when the layer dies */
} kwg_backend_ops;

struct kwg_layer {
    int32_t id;
    int     kind;          /* LT_FEATURE / LT_KRASTER */
    int     fc_type;       /* FC_* (KWG_FEATURELAYER_GET_TYPE) */
    char   *name;          /* dataset path without extension (or memory layer name) */
    char   *caption;
    int     visible;       /* default 1 */
    double  min_scale, max_scale;  /* 0 = no limit */
    int     layer_auto;
    int32_t map;           /* map id when added, else 0 (not a reference) */
    /* feature part */
    int        geom_type;  /* SHPT code */
    int        nfields;
    kwg_field *fields;
    int32_t    render;     /* owned reference (default simple render), may be 0 */
    int32_t    label;      /* owned reference (label object), may be 0 */
    int32_t    projection, spatial_index, data_index;  /* own references or 0 */
    int        label_field;            /* -1 */
    double     label_min, label_max;
    int        anglelock, selectable;
    int32_t   *sel; int nsel;          /* selection ids */
    int        is_edit;
    int        always_edit;            /* memory layer: stays in edit mode */
    int        maxrecs;                /* memory layer limit, <=0 unlimited */
    const kwg_backend_ops *ops;
    void      *be;                     /* backend private data */
};

/* Create a layer with defaults (visible, label_field -1, selectable, default render and label
 * from the style part), register it (refcount 1, owned by the caller) and return it.
 * name/caption are copied (caption NULL -> base name of name without extension). */
kwg_layer *kwg_layer_new(int kind, int fc_type, int geom_type, const char *name, const char *caption,
                         const kwg_backend_ops *ops, void *be);
int        kwg_layer_add_field(kwg_layer *L, const char *name, int type, int width, int decimals, char letter);
kwg_layer *kwg_layer_get(int32_t id);                 /* any layer kind */
kwg_layer *kwg_featurelayer_get(int32_t id);          /* LT_FEATURE only */
int        kwg_layer_count(kwg_layer *L);
int        kwg_layer_is_deleted(kwg_layer *L, int i);
kwg_geom  *kwg_layer_read_geom(kwg_layer *L, int i);   /* new, caller frees */
kwg_row   *kwg_layer_read_row(kwg_layer *L, int i);    /* new, caller frees */
int        kwg_layer_extent(kwg_layer *L, double *minx, double *miny, double *maxx, double *maxy);
int        kwg_layer_find_field(kwg_layer *L, const char *name);  /* case-insensitive, -1 */
/* close rings and orient them outer clockwise, holes counter-clockwise (in place) */
void       kwg_geom_polygon_normalize(kwg_geom *g);
/* drop each ring's closing vertex, as GET_GEOMETRY hands polygons to the program (in place) */
void       kwg_geom_polygon_open(kwg_geom *g);

/* ---------------------------------------------------------------- where clauses (kwg_sql.c) */
typedef struct kwg_sql kwg_sql;
kwg_sql *kwg_sql_compile(kwg_layer *L, const char *sql);   /* NULL = syntax error / unknown field;
                                                               NULL or empty sql matches every record */
int      kwg_sql_match(kwg_sql *q, const kwg_row *row);      /* 1 when the clause is TRUE for row */
int      kwg_sql_is_empty(const kwg_sql *q);
void     kwg_sql_free(kwg_sql *q);

/* ---------------------------------------------------------------- map / view ---------- */
typedef struct kwg_dispcond {
    int32_t id;
    int     W, H;
    double  cx, cy, s;                 /* centre, map units per pixel */
    int     env_pending;               /* an envelope set while W or H was 0 */
    double  pminx, pminy, pmaxx, pmaxy;
    int     angle;
    double  acx, acy; int has_ac;
    int32_t proj, cs;                  /* own references or 0 */
    int     sel_color, sel_width;
    int     min_px_w, min_px_h;
    int     label_dodge;
    double  dpi;
    int32_t map;
    int     view_set;                  /* envelope, scale or centre set by a caller */
} kwg_dispcond;

typedef struct kwg_map {
    int32_t id;
    char   *name;
    int32_t dc;                        /* owned display condition */
    int     nlayers, cap;
    int32_t *layers;                   /* owned references */
} kwg_map;

kwg_map      *kwg_map_get(int32_t id);
kwg_dispcond *kwg_dc_get(int32_t id);
kwg_dispcond *kwg_dispcond_new(int32_t map);      /* registered, refcount 1 */
/* map -> display (rotation about the pivot unless anglelock) and display -> pixel */
void kwg_dc_rotate(const kwg_dispcond *dc, double x, double y, double *ox, double *oy, int inverse);
void kwg_dc_to_pixel_f(const kwg_dispcond *dc, double x, double y, double *px, double *py);

/* ---------------------------------------------------------------- hooks of the style part */
/* Implemented in kwg_render.c / kwg_style.c / kwg_coord.c (issue 5). */

/* A new simple render with one default style (§2.9/2.10), refcount 1; 0 if unavailable. */
int32_t kwg_render_new_default(void);
/* A new label object with defaults (§2.11), refcount 1; 0 if unavailable. */
int32_t kwg_label_new(void);

/* What the plain renderer needs to draw one feature. Colours 0x00BBGGRR (R + G*256 + B*65536). */
#define KWG_MAX_LINESYM 8
typedef struct kwg_draw_style {
    /* point marks */
    int    pt_size;                    /* pixels (diameter) */
    int    pt_line_color, pt_line_width, pt_fill_color;
    /* polylines: stacked symbols, drawn in order */
    int    nline;
    int    line_color[KWG_MAX_LINESYM];
    double line_width[KWG_MAX_LINESYM]; /* pixels, already times the line-style scale */
    /* polygons */
    int    poly_line_color, poly_line_width, poly_fill_color;
} kwg_draw_style;

/* Defaults (core, kwg_draw.c): point 8 px red fill black outline; line 1 px black;
 * polygon fill white, outline black 1 px. */
void kwg_draw_style_default(kwg_draw_style *st);
/* Fill st for record rec of layer L from its render (simple: its style; group: the style of the
 * record's value of the group field, else the base style). row may be NULL (then read if needed).
 * Returns 1 if st was filled from the render, 0 if it was left at the defaults. */
int kwg_layer_draw_style(kwg_layer *L, int rec, const kwg_row *row, kwg_draw_style *st);

/* Apply projection proj (with coordinate system cs, 0 = WGS84) to one point in place:
 * inverse 0 = lon/lat degrees -> plane x/y, 1 = back. Returns 1 on success. */
int kwg_projection_apply(int32_t proj, int32_t cs, int inverse, double *x, double *y);

#endif
