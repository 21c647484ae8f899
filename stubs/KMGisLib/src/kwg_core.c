/*
 * kwg_core.c - KMGisLib stand-in (libKMGisLib.so): the core of the native map engine replacement.
 * Global recursive lock, handle table (positive 32-bit ids, type tag, refcount; engine.md §0.3),
 * output-string helper (255 bytes UTF-8, §0.4), Windows-CE path normalisation, code mapping (§8).
 */
#define _GNU_SOURCE
#include "kwg_internal.h"
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <dirent.h>
#include <sys/stat.h>
#include <locale.h>

/* ---------------------------------------------------------------- lock */
static pthread_mutex_t g_lock;
static pthread_once_t g_lock_once = PTHREAD_ONCE_INIT;

static void lock_init(void)
{
    pthread_mutexattr_t a;
    pthread_mutexattr_init(&a);
    pthread_mutexattr_settype(&a, PTHREAD_MUTEX_RECURSIVE);
    pthread_mutex_init(&g_lock, &a);
    pthread_mutexattr_destroy(&a);
}

void kwg_lock(void)
{
    pthread_once(&g_lock_once, lock_init);
    pthread_mutex_lock(&g_lock);
}

void kwg_unlock(void) { pthread_mutex_unlock(&g_lock); }

void kwg_guard_release(int *dummy) { (void)dummy; kwg_unlock(); }

/* ---------------------------------------------------------------- handle table
 * Slots live in a growing array; an open-addressed index maps id -> slot. Ids increase
 * monotonically and wrap at INT32_MAX, skipping live ids, so a stale id is not soon reused. */
typedef struct {
    int32_t id;
    int tag;
    int refs;
    void *obj;
    kwg_free_fn fr;
} hslot;

static hslot *g_slots;          /* hash table keyed by id, linear probing */
static size_t g_cap;            /* power of two */
static size_t g_live, g_used;   /* live entries, live + tombstones */
static int32_t g_next = 1;

#define TOMB (-1)

static size_t hidx(int32_t id) { return ((uint32_t)id * 2654435761u) & (g_cap - 1); }

static hslot *hfind(int32_t id)
{
    if (id <= 0 || !g_cap) return NULL;
    for (size_t i = hidx(id), n = 0; n < g_cap; i = (i + 1) & (g_cap - 1), n++) {
        if (g_slots[i].id == 0) return NULL;
        if (g_slots[i].id == id) return &g_slots[i];
    }
    return NULL;
}

static int hgrow(void)
{
    size_t ncap = g_cap ? g_cap * 2 : 1024;
    if (g_cap && g_live * 4 < g_cap) ncap = g_cap;     /* only tombstones: rehash same size */
    hslot *ns = calloc(ncap, sizeof(hslot));
    if (!ns) return 0;
    hslot *old = g_slots; size_t ocap = g_cap;
    g_slots = ns; g_cap = ncap; g_used = g_live;
    for (size_t i = 0; i < ocap; i++) {
        if (old[i].id > 0) {
            size_t j = hidx(old[i].id);
            while (g_slots[j].id != 0) j = (j + 1) & (g_cap - 1);
            g_slots[j] = old[i];
        }
    }
    free(old);
    return 1;
}

int32_t kwg_h_new(int tag, void *obj, kwg_free_fn fr)
{
    KWG_GUARD;
    if (!obj) return 0;
    if ((g_used + 1) * 2 > g_cap && !hgrow()) return 0;
    int32_t id;
    do {
        id = g_next;
        g_next = (g_next == INT32_MAX) ? 1 : g_next + 1;
    } while (hfind(id));
    size_t j = hidx(id);
    while (g_slots[j].id > 0) j = (j + 1) & (g_cap - 1);
    if (g_slots[j].id == 0) g_used++;
    g_slots[j].id = id; g_slots[j].tag = tag; g_slots[j].refs = 1;
    g_slots[j].obj = obj; g_slots[j].fr = fr;
    g_live++;
    return id;
}

void *kwg_h_get(int32_t id, int tag)
{
    KWG_GUARD;
    hslot *s = hfind(id);
    if (!s || s->refs <= 0) return NULL;
    if (tag != KT_NONE && s->tag != tag) return NULL;
    return s->obj;
}

int kwg_h_tag(int32_t id)
{
    KWG_GUARD;
    hslot *s = hfind(id);
    return (s && s->refs > 0) ? s->tag : KT_NONE;
}

int kwg_h_refcount(int32_t id)
{
    KWG_GUARD;
    hslot *s = hfind(id);
    return s ? s->refs : 0;
}

void kwg_h_ref(int32_t id)
{
    KWG_GUARD;
    hslot *s = hfind(id);
    if (s && s->refs > 0) s->refs++;
}

void kwg_h_unref(int32_t id)
{
    KWG_GUARD;
    hslot *s = hfind(id);
    if (!s || s->refs <= 0) return;
    if (--s->refs > 0) return;
    void *obj = s->obj; kwg_free_fn fr = s->fr;
    s->id = TOMB; s->obj = NULL; s->fr = NULL; s->tag = KT_NONE;
    g_live--;
    if (fr) fr(obj);   /* may unref children (table may be touched; s is not used after) */
}

/* ---------------------------------------------------------------- strings */
void kwg_outstr(char *dst, const char *src)
{
    if (!dst) return;
    if (!src) { dst[0] = 0; return; }
    size_t n = strlen(src);
    if (n > KWG_OUTBUF) {
        n = KWG_OUTBUF;
        while (n > 0 && ((unsigned char)src[n] & 0xC0) == 0x80) n--;   /* cut before a continuation byte */
    }
    memcpy(dst, src, n);
    dst[n] = 0;
}

char *kwg_strdup(const char *s) { return strdup(s ? s : ""); }

void kwg_warn_once(int *flag, const char *msg)
{
    if (flag && *flag) return;
    if (flag) *flag = 1;
    fprintf(stderr, "KMGisLib: %s\n", msg);
}

static locale_t g_cloc;
static pthread_once_t g_cloc_once = PTHREAD_ONCE_INIT;
static void cloc_init(void) { g_cloc = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0); }

int kwg_parse_double(const char *s, double *out)
{
    if (!s) return 0;
    char buf[128]; size_t n = 0;
    while (*s == ' ' || *s == '\t') s++;
    for (; *s && n < sizeof buf - 1; s++) buf[n++] = (*s == ',') ? '.' : *s;
    while (n > 0 && (buf[n - 1] == ' ' || buf[n - 1] == '\t')) n--;
    buf[n] = 0;
    if (!n) return 0;
    /* strtod is locale dependent: parse with the C locale */
    char *end;
    pthread_once(&g_cloc_once, cloc_init);
    double v = g_cloc ? strtod_l(buf, &end, g_cloc) : strtod(buf, &end);
    if (end == buf || *end) return 0;
    *out = v;
    return 1;
}

/* ---------------------------------------------------------------- paths */
static void resolve_ci(char *path)
{
    /* walk components; where one is missing, look for a case-insensitive match in its folder */
    struct stat st;
    if (stat(path, &st) == 0) return;
    char *p = path + 1;
    while (1) {
        char *slash = strchr(p, '/');
        if (slash) *slash = 0;
        if (stat(path, &st) != 0) {
            /* search the parent folder */
            char *base = strrchr(path, '/');
            char save = *base; *base = 0;
            const char *dir = (base == path) ? "/" : path;
            DIR *d = opendir(dir);
            int found = 0;
            if (d) {
                struct dirent *e;
                while ((e = readdir(d))) {
                    if (strcasecmp(e->d_name, base + 1) == 0 && strlen(e->d_name) == strlen(base + 1)) {
                        memcpy(base + 1, e->d_name, strlen(e->d_name));
                        found = 1; break;
                    }
                }
                closedir(d);
            }
            *base = save;
            if (!found) { if (slash) *slash = '/'; return; }
        }
        if (!slash) return;
        *slash = '/';
        p = slash + 1;
    }
}

char *kwg_path_normalize(const char *in)
{
    if (!in) return NULL;
    size_t n = strlen(in);
    char *out = malloc(n + 1);
    if (!out) return NULL;
    size_t k = 0;
    for (size_t i = 0; i < n; i++) {
        char c = in[i] == '\\' ? '/' : in[i];
        if (c == '/' && k > 0 && out[k - 1] == '/') continue;
        out[k++] = c;
    }
    out[k] = 0;
    if (out[0] == '/') resolve_ci(out);
    return out;
}

/* ---------------------------------------------------------------- codes */
int kwg_geomtype_in(int t)
{
    switch (t) {
    case 0: return 0;
    case 1: return 1;
    case 2: return 8;
    case 3: return 3;
    case 4: return 5;
    case 5: return 5;
    case 8: return 8;
    case 11: case 13: case 15: case 18:
    case 21: case 23: case 25: case 28: return t;
    default: return -1;
    }
}

int kwg_shpt_base(int shpt)
{
    switch (shpt) {
    case 1: case 11: case 21: return 1;
    case 3: case 13: case 23: return 3;
    case 5: case 15: case 25: return 5;
    case 8: case 18: case 28: return 8;
    default: return 0;
    }
}

int kwg_shpt_has_z(int shpt) { return shpt >= 11 && shpt <= 18; }
