/*
 * be_shape.c - KMGisLib stand-in: the shapefile layer backend through shapelib (Debian libshp-dev)
 * and its exports (engine.md §2.5, §2.7): open read-only or for editing, read geometry and
 * attributes, create with the given fields and geometry type, copy, add / update / delete features,
 * pack on compress. DBF text is CP949 (a .cpg holding UTF-8 is honoured), converted with iconv;
 * numbers are read and written locale-independently. Shape-group layers and the .ksi spatial
 * index have no documented format: their calls fail (engine.md §6.5).
 */
#include "kwg_internal.h"
#include <shapefil.h>
#include <iconv.h>
#include <errno.h>
#include <locale.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <unistd.h>

#define KWG_DBF_CODEPAGE "CP949"
#define KWG_DBF_LDID_KOREAN 0x79      /* language driver id of CP949, as the program's templates carry */

typedef struct {
    SHPHandle shp;
    DBFHandle dbf;
    char     *base;                    /* path without extension */
    int       writable;
    int       utf8;                    /* the .cpg says UTF-8: no conversion */
} shp_be;

static shp_be *SB(kwg_layer *L) { return (shp_be *)L->be; }

/* ---------------------------------------------------------------- text encoding */

/* Convert n bytes of in from one charset to the other; unconvertible characters become '?'.
 * Returns a malloc'd NUL-terminated string. */
static char *conv(const char *to, const char *from, const char *in, size_t n)
{
    size_t cap = n * 4 + 8, left_out = cap - 1;
    char *out = malloc(cap), *op = out;
    if (!out) return NULL;
    iconv_t cd = iconv_open(to, from);
    if (cd == (iconv_t)-1) { memcpy(out, in, n); out[n] = 0; return out; }
    char *ip = (char *)in; size_t left_in = n;
    while (left_in > 0) {
        if (iconv(cd, &ip, &left_in, &op, &left_out) != (size_t)-1) break;
        if (errno == E2BIG) break;
        /* invalid or incomplete sequence: skip one character of the input */
        size_t skip = 1;
        if (!strcmp(from, "UTF-8"))
            while (skip < left_in && ((unsigned char)ip[skip] & 0xC0) == 0x80) skip++;
        else if ((unsigned char)ip[0] >= 0x81 && left_in > 1) skip = 2;
        ip += skip; left_in -= skip;
        if (left_out > 0) { *op++ = '?'; left_out--; }
    }
    *op = 0;
    iconv_close(cd);
    return out;
}

/* DBF bytes -> UTF-8 */
static char *dbf_to_utf8(shp_be *b, const char *s, size_t n)
{
    if (b->utf8) { char *o = malloc(n + 1); if (o) { memcpy(o, s, n); o[n] = 0; } return o; }
    return conv("UTF-8", KWG_DBF_CODEPAGE, s, n);
}

/* UTF-8 -> DBF bytes, cut at a character boundary to at most width bytes */
static char *utf8_to_dbf(int utf8, const char *s, int width)
{
    char *o = utf8 ? strdup(s) : conv(KWG_DBF_CODEPAGE, "UTF-8", s, strlen(s));
    if (!o || width < 0) return o;
    size_t n = strlen(o), i = 0;
    while (i < n) {
        size_t c = 1;
        unsigned char u = (unsigned char)o[i];
        if (utf8) { while (i + c < n && ((unsigned char)o[i + c] & 0xC0) == 0x80) c++; }
        else if (u >= 0x81 && i + 1 < n) c = 2;
        if (i + c > (size_t)width) break;
        i += c;
    }
    o[i] = 0;
    return o;
}

static void trim(char *s, int left)
{
    size_t n = strlen(s);
    while (n > 0 && (s[n - 1] == ' ' || s[n - 1] == '\t')) s[--n] = 0;
    if (left) {
        size_t k = 0;
        while (s[k] == ' ' || s[k] == '\t') k++;
        if (k) memmove(s, s + k, n - k + 1);
    }
}

/* snprintf with the C locale's decimal point */
static int fmt_c(char *buf, size_t cap, const char *fmt, int w, int d, double v)
{
    static locale_t cloc;
    if (!cloc) cloc = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0);
    locale_t old = cloc ? uselocale(cloc) : (locale_t)0;
    int n = snprintf(buf, cap, fmt, w, d, v);
    if (cloc) uselocale(old);
    return n;
}

/* ---------------------------------------------------------------- files */

/* an existing file base.ext (lower- or upper-case extension) or NULL; malloc'd */
static char *companion(const char *base, const char *ext)
{
    size_t n = strlen(base) + strlen(ext) + 2;
    char *p = malloc(n);
    if (!p) return NULL;
    snprintf(p, n, "%s.%s", base, ext);
    if (access(p, F_OK) == 0) return p;
    for (char *c = p + strlen(base) + 1; *c; c++) *c = (char)(*c >= 'a' && *c <= 'z' ? *c - 32 : *c);
    if (access(p, F_OK) == 0) return p;
    free(p);
    return NULL;
}

static char *with_ext(const char *base, const char *ext)
{
    size_t n = strlen(base) + strlen(ext) + 2;
    char *p = malloc(n);
    if (p) snprintf(p, n, "%s.%s", base, ext);
    return p;
}

/* normalised device path without a .shp/.shx/.dbf extension; malloc'd */
static char *shape_base(const char *path)
{
    char *p = kwg_path_normalize(path);
    if (!p) return NULL;
    char *dot = strrchr(p, '.'), *slash = strrchr(p, '/');
    if (dot && (!slash || dot > slash) &&
        (!strcasecmp(dot, ".shp") || !strcasecmp(dot, ".shx") || !strcasecmp(dot, ".dbf")))
        *dot = 0;
    return p;
}

static int open_files(shp_be *b, int writable)
{
    char *s = with_ext(b->base, "shp"), *d = with_ext(b->base, "dbf");
    const char *mode = writable ? "rb+" : "rb";
    b->shp = s ? SHPOpen(s, mode) : NULL;
    b->dbf = d ? DBFOpen(d, mode) : NULL;
    free(s); free(d);
    if (!b->shp || !b->dbf) {
        if (b->shp) SHPClose(b->shp);
        if (b->dbf) DBFClose(b->dbf);
        b->shp = NULL; b->dbf = NULL;
        return 0;
    }
    const char *cp = DBFGetCodePage(b->dbf);
    b->utf8 = cp && (!strcasecmp(cp, "UTF-8") || !strcasecmp(cp, "UTF8"));
    b->writable = writable;
    return 1;
}

static void close_files(shp_be *b)
{
    if (b->shp) SHPClose(b->shp);
    if (b->dbf) DBFClose(b->dbf);
    b->shp = NULL; b->dbf = NULL;
    b->writable = 0;
}

/* ---------------------------------------------------------------- geometry */

static kwg_geom *from_shp(const SHPObject *o)
{
    if (!o || o->nSHPType == SHPT_NULL || o->nVertices <= 0) return kwg_geom_new(0, 0, NULL);
    int base = kwg_shpt_base(o->nSHPType);
    kwg_geom *g = NULL;
    if (base == 1 || base == 8) {
        int n = base == 1 ? 1 : o->nVertices;
        int32_t *c = malloc(sizeof(int32_t) * n);
        if (!c) return NULL;
        for (int i = 0; i < n; i++) c[i] = 1;
        g = kwg_geom_new(o->nSHPType, n, c);
        free(c);
    } else if (base == 3 || base == 5) {
        int np = o->nParts > 0 ? o->nParts : 1;
        int32_t *c = malloc(sizeof(int32_t) * np);
        if (!c) return NULL;
        for (int i = 0; i < np; i++) {
            int s = o->nParts > 0 ? o->panPartStart[i] : 0;
            int e = (i + 1 < o->nParts) ? o->panPartStart[i + 1] : o->nVertices;
            c[i] = e - s;
        }
        g = kwg_geom_new(o->nSHPType, np, c);
        free(c);
    } else {
        return kwg_geom_new(0, 0, NULL);         /* multipatch: not a kind the program reads */
    }
    if (!g) return NULL;
    for (int i = 0; i < g->npts && i < o->nVertices; i++) {
        g->x[i] = o->padfX[i]; g->y[i] = o->padfY[i];
        g->z[i] = o->padfZ ? o->padfZ[i] : 0;
    }
    return g;
}

/* shapelib object of the layer's type from g (NULL or empty -> null shape) */
static SHPObject *to_shp(kwg_layer *L, const kwg_geom *g)
{
    if (!g || g->nseg == 0 || g->npts == 0 || L->geom_type == 0)
        return SHPCreateSimpleObject(SHPT_NULL, 0, NULL, NULL, NULL);
    int type = L->geom_type, base = kwg_shpt_base(type);
    const double *z = kwg_shpt_has_z(type) ? g->z : NULL;
    if (base == 1) return SHPCreateSimpleObject(type, 1, g->x, g->y, z);
    if (base == 8) return SHPCreateSimpleObject(type, g->npts, g->x, g->y, z);
    return SHPCreateObject(type, -1, g->nseg, g->seg_start, NULL, g->npts, g->x, g->y, z, NULL);
}

/* ---------------------------------------------------------------- attributes */

/* write one cell (UTF-8 text, NULL = null) into record rec, field f */
static int write_cell(kwg_layer *L, int rec, int f, const char *text)
{
    shp_be *b = SB(L);
    int w = 0, d = 0;
    char name[XBASE_FLDNAME_LEN_READ + 1];
    DBFGetFieldInfo(b->dbf, f, name, &w, &d);
    char letter = DBFGetNativeFieldType(b->dbf, f);
    char buf[512];
    double v;
    if (!text || !*text) return DBFWriteNULLAttribute(b->dbf, rec, f);
    switch (letter) {
    case 'N': case 'F':
        if (!kwg_parse_double(text, &v)) return DBFWriteNULLAttribute(b->dbf, rec, f);
        for (int dec = d; dec >= 0; dec--) {
            int n = fmt_c(buf, sizeof buf, "%*.*f", w, dec, v);
            if (n > 0 && n <= w) return DBFWriteAttributeDirectly(b->dbf, rec, f, buf);
        }
        return DBFWriteNULLAttribute(b->dbf, rec, f);        /* does not fit the field */
    case 'D': {
        int k = 0;
        for (const char *p = text; *p && k < 9; p++) if (*p >= '0' && *p <= '9') buf[k++] = *p;
        buf[k] = 0;
        if (k != 8) return DBFWriteNULLAttribute(b->dbf, rec, f);
        return DBFWriteAttributeDirectly(b->dbf, rec, f, buf);
    }
    case 'L':
        buf[0] = (char)(strchr("TtYy1", text[0]) ? 'T' : strchr("FfNn0", text[0]) ? 'F' : '?');
        buf[1] = 0;
        return DBFWriteAttributeDirectly(b->dbf, rec, f, buf);
    default: {
        char *o = utf8_to_dbf(b->utf8, text, w);
        if (!o) return 0;
        int ok = *o ? DBFWriteAttributeDirectly(b->dbf, rec, f, o) : DBFWriteNULLAttribute(b->dbf, rec, f);
        free(o);
        return ok;
    }
    }
}

static int write_row(kwg_layer *L, int rec, const kwg_row *row)
{
    int ok = 1;
    int nf = DBFGetFieldCount(SB(L)->dbf);
    for (int f = 0; f < nf; f++)
        if (!write_cell(L, rec, f, row ? kwg_row_cell(row, f) : NULL)) ok = 0;
    return ok;
}

/* ---------------------------------------------------------------- backend ops */

static int s_count(kwg_layer *L)
{
    int n = 0;
    if (SB(L)->shp) SHPGetInfo(SB(L)->shp, &n, NULL, NULL, NULL);   /* none if a reopen failed */
    return n;
}

static int s_is_deleted(kwg_layer *L, int i)
{
    shp_be *b = SB(L);
    return b->dbf && i >= 0 && i < DBFGetRecordCount(b->dbf) && DBFIsRecordDeleted(b->dbf, i);
}

static kwg_geom *s_read_geom(kwg_layer *L, int i)
{
    if (i < 0 || i >= s_count(L)) return NULL;
    if (s_is_deleted(L, i)) return kwg_geom_new(0, 0, NULL);
    SHPObject *o = SHPReadObject(SB(L)->shp, i);
    kwg_geom *g = from_shp(o);
    if (o) SHPDestroyObject(o);
    return g;
}

static kwg_row *s_read_row(kwg_layer *L, int i)
{
    shp_be *b = SB(L);
    if (i < 0 || i >= s_count(L)) return NULL;
    kwg_row *r = kwg_row_new(L->nfields);
    if (!r || i >= DBFGetRecordCount(b->dbf)) return r;
    for (int f = 0; f < L->nfields && f < DBFGetFieldCount(b->dbf); f++) {
        if (DBFIsAttributeNULL(b->dbf, i, f)) continue;
        const char *raw = DBFReadStringAttribute(b->dbf, i, f);
        if (!raw) continue;
        char letter = DBFGetNativeFieldType(b->dbf, f);
        char *t;
        if (letter == 'C' || letter == 'L' || letter == 'M') t = dbf_to_utf8(b, raw, strlen(raw));
        else t = strdup(raw);
        if (!t) continue;
        trim(t, letter != 'C');
        if (letter == 'N' || letter == 'F')
            for (char *c = t; *c; c++) if (*c == ',') *c = '.';
        kwg_row_set(r, f, t);
        free(t);
    }
    return r;
}

static int s_add(kwg_layer *L, kwg_row *row, kwg_geom *g)
{
    shp_be *b = SB(L);
    int idx = -1;
    SHPObject *o = b->writable ? to_shp(L, g) : NULL;
    if (o) {
        idx = SHPWriteObject(b->shp, -1, o);
        SHPDestroyObject(o);
    }
    if (idx >= 0) {
        /* keep the DBF in step with the .shp: null records for any gap, then this row */
        for (int k = DBFGetRecordCount(b->dbf); k < idx; k++) write_row(L, k, NULL);
        if (!write_row(L, idx, row)) idx = -1;
    }
    kwg_row_free(row);
    kwg_geom_free(g);
    return idx;
}

static int s_update_geom(kwg_layer *L, int i, kwg_geom *g)
{
    shp_be *b = SB(L);
    int ok = 0;
    SHPObject *o = b->writable ? to_shp(L, g) : NULL;
    if (o) {
        ok = SHPWriteObject(b->shp, i, o) == i;
        SHPDestroyObject(o);
    }
    kwg_geom_free(g);
    return ok;
}

static int s_update_row(kwg_layer *L, int i, kwg_row *row)
{
    int ok = SB(L)->writable && write_row(L, i, row);
    kwg_row_free(row);
    return ok;
}

static int s_del(kwg_layer *L, int i)
{
    shp_be *b = SB(L);
    if (!b->writable || i < 0) return 0;
    for (int k = DBFGetRecordCount(b->dbf); k <= i; k++) write_row(L, k, NULL);
    return DBFMarkRecordDeleted(b->dbf, i, 1) ? 1 : 0;
}

static int s_save(kwg_layer *L)
{
    shp_be *b = SB(L);
    if (!b->writable) return 1;
    SHPWriteHeader(b->shp);
    DBFUpdateHeader(b->dbf);
    return 1;
}

static int s_begin(kwg_layer *L)
{
    shp_be *b = SB(L);
    if (b->writable) return 1;
    close_files(b);
    if (open_files(b, 1)) return 1;
    open_files(b, 0);
    return 0;
}

/* rewrite the three files without the deleted records, then put them in place and reopen */
static int s_pack(kwg_layer *L)
{
    shp_be *b = SB(L);
    int n = s_count(L), ndel = 0;
    for (int i = 0; i < n; i++) ndel += s_is_deleted(L, i);
    if (!ndel) return 1;
    s_save(L);
    char *tmp = malloc(strlen(b->base) + 16);
    if (!tmp) return 0;
    sprintf(tmp, "%s.kwgpack", b->base);
    char *ts = with_ext(tmp, "shp"), *td = with_ext(tmp, "dbf");
    int type = 0;
    SHPGetInfo(b->shp, NULL, &type, NULL, NULL);
    SHPHandle ns = SHPCreate(ts, type);
    DBFHandle nd = DBFCloneEmpty(b->dbf, td);
    int ok = ns && nd, k = 0, len = b->dbf->nRecordLength;
    char *tuple = malloc(len > 0 ? len : 1);
    if (!tuple) ok = 0;
    for (int i = 0; ok && i < n; i++) {
        if (s_is_deleted(L, i)) continue;
        SHPObject *o = SHPReadObject(b->shp, i);
        if (!o) o = SHPCreateSimpleObject(SHPT_NULL, 0, NULL, NULL, NULL);
        ok = o && SHPWriteObject(ns, -1, o) == k;
        if (o) SHPDestroyObject(o);
        if (!ok) break;
        if (i < DBFGetRecordCount(b->dbf)) {
            const char *t = DBFReadTuple(b->dbf, i);
            ok = t && (memcpy(tuple, t, len), DBFWriteTuple(nd, k, tuple));
        } else {
            for (int f = 0; f < DBFGetFieldCount(nd); f++) DBFWriteNULLAttribute(nd, k, f);
        }
        k++;
    }
    free(tuple);
    if (ns) SHPClose(ns);
    if (nd) DBFClose(nd);
    if (ok && b->dbf->iLanguageDriver) {           /* DBFCloneEmpty drops the language driver id */
        FILE *fp = fopen(td, "rb+");
        ok = fp && fseek(fp, 29, SEEK_SET) == 0 && fputc(b->dbf->iLanguageDriver, fp) != EOF;
        if (fp && fclose(fp) != 0) ok = 0;
    }
    static const char *ext[3] = { "shp", "shx", "dbf" };
    if (ok) {
        int w = b->writable;
        close_files(b);
        for (int e = 0; e < 3; e++) {
            char *src = with_ext(tmp, ext[e]), *dst = companion(b->base, ext[e]);
            if (!dst) dst = with_ext(b->base, ext[e]);
            if (!src || !dst || rename(src, dst) != 0) ok = 0;
            free(src); free(dst);
        }
        if (!open_files(b, w)) { ok = 0; open_files(b, 0); }
    } else {
        for (int e = 0; e < 3; e++) { char *p = with_ext(tmp, ext[e]); if (p) unlink(p); free(p); }
    }
    char *cpg = with_ext(tmp, "cpg");                /* written by DBFCloneEmpty; the layer's own stays */
    if (cpg) unlink(cpg);
    free(cpg); free(ts); free(td); free(tmp);
    return ok;
}

static int s_extent(kwg_layer *L, double *minx, double *miny, double *maxx, double *maxy)
{
    int n = 0;
    double mn[4], mx[4];
    if (!SB(L)->shp) return 0;
    SHPGetInfo(SB(L)->shp, &n, NULL, mn, mx);
    if (n <= 0) return 0;
    *minx = mn[0]; *miny = mn[1]; *maxx = mx[0]; *maxy = mx[1];
    return 1;
}

static void s_close(kwg_layer *L)
{
    shp_be *b = SB(L);
    if (!b) return;
    close_files(b);
    free(b->base);
    free(b);
    L->be = NULL;
}

static const kwg_backend_ops shp_ops = {
    .name = "shape",
    .count = s_count, .read_geom = s_read_geom, .read_row = s_read_row, .is_deleted = s_is_deleted,
    .add = s_add, .update_geom = s_update_geom, .update_row = s_update_row, .del = s_del,
    .begin_edit = s_begin, .save = s_save, .pack = s_pack, .extent = s_extent, .close = s_close,
};

/* ---------------------------------------------------------------- exports */

/* fieldnames "ID,NAME" (plain comma-joined); fieldtypes FieldType 1 String, 2 Int, 3 Double, 4 Date;
 * geomType a NorteZa.Geometry.GeometryType (engine.md §8.1). */
KWG_API int KWG_SHAPELAYER_CREATE(const char *shape_name, const char *fieldnames, const int *fieldtypes, const int *fieldlens, int fields, int geomType, int bReplace)
{
    KWG_GUARD;
    int shpt = kwg_geomtype_in(geomType);
    if (!shape_name || !fieldnames || !fieldtypes || fields <= 0 || shpt < 0) return 0;
    for (int i = 0; i < fields; i++) if (fieldtypes[i] < FT_STRING || fieldtypes[i] > FT_DATE) return 0;
    char *names = kwg_strdup(fieldnames), *base = shape_base(shape_name);
    char **nm = calloc(fields, sizeof(char *));
    int ok = names && base && nm, k = 0;
    char *save = NULL;
    for (char *t = ok ? strtok_r(names, ",", &save) : NULL; t && k < fields; t = strtok_r(NULL, ",", &save)) nm[k++] = t;
    if (k != fields) ok = 0;
    char *ps = ok ? with_ext(base, "shp") : NULL, *pd = ok ? with_ext(base, "dbf") : NULL, *old = NULL;
    if (ok && !bReplace && (old = companion(base, "shp")) != NULL) ok = 0;
    free(old);
    SHPHandle h = NULL;
    DBFHandle d = NULL;
    if (ok) {
        h = SHPCreate(ps, shpt);
        d = DBFCreateEx(pd, KWG_DBF_CODEPAGE);       /* writes the .cpg */
        ok = h && d;
    }
    if (ok) d->iLanguageDriver = KWG_DBF_LDID_KOREAN;
    for (int i = 0; ok && i < fields; i++) {
        int len = fieldlens ? fieldlens[i] : 0, r;
        char *fname = utf8_to_dbf(0, nm[i], XBASE_FLDNAME_LEN_WRITE);
        if (!fname) { ok = 0; break; }
        switch (fieldtypes[i]) {
        case FT_STRING: if (len <= 0 || len > 254) len = 254; r = DBFAddField(d, fname, FTString, len, 0); break;
        case FT_INT:    if (len <= 0 || len > 18) len = 10; r = DBFAddField(d, fname, FTInteger, len, 0); break;
        case FT_DOUBLE: {
            if (len <= 2 || len > 30) len = 19;
            int dec = len - 2 < 6 ? len - 2 : 6;
            r = DBFAddField(d, fname, FTDouble, len, dec);
            break;
        }
        default:        r = DBFAddNativeFieldType(d, fname, 'D', 8, 0); break;
        }
        free(fname);
        if (r < 0) ok = 0;
    }
    if (h) SHPClose(h);
    if (d) DBFClose(d);
    if (!ok && (h || d)) {                         /* leave no half-made layer behind */
        static const char *ext[4] = { "shp", "shx", "dbf", "cpg" };
        for (int e = 0; e < 4; e++) { char *p = with_ext(base, ext[e]); if (p) unlink(p); free(p); }
    }
    free(ps); free(pd); free(nm); free(names); free(base);
    return ok ? 1 : 0;
}

KWG_API int KWG_SHAPELAYER_OPEN(const char *shape_name, int edit)
{
    KWG_GUARD;
    if (!shape_name) return 0;
    shp_be *b = calloc(1, sizeof *b);
    if (!b) return 0;
    b->base = shape_base(shape_name);
    if (!b->base || !open_files(b, edit ? 1 : 0)) { free(b->base); free(b); return 0; }
    int type = 0;
    SHPGetInfo(b->shp, NULL, &type, NULL, NULL);
    kwg_layer *L = kwg_layer_new(LT_FEATURE, FC_SHAPE, type, b->base, NULL, &shp_ops, b);
    if (!L) { close_files(b); free(b->base); free(b); return 0; }
    for (int f = 0; f < DBFGetFieldCount(b->dbf); f++) {
        char raw[XBASE_FLDNAME_LEN_READ + 1] = "";
        int w = 0, d = 0, t;
        DBFGetFieldInfo(b->dbf, f, raw, &w, &d);
        char letter = DBFGetNativeFieldType(b->dbf, f);
        switch (letter) {
        case 'C': case 'L': t = FT_STRING; break;
        case 'N': case 'F': t = d == 0 ? FT_INT : FT_DOUBLE; break;
        case 'D': t = FT_DATE; break;
        default:  t = FT_NOTTYPE; break;
        }
        char *name = dbf_to_utf8(b, raw, strlen(raw));
        kwg_layer_add_field(L, name ? name : raw, t, w, d, letter);
        free(name);
    }
    L->is_edit = b->writable;
    return L->id;
}

/* A group of shapefiles shown as one layer: nothing documents it (engine.md §2.5). */
KWG_API int KWG_SHAPEGROUPLAYER_OPEN(const char *shp_name, int edit)
{
    KWG_GUARD;
    static int warned;
    kwg_warn_once(&warned, "shape group layers are not supported (no documented format)");
    return 0;
}

static int copy_file(const char *src, const char *dst)
{
    struct stat a, b;
    if (stat(src, &a) == 0 && stat(dst, &b) == 0 && a.st_dev == b.st_dev && a.st_ino == b.st_ino) return 1;
    FILE *in = fopen(src, "rb");
    if (!in) return 0;
    FILE *out = fopen(dst, "wb");
    if (!out) { fclose(in); return 0; }
    char buf[65536];
    size_t n;
    int ok = 1;
    while ((n = fread(buf, 1, sizeof buf, in)) > 0) if (fwrite(buf, 1, n, out) != n) { ok = 0; break; }
    if (ferror(in)) ok = 0;
    fclose(in);
    if (fclose(out) != 0) ok = 0;
    return ok;
}

/* copies .shp/.shx/.dbf (and .prj/.cpg when present) to filenamenoext.* */
KWG_API int KWG_SHAPELAYER_COPYTO(int shplayer_ptr, const char *filenamenoext)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(shplayer_ptr);
    if (!L || L->fc_type != FC_SHAPE || !L->be || !filenamenoext) return 0;
    shp_be *b = SB(L);
    s_save(L);
    char *dbase = shape_base(filenamenoext);
    if (!dbase) return 0;
    static const char *ext[5] = { "shp", "shx", "dbf", "prj", "cpg" };
    int ok = 1;
    for (int e = 0; ok && e < 5; e++) {
        char *src = companion(b->base, ext[e]), *dst = with_ext(dbase, ext[e]);
        if (!src) ok = e >= 3;                   /* .prj and .cpg are optional */
        else ok = dst && copy_file(src, dst);
        free(src); free(dst);
    }
    free(dbase);
    return ok;
}

KWG_API void KWG_SHAPELAYER_EXT(char *shape_ext)
{
    KWG_GUARD;
    kwg_outstr(shape_ext, "shp");
}

/* The .ksi spatial index format is undocumented: no index is made, searches run without one
 * (engine.md §2.7). */
KWG_API int KWG_SPATIAL_CREATE(int featurelayer_ptr, const char *sie_name)
{
    KWG_GUARD;
    static int warned;
    kwg_warn_once(&warned, "the .ksi spatial index is not supported (no documented format); searches run without it");
    return 0;
}

KWG_API int KWG_SPATIAL_OPEN(int featurelayer_ptr, const char *sie_name)
{
    KWG_GUARD;
    return 0;
}
