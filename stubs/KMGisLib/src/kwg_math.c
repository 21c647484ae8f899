/*
 * kwg_math.c - KMGisLib stand-in: geometry math exports (engine.md §2.13): polygon area,
 * segment intersection, segment angle.
 */
#include "kwg_internal.h"
#include <math.h>

/* Signed area: positive for clockwise rings (shapefile outer rings), negative for counter-
 * clockwise ones (holes), so summing the parts of a shapefile polygon gives outer minus holes
 * (the negated shoelace sum, implicitly closed). Fewer than 3 points give 0. */
KWG_API void KWG_MATH_AREA_POLYGON(int nCount, const POINTD *p, double *area)
{
    KWG_GUARD;
    if (!area) return;
    if (nCount < 3 || !p) { *area = 0; return; }
    double a = 0;
    for (int i = 0; i < nCount; i++) {
        int j = (i + 1) % nCount;
        a += p[i].x * p[j].y - p[j].x * p[i].y;
    }
    *area = -a / 2;
}

/* Intersection point of the closed segments p11-p12 and p21-p22: TRUE with *p when they meet
 * in one point; FALSE for parallel, collinear or disjoint segments. */
KWG_API int KWGIntersection(POINTD p11, POINTD p12, POINTD p21, POINTD p22, POINTD *p)
{
    KWG_GUARD;
    double d1x = p12.x - p11.x, d1y = p12.y - p11.y;
    double d2x = p22.x - p21.x, d2y = p22.y - p21.y;
    double den = d1x * d2y - d1y * d2x;
    double scale = fabs(d1x) + fabs(d1y) + fabs(d2x) + fabs(d2y);
    if (den == 0 || fabs(den) <= 1e-12 * scale * scale) return 0;
    double ex = p21.x - p11.x, ey = p21.y - p11.y;
    double t = (ex * d2y - ey * d2x) / den;
    double u = (ex * d1y - ey * d1x) / den;
    const double eps = 1e-12;
    if (t < -eps || t > 1 + eps || u < -eps || u > 1 + eps) return 0;
    if (p) { p->x = p11.x + t * d1x; p->y = p11.y + t * d1y; }
    return 1;
}

/* Signed angle in degrees from the vector o->s to the vector o->d, counter-clockwise positive,
 * in (-180, 180]. */
KWG_API void KWG_MATH_SEGMENT_ANGLE(POINTD o, POINTD s, POINTD d, double *angle)
{
    KWG_GUARD;
    if (!angle) return;
    double a1 = atan2(s.y - o.y, s.x - o.x), a2 = atan2(d.y - o.y, d.x - o.x);
    double a = (a2 - a1) * 180.0 / M_PI;
    while (a <= -180) a += 360;
    while (a > 180) a -= 360;
    *angle = a;
}
