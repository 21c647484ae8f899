/*
 * kwg_query.c - KMGisLib stand-in: the searches behind the managed feature cursor (engine.md §2.7):
 * by where clause, by a point with a buffer (map units), by intersection with a polygon, and one
 * id per distinct value of a field. Ids are written in ascending record order, at most
 * GET_GEOMETRY_COUNT of them; deleted records never match.
 */
#include "kwg_internal.h"
#include <stdlib.h>
#include <string.h>
#include <math.h>

static double seg_dist2(double px, double py, double ax, double ay, double bx, double by)
{
    double dx = bx - ax, dy = by - ay, l2 = dx * dx + dy * dy, t = 0;
    if (l2 > 0) {
        t = ((px - ax) * dx + (py - ay) * dy) / l2;
        t = t < 0 ? 0 : t > 1 ? 1 : t;
    }
    double qx = ax + t * dx - px, qy = ay + t * dy - py;
    return qx * qx + qy * qy;
}

/* even-odd test over all rings of g */
static int inside_rings(const kwg_geom *g, double px, double py)
{
    int in = 0;
    for (int k = 0; k < g->nseg; k++) {
        int s = g->seg_start[k], n = g->seg_count[k];
        for (int i = 0, j = n - 1; i < n; j = i++) {
            double xi = g->x[s + i], yi = g->y[s + i], xj = g->x[s + j], yj = g->y[s + j];
            if (((yi > py) != (yj > py)) && (px < (xj - xi) * (py - yi) / (yj - yi) + xi)) in = !in;
        }
    }
    return in;
}

static int point_in_poly(const POINTD *p, int n, double px, double py)
{
    int in = 0;
    for (int i = 0, j = n - 1; i < n; j = i++) {
        if (((p[i].y > py) != (p[j].y > py)) && (px < (p[j].x - p[i].x) * (py - p[i].y) / (p[j].y - p[i].y) + p[i].x)) in = !in;
    }
    return in;
}

static int geom_near_point(const kwg_geom *g, double px, double py, double buf)
{
    if (g->npts == 0) return 0;
    if (px < g->minx - buf || px > g->maxx + buf || py < g->miny - buf || py > g->maxy + buf) return 0;
    double b2 = buf * buf;
    int base = kwg_shpt_base(g->type);
    if (base == 5 && inside_rings(g, px, py)) return 1;
    for (int k = 0; k < g->nseg; k++) {
        int s = g->seg_start[k], n = g->seg_count[k];
        if (base == 1 || base == 8 || n == 1) {
            for (int i = 0; i < n; i++) {
                double dx = g->x[s + i] - px, dy = g->y[s + i] - py;
                if (dx * dx + dy * dy <= b2) return 1;
            }
            continue;
        }
        int m = (base == 5) ? n : n - 1;         /* polygon rings are closed implicitly too */
        for (int i = 0; i < m; i++) {
            int j = (i + 1) % n;
            if (seg_dist2(px, py, g->x[s + i], g->y[s + i], g->x[s + j], g->y[s + j]) <= b2) return 1;
        }
    }
    return 0;
}

static int segs_cross(double ax, double ay, double bx, double by, double cx, double cy, double dx, double dy)
{
    double d1 = (dx - cx) * (ay - cy) - (dy - cy) * (ax - cx);
    double d2 = (dx - cx) * (by - cy) - (dy - cy) * (bx - cx);
    double d3 = (bx - ax) * (cy - ay) - (by - ay) * (cx - ax);
    double d4 = (bx - ax) * (dy - ay) - (by - ay) * (dx - ax);
    if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0))) return 1;
    /* touching / collinear overlap */
    if (seg_dist2(ax, ay, cx, cy, dx, dy) == 0 || seg_dist2(bx, by, cx, cy, dx, dy) == 0 ||
        seg_dist2(cx, cy, ax, ay, bx, by) == 0 || seg_dist2(dx, dy, ax, ay, bx, by) == 0) return 1;
    return 0;
}

static int geom_hits_polygon(const kwg_geom *g, const POINTD *q, int nq)
{
    if (g->npts == 0 || nq < 1) return 0;
    for (int i = 0; i < g->npts; i++)
        if (nq >= 3 && point_in_poly(q, nq, g->x[i], g->y[i])) return 1;
    int base = kwg_shpt_base(g->type);
    for (int k = 0; k < g->nseg; k++) {
        int s = g->seg_start[k], n = g->seg_count[k];
        if (base == 1 || base == 8) {
            for (int i = 0; i < n; i++)
                for (int e = 0; e < nq; e++) {
                    int f = (e + 1) % nq;
                    if (seg_dist2(g->x[s + i], g->y[s + i], q[e].x, q[e].y, q[f].x, q[f].y) == 0) return 1;
                }
            continue;
        }
        int m = (base == 5) ? n : n - 1;
        for (int i = 0; i < m; i++) {
            int j = (i + 1) % n;
            for (int e = 0; e < nq; e++) {
                int f = (e + 1) % nq;
                if (segs_cross(g->x[s + i], g->y[s + i], g->x[s + j], g->y[s + j], q[e].x, q[e].y, q[f].x, q[f].y)) return 1;
            }
        }
    }
    if (base == 5 && inside_rings(g, q[0].x, q[0].y)) return 1;
    return 0;
}

/* common loop: spatial test (kind 0 none, 1 point, 2 polygon) and attribute clause */
static int search(int layer, const char *sql, int kind, double px, double py, double buf,
                  const POINTD *pts, int npts, int *ids, int *count)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(layer);
    if (!L || !ids || !count) return 0;
    if (kind == 1 && (!isfinite(px) || !isfinite(py) || !isfinite(buf))) return 0;
    if (kind == 2 && (!pts || npts < 1)) return 0;
    if (buf < 0) buf = 0;
    kwg_sql *q = kwg_sql_compile(L, sql);
    if (!q) return 0;
    int n = kwg_layer_count(L), found = 0;
    for (int i = 0; i < n; i++) {
        if (kwg_layer_is_deleted(L, i)) continue;
        if (kind) {
            kwg_geom *g = kwg_layer_read_geom(L, i);
            int hit = g && (kind == 1 ? geom_near_point(g, px, py, buf) : geom_hits_polygon(g, pts, npts));
            kwg_geom_free(g);
            if (!hit) continue;
        }
        if (!kwg_sql_is_empty(q)) {
            kwg_row *r = kwg_layer_read_row(L, i);
            int m = r && kwg_sql_match(q, r);
            kwg_row_free(r);
            if (!m) continue;
        }
        ids[found++] = i;
    }
    kwg_sql_free(q);
    *count = found;
    return 1;
}

KWG_API int KWG_FEATURELAYER_SEARCHBYSQL(int featurelayer_ptr, const char *psql, int *ids, int *count)
{
    return search(featurelayer_ptr, psql, 0, 0, 0, 0, NULL, 0, ids, count);
}

KWG_API int KWG_FEATURELAYER_SEARCHBYPOINT(int featurelayer_ptr, POINTD pt, double buffer, const char *psql, int *ids, int *count)
{
    return search(featurelayer_ptr, psql, 1, pt.x, pt.y, buffer, NULL, 0, ids, count);
}

KWG_API int KWG_FEATURELAYER_SEARCHBYPOLYGON(int featurelayer_ptr, const POINTD *pts, int ptscount, const char *psql, int *ids, int *count)
{
    return search(featurelayer_ptr, psql, 2, 0, 0, 0, pts, ptscount, ids, count);
}

/* one id per distinct value of field nField (its first record), ascending */
KWG_API int KWG_FEATURELAYER_GET_GROUPIDLIST(int featurelayer_ptr, int nField, int *arr_nId, int *nIdCount)
{
    KWG_GUARD;
    kwg_layer *L = kwg_featurelayer_get(featurelayer_ptr);
    if (!L || !arr_nId || !nIdCount || nField < 0 || nField >= L->nfields) return 0;
    int n = kwg_layer_count(L), found = 0;
    char **seen = calloc(n ? n : 1, sizeof(char *));
    if (!seen) return 0;
    for (int i = 0; i < n; i++) {
        if (kwg_layer_is_deleted(L, i)) continue;
        kwg_row *r = kwg_layer_read_row(L, i);
        const char *c = kwg_row_cell(r, nField);
        const char *v = c ? c : "";
        int dup = 0;
        for (int k = 0; k < found && !dup; k++) dup = strcmp(seen[k], v) == 0;
        if (!dup) { seen[found] = strdup(v); arr_nId[found] = i; found++; }
        kwg_row_free(r);
    }
    for (int k = 0; k < found; k++) free(seen[k]);
    free(seen);
    *nIdCount = found;
    return 1;
}
