/*
 * kwg_sql.c - KMGisLib stand-in: where-clause parser and evaluator for attribute queries
 * (engine.md §2.7): field names (case-insensitive, "quoted" or [bracketed]), 'text' ('' escape)
 * and number literals, = <> != < <= > >=, [NOT] LIKE (% and _, ASCII case-insensitive),
 * IS [NOT] NULL, [NOT] IN (...), AND OR NOT and parentheses. Three-valued logic: a record
 * matches when the clause is TRUE.
 */
#include "kwg_internal.h"
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <stdio.h>

enum { TK_END, TK_IDENT, TK_STR, TK_NUM, TK_OP, TK_LP, TK_RP, TK_COMMA, TK_ERR };
typedef struct { int kind; char *text; } tok;

enum { OPD_FIELD, OPD_STR, OPD_NUM };
typedef struct { int kind; int field; char *text; double num; } opd;

enum { N_OR, N_AND, N_NOT, N_CMP, N_LIKE, N_ISNULL, N_IN, N_TRUTH };
typedef struct node {
    int kind, neg;
    char op[3];
    struct node *a, *b;
    opd l, r;
    opd *list; int nlist;
} node;

struct kwg_sql { node *root; kwg_layer *L; };

typedef struct { const char *s; size_t p; tok cur; kwg_layer *L; int err; } parser;

static int ident_char(unsigned char c) { return isalnum(c) || c == '_' || c >= 0x80; }

static void next(parser *ps)
{
    free(ps->cur.text); ps->cur.text = NULL;
    const char *s = ps->s;
    while (s[ps->p] && isspace((unsigned char)s[ps->p])) ps->p++;
    char c = s[ps->p];
    if (!c) { ps->cur.kind = TK_END; return; }
    size_t st = ps->p;
    if (c == '(') { ps->p++; ps->cur.kind = TK_LP; return; }
    if (c == ')') { ps->p++; ps->cur.kind = TK_RP; return; }
    if (c == ',') { ps->p++; ps->cur.kind = TK_COMMA; return; }
    if (c == '\'') {
        size_t cap = strlen(s + st) + 1, k = 0;
        char *t = malloc(cap);
        ps->p++;
        while (1) {
            if (!s[ps->p]) { free(t); ps->cur.kind = TK_ERR; return; }
            if (s[ps->p] == '\'') {
                if (s[ps->p + 1] == '\'') { t[k++] = '\''; ps->p += 2; continue; }
                ps->p++; break;
            }
            t[k++] = s[ps->p++];
        }
        t[k] = 0; ps->cur.kind = TK_STR; ps->cur.text = t; return;
    }
    if (c == '"' || c == '[') {
        char close = c == '"' ? '"' : ']';
        const char *e = strchr(s + st + 1, close);
        if (!e) { ps->cur.kind = TK_ERR; return; }
        ps->cur.kind = TK_IDENT; ps->cur.text = strndup(s + st + 1, e - (s + st + 1));
        ps->p = e - s + 1; return;
    }
    if (isdigit((unsigned char)c) || (c == '.' && isdigit((unsigned char)s[st + 1]))) {
        while (isdigit((unsigned char)s[ps->p]) || s[ps->p] == '.') ps->p++;
        if (s[ps->p] == 'e' || s[ps->p] == 'E') {
            ps->p++;
            if (s[ps->p] == '+' || s[ps->p] == '-') ps->p++;
            while (isdigit((unsigned char)s[ps->p])) ps->p++;
        }
        ps->cur.kind = TK_NUM; ps->cur.text = strndup(s + st, ps->p - st); return;
    }
    if (ident_char((unsigned char)c)) {
        while (ident_char((unsigned char)s[ps->p])) ps->p++;
        ps->cur.kind = TK_IDENT; ps->cur.text = strndup(s + st, ps->p - st); return;
    }
    static const char *ops[] = { "<>", "!=", "<=", ">=", "=", "<", ">", "-", NULL };
    for (int i = 0; ops[i]; i++) {
        size_t n = strlen(ops[i]);
        if (strncmp(s + st, ops[i], n) == 0) {
            ps->p += n; ps->cur.kind = TK_OP; ps->cur.text = strdup(ops[i]); return;
        }
    }
    ps->cur.kind = TK_ERR;
}

static int is_kw(parser *ps, const char *kw)
{
    return ps->cur.kind == TK_IDENT && ps->cur.text && strcasecmp(ps->cur.text, kw) == 0;
}

static void free_node(node *n)
{
    if (!n) return;
    free_node(n->a); free_node(n->b);
    free(n->l.text); free(n->r.text);
    for (int i = 0; i < n->nlist; i++) free(n->list[i].text);
    free(n->list);
    free(n);
}

static int parse_operand(parser *ps, opd *o)
{
    memset(o, 0, sizeof *o);
    int neg = 0;
    if (ps->cur.kind == TK_OP && strcmp(ps->cur.text, "-") == 0) { neg = 1; next(ps); }
    if (ps->cur.kind == TK_NUM) {
        o->kind = OPD_NUM;
        o->text = neg ? malloc(strlen(ps->cur.text) + 2) : strdup(ps->cur.text);
        if (neg) { o->text[0] = '-'; strcpy(o->text + 1, ps->cur.text); }
        kwg_parse_double(o->text, &o->num);
        next(ps); return 1;
    }
    if (neg) return 0;
    if (ps->cur.kind == TK_STR) { o->kind = OPD_STR; o->text = strdup(ps->cur.text); next(ps); return 1; }
    if (ps->cur.kind == TK_IDENT) {
        int f = kwg_layer_find_field(ps->L, ps->cur.text);
        if (f < 0) return 0;
        o->kind = OPD_FIELD; o->field = f; next(ps); return 1;
    }
    return 0;
}

static node *parse_or(parser *ps);

static node *mk(int kind) { node *n = calloc(1, sizeof *n); if (n) n->kind = kind; return n; }

static node *parse_pred(parser *ps)
{
    if (ps->cur.kind == TK_LP) {
        next(ps);
        node *n = parse_or(ps);
        if (!n || ps->cur.kind != TK_RP) { free_node(n); return NULL; }
        next(ps);
        return n;
    }
    node *n = mk(N_TRUTH);
    if (!n || !parse_operand(ps, &n->l)) { free_node(n); return NULL; }
    int neg = 0;
    if (is_kw(ps, "NOT")) { neg = 1; next(ps); }
    if (is_kw(ps, "LIKE")) {
        next(ps); n->kind = N_LIKE; n->neg = neg;
        if (!parse_operand(ps, &n->r)) { free_node(n); return NULL; }
    } else if (is_kw(ps, "IN")) {
        next(ps); n->kind = N_IN; n->neg = neg;
        if (ps->cur.kind != TK_LP) { free_node(n); return NULL; }
        next(ps);
        while (1) {
            opd *l = realloc(n->list, sizeof(opd) * (n->nlist + 1));
            if (!l) { free_node(n); return NULL; }
            n->list = l;
            if (!parse_operand(ps, &n->list[n->nlist])) { free_node(n); return NULL; }
            n->nlist++;
            if (ps->cur.kind == TK_COMMA) { next(ps); continue; }
            if (ps->cur.kind == TK_RP) { next(ps); break; }
            free_node(n); return NULL;
        }
    } else if (neg) {
        free_node(n); return NULL;
    } else if (is_kw(ps, "IS")) {
        next(ps); n->kind = N_ISNULL;
        if (is_kw(ps, "NOT")) { n->neg = 1; next(ps); }
        if (!is_kw(ps, "NULL")) { free_node(n); return NULL; }
        next(ps);
    } else if (ps->cur.kind == TK_OP && strcmp(ps->cur.text, "-") != 0) {
        n->kind = N_CMP;
        snprintf(n->op, sizeof n->op, "%s", ps->cur.text);
        next(ps);
        if (!parse_operand(ps, &n->r)) { free_node(n); return NULL; }
    }
    return n;
}

static node *parse_not(parser *ps)
{
    if (is_kw(ps, "NOT")) {
        next(ps);
        node *c = parse_not(ps);
        if (!c) return NULL;
        node *n = mk(N_NOT);
        if (!n) { free_node(c); return NULL; }
        n->a = c; return n;
    }
    return parse_pred(ps);
}

static node *parse_and(parser *ps)
{
    node *l = parse_not(ps);
    while (l && is_kw(ps, "AND")) {
        next(ps);
        node *r = parse_not(ps);
        node *n = r ? mk(N_AND) : NULL;
        if (!n) { free_node(l); free_node(r); return NULL; }
        n->a = l; n->b = r; l = n;
    }
    return l;
}

static node *parse_or(parser *ps)
{
    node *l = parse_and(ps);
    while (l && is_kw(ps, "OR")) {
        next(ps);
        node *r = parse_and(ps);
        node *n = r ? mk(N_OR) : NULL;
        if (!n) { free_node(l); free_node(r); return NULL; }
        n->a = l; n->b = r; l = n;
    }
    return l;
}

kwg_sql *kwg_sql_compile(kwg_layer *L, const char *sql)
{
    kwg_sql *q = calloc(1, sizeof *q);
    if (!q) return NULL;
    q->L = L;
    const char *s = sql ? sql : "";
    while (isspace((unsigned char)*s)) s++;
    if (!*s) return q;                        /* empty clause: every record */
    parser ps = { .s = s, .L = L };
    next(&ps);
    q->root = parse_or(&ps);
    int ok = q->root && ps.cur.kind == TK_END;
    free(ps.cur.text);
    if (!ok) { free_node(q->root); free(q); return NULL; }
    return q;
}

void kwg_sql_free(kwg_sql *q)
{
    if (!q) return;
    free_node(q->root);
    free(q);
}

/* value of an operand for a row: text (NULL = SQL NULL) and whether it is numeric */
typedef struct { const char *text; int numeric; int isnull; double num; int hasnum; } val;

static val get_val(kwg_sql *q, const opd *o, const kwg_row *row)
{
    val v = { 0 };
    if (o->kind == OPD_FIELD) {
        const kwg_field *f = &q->L->fields[o->field];
        v.text = kwg_row_cell(row, o->field);
        v.numeric = f->type == FT_INT || f->type == FT_DOUBLE;
        if (!v.text) v.isnull = 1;
        else if (v.numeric) {
            const char *t = v.text;
            while (*t == ' ') t++;
            if (!*t) v.isnull = 1;            /* an empty number is NULL */
        }
    } else {
        v.text = o->text;
        v.numeric = o->kind == OPD_NUM;
    }
    if (!v.isnull) v.hasnum = kwg_parse_double(v.text, &v.num);
    return v;
}

/* compare strings ignoring trailing blanks */
static int str_cmp(const char *a, const char *b)
{
    size_t la = strlen(a), lb = strlen(b);
    while (la && a[la - 1] == ' ') la--;
    while (lb && b[lb - 1] == ' ') lb--;
    size_t n = la < lb ? la : lb;
    int c = memcmp(a, b, n);
    if (c) return c;
    return la < lb ? -1 : la > lb ? 1 : 0;
}

static int cmp_vals(const val *a, const val *b)
{
    if ((a->numeric || b->numeric) && a->hasnum && b->hasnum)
        return a->num < b->num ? -1 : a->num > b->num ? 1 : 0;
    return str_cmp(a->text, b->text);
}

static int utf8_len(unsigned char c) { return c < 0x80 ? 1 : c < 0xE0 ? 2 : c < 0xF0 ? 3 : 4; }

static int like(const char *s, const char *p)
{
    while (*p) {
        if (*p == '%') {
            while (*p == '%') p++;
            if (!*p) return 1;
            for (; *s; s += utf8_len((unsigned char)*s))
                if (like(s, p)) return 1;
            return like(s, p);
        }
        if (!*s) return 0;
        if (*p == '_') { s += utf8_len((unsigned char)*s); p++; continue; }
        if (tolower((unsigned char)*s) != tolower((unsigned char)*p)) return 0;
        s++; p++;
    }
    return *s == 0;
}

/* 1 true, 0 false, -1 unknown */
static int eval(kwg_sql *q, const node *n, const kwg_row *row)
{
    switch (n->kind) {
    case N_OR: {
        int a = eval(q, n->a, row); if (a == 1) return 1;
        int b = eval(q, n->b, row); if (b == 1) return 1;
        return (a == -1 || b == -1) ? -1 : 0;
    }
    case N_AND: {
        int a = eval(q, n->a, row); if (a == 0) return 0;
        int b = eval(q, n->b, row); if (b == 0) return 0;
        return (a == -1 || b == -1) ? -1 : 1;
    }
    case N_NOT: { int a = eval(q, n->a, row); return a == -1 ? -1 : !a; }
    case N_ISNULL: { val v = get_val(q, &n->l, row); return n->neg ? !v.isnull : v.isnull; }
    case N_TRUTH: {
        val v = get_val(q, &n->l, row);
        if (v.isnull) return -1;
        return v.hasnum ? v.num != 0 : *v.text != 0;
    }
    case N_LIKE: {
        val a = get_val(q, &n->l, row), b = get_val(q, &n->r, row);
        if (a.isnull || b.isnull) return -1;
        int m = like(a.text, b.text);
        return n->neg ? !m : m;
    }
    case N_IN: {
        val a = get_val(q, &n->l, row);
        if (a.isnull) return -1;
        int unknown = 0;
        for (int i = 0; i < n->nlist; i++) {
            val b = get_val(q, &n->list[i], row);
            if (b.isnull) { unknown = 1; continue; }
            if (cmp_vals(&a, &b) == 0) return n->neg ? 0 : 1;
        }
        return unknown ? -1 : (n->neg ? 1 : 0);
    }
    case N_CMP: {
        val a = get_val(q, &n->l, row), b = get_val(q, &n->r, row);
        if (a.isnull || b.isnull) return -1;
        int c = cmp_vals(&a, &b);
        const char *op = n->op;
        if (!strcmp(op, "=")) return c == 0;
        if (!strcmp(op, "<>") || !strcmp(op, "!=")) return c != 0;
        if (!strcmp(op, "<")) return c < 0;
        if (!strcmp(op, "<=")) return c <= 0;
        if (!strcmp(op, ">")) return c > 0;
        if (!strcmp(op, ">=")) return c >= 0;
        return 0;
    }
    }
    return 0;
}

int kwg_sql_match(kwg_sql *q, const kwg_row *row)
{
    if (!q) return 0;
    if (!q->root) return 1;
    return eval(q, q->root, row) == 1;
}

int kwg_sql_is_empty(const kwg_sql *q) { return q && !q->root; }
