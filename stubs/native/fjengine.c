/*
 * Stand-in for the Fujian insurance engine library (FjEngine.dll) and the social-security card
 * reader (FjCard.dll) that CynoBex.MyClass.InterfacClass calls; both DLL names map to this
 * libfjengine.so.
 *
 * The engine keeps the parameters and result sets of each call (begin, putPara, the result-set
 * calls), answers the function number given to process from them and from fjengine.txt beside
 * this library, and sets the output parameters flag (true/false) and cause. process returns 0
 * with a fail reason for an unknown function number; getErrMsg gives "OK" otherwise.
 *
 * fjengine.txt: one record a line, UTF-8, "type<TAB>key=value<TAB>key=value...". The tester
 * writes these types:
 *   user    usr pwd usernm akb020 akb021 aka101
 *   person  aaz500 aac002 aac003 ... (every field is returned by the person query) and tcbl,
 *           the share of the costs the fund pays; akc087 is the account balance
 *   cbxz, dy, tmdj, lwdj   rows of the person query's lists, tied to the person by aaz500
 *   drug    bke045 bke046 aka074 ... aka063 aka065 (the catalogue)
 *   code    aaa100 aaa101 aaa102 aaa103
 *   card    cardno officeno (the card in the reader)
 * The engine writes back: reg (registrations), zd and item (uploaded diagnoses and details),
 * settle (settlements); cancels remove them again.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef struct { char *k, *v; } field;
typedef struct { char *type; int n; field *f; } rec;
typedef struct { int n; rec **r; } set;
typedef struct { char *name; set s; } named;

static char *dup(const char *s) { return strdup(s ? s : ""); }

static rec *rnew(const char *type) { rec *r = calloc(1, sizeof(rec)); r->type = dup(type); return r; }
static void rfree(rec *r)
{
    if (!r) return;
    for (int i = 0; i < r->n; i++) { free(r->f[i].k); free(r->f[i].v); }
    free(r->f); free(r->type); free(r);
}
static const char *get(rec *r, const char *k)
{
    for (int i = 0; r && i < r->n; i++) if (!strcmp(r->f[i].k, k)) return r->f[i].v;
    return NULL;
}
static const char *val(rec *r, const char *k) { const char *v = get(r, k); return v ? v : ""; }
static void put(rec *r, const char *k, const char *v)
{
    for (int i = 0; i < r->n; i++)
        if (!strcmp(r->f[i].k, k)) { free(r->f[i].v); r->f[i].v = dup(v); return; }
    r->f = realloc(r->f, (r->n + 1) * sizeof(field));
    r->f[r->n].k = dup(k); r->f[r->n].v = dup(v); r->n++;
}
static void putd(rec *r, const char *k, double d) { char b[32]; snprintf(b, sizeof b, "%.2f", d); put(r, k, b); }
static void copy(rec *to, rec *from) { for (int i = 0; from && i < from->n; i++) put(to, from->f[i].k, from->f[i].v); }
static void add(set *s, rec *r) { s->r = realloc(s->r, (s->n + 1) * sizeof(rec *)); s->r[s->n++] = r; }

/* ---- the data file ---- */
static set db;
static char dbpath[1024];

static void dbload(void)
{
    for (int i = 0; i < db.n; i++) rfree(db.r[i]);
    db.n = 0;
    if (!dbpath[0])
    {
        Dl_info info;
        dladdr((void *)dbload, &info);
        snprintf(dbpath, sizeof dbpath, "%s", info.dli_fname);
        char *slash = strrchr(dbpath, '/');
        strcpy(slash ? slash + 1 : dbpath, "fjengine.txt");
    }
    FILE *fp = fopen(dbpath, "r");
    if (!fp) return;
    char line[8192];
    while (fgets(line, sizeof line, fp))
    {
        line[strcspn(line, "\r\n")] = 0;
        if (!line[0]) continue;
        char *save, *tok = strtok_r(line, "\t", &save);
        rec *r = rnew(tok);
        while ((tok = strtok_r(NULL, "\t", &save)))
        {
            char *eq = strchr(tok, '=');
            if (eq) *eq++ = 0;
            put(r, tok, eq ? eq : "");
        }
        add(&db, r);
    }
    fclose(fp);
}
static void dbsave(void)
{
    FILE *fp = fopen(dbpath, "w");
    if (!fp) return;
    for (int i = 0; i < db.n; i++)
    {
        fputs(db.r[i]->type, fp);
        for (int j = 0; j < db.r[i]->n; j++) fprintf(fp, "\t%s=%s", db.r[i]->f[j].k, db.r[i]->f[j].v);
        fputc('\n', fp);
    }
    fclose(fp);
}
/* first record of type whose k1 equals v1 (and k2 equals v2 when k2 is given) */
static rec *find(const char *type, const char *k1, const char *v1, const char *k2, const char *v2)
{
    for (int i = 0; i < db.n; i++)
        if (!strcmp(db.r[i]->type, type) && !strcmp(val(db.r[i], k1), v1) && (!k2 || !strcmp(val(db.r[i], k2), v2)))
            return db.r[i];
    return NULL;
}
static void dbremove(const char *type, const char *k, const char *v)
{
    int n = 0;
    for (int i = 0; i < db.n; i++)
        if (!strcmp(db.r[i]->type, type) && !strcmp(val(db.r[i], k), v)) rfree(db.r[i]);
        else db.r[n++] = db.r[i];
    db.n = n;
}
/* prefix followed by one more than the highest number of that key among records of type */
static void nextid(const char *type, const char *k, const char *prefix, char *out)
{
    long max = 0;
    size_t lp = strlen(prefix);
    for (int i = 0; i < db.n; i++)
        if (!strcmp(db.r[i]->type, type) && !strncmp(val(db.r[i], k), prefix, lp))
        {
            long n = atol(val(db.r[i], k) + lp);
            if (n > max) max = n;
        }
    sprintf(out, "%s%06ld", prefix, max + 1);
}

/* ---- the engine sessions ---- */
typedef struct
{
    int used;
    rec *in, *out, *row;
    named insets[8], outsets[8];
    int nin, nout;
    set *cur, tmp; /* tmp: records made only for the answer */
    int pos;
    char err[512], fail[512];
} session;
static session ss[32];

static session *S(int h) { return h > 0 && h <= 32 && ss[h - 1].used ? &ss[h - 1] : NULL; }
static void clearsets(named *ns, int *n, int own)
{
    for (int i = 0; i < *n; i++)
    {
        for (int j = 0; own && j < ns[i].s.n; j++) rfree(ns[i].s.r[j]);
        free(ns[i].s.r); free(ns[i].name);
    }
    *n = 0;
}
static set *outset(session *s, const char *name)
{
    named *ns = &s->outsets[s->nout++];
    ns->name = dup(name); ns->s.n = 0; ns->s.r = NULL;
    return &ns->s;
}
static set *inset(session *s, const char *name)
{
    for (int i = 0; i < s->nin; i++) if (!strcasecmp(s->insets[i].name, name)) return &s->insets[i].s;
    return NULL;
}

int begin(int h);
/* sessions take the 32 places in turn; a new one takes over the oldest's place */
int init(const char *addr, int port, const char *servletEntry)
{
    static int next;
    if (!addr || !addr[0] || port <= 0) return 0;
    int i = next++ % 32;
    if (ss[i].used) begin(i + 1);
    else { memset(&ss[i], 0, sizeof(session)); ss[i].used = 1; ss[i].in = rnew("in"); ss[i].out = rnew("out"); }
    return i + 1;
}
int begin(int h)
{
    session *s = S(h);
    if (!s) return 2;
    rfree(s->in); rfree(s->out); rfree(s->row);
    s->in = rnew("in"); s->out = rnew("out"); s->row = NULL;
    clearsets(s->insets, &s->nin, 1);
    clearsets(s->outsets, &s->nout, 0);
    for (int i = 0; i < s->tmp.n; i++) rfree(s->tmp.r[i]);
    s->tmp.n = 0;
    s->cur = NULL; s->err[0] = s->fail[0] = 0;
    return 0;
}
int putPara(int h, const char *k, const char *v) { session *s = S(h); if (!s) return 2; put(s->in, k, v); return 0; }
int startResultSetName(int h, const char *name)
{
    session *s = S(h);
    if (!s || s->nin == 8) return 2;
    named *ns = &s->insets[s->nin++];
    ns->name = dup(name); ns->s.n = 0; ns->s.r = NULL;
    s->row = rnew(name);
    return 0;
}
int putColData(int h, const char *k, const char *v) { session *s = S(h); if (!s || !s->row) return 2; put(s->row, k, v); return 0; }
int endcurRow(int h)
{
    session *s = S(h);
    if (!s || !s->row) return 2;
    add(&s->insets[s->nin - 1].s, s->row);
    s->row = rnew(s->insets[s->nin - 1].name);
    return 0;
}
int endCurResultSet(int h) { session *s = S(h); if (!s) return 2; rfree(s->row); s->row = NULL; return 0; }

static int fail(session *s, const char *cause) { put(s->out, "flag", "false"); put(s->out, "cause", cause); return 1; }
static rec *person(rec *in)
{
    rec *p = NULL;
    if (val(in, "aaz500")[0]) p = find("person", "aaz500", val(in, "aaz500"), NULL, NULL);
    if (!p && val(in, "aac002")[0]) p = find("person", "aac002", val(in, "aac002"), NULL, NULL);
    return p;
}
static void select_into(set *to, const char *type, const char *k, const char *v)
{
    for (int i = 0; i < db.n; i++)
        if (!strcmp(db.r[i]->type, type) && (!k || !strcmp(val(db.r[i], k), v))) add(to, db.r[i]);
}

/* one function number; returns 1 when it was answered (flag tells the outcome) */
static int run(session *s, const char *fn)
{
    rec *in = s->in, *out = s->out, *u = find("user", "usr", val(in, "usr"), "pwd", val(in, "pwd"));
    char id[64];
    if (!u) return fail(s, "用户名或密码错误");
    put(out, "flag", "true");
    put(out, "cause", "");
    if (!strcmp(fn, "F00.00.00.00")) /* login */
    {
        copy(out, u);
        snprintf(id, sizeof id, "%s%ld", val(u, "usr"), (long)time(NULL));
        put(out, "sessionID", id);
        return 1;
    }
    if (!strcmp(fn, "F04.10.01.02")) /* person query */
    {
        rec *p = person(in);
        if (!p) return fail(s, "无此参保人员");
        copy(out, p);
        const char *lists[] = { "cbxz", "dy", "tmdj", "lwdj" };
        for (int i = 0; i < 4; i++)
        {
            char name[16];
            snprintf(name, sizeof name, "%slist", lists[i]);
            select_into(outset(s, name), lists[i], "aaz500", val(p, "aaz500"));
        }
        return 1;
    }
    if (!strcmp(fn, "F04.10.01.03")) /* catalogue, rows from offset (1-based) */
    {
        int offset = atoi(val(in, "offset")), rows = atoi(val(in, "rows")), k = 0;
        set *bm = outset(s, "bmlist");
        for (int i = 0; i < db.n; i++)
            if (!strcmp(db.r[i]->type, "drug") && ++k >= offset && k < offset + rows) add(bm, db.r[i]);
        snprintf(id, sizeof id, "%d", bm->n);
        put(out, "itemcnt", id);
        return 1;
    }
    if (!strcmp(fn, "F04.10.09.01")) /* code list of one type */
    {
        select_into(outset(s, "datalist"), "code", "aaa100", val(in, "aaa100"));
        return 1;
    }
    if (!strcmp(fn, "F04.07.01.01")) /* outpatient registration */
    {
        rec *p = person(in);
        if (!p) return fail(s, "无此参保人员");
        rec *r = rnew("reg");
        nextid("reg", "akc190", "DJ", id);
        for (int i = 0; i < in->n; i++)
            if (strcmp(in->f[i].k, "usr") && strcmp(in->f[i].k, "pwd")) put(r, in->f[i].k, in->f[i].v);
        put(r, "aaz500", val(p, "aaz500"));
        put(r, "akc190", id);
        add(&db, r);
        dbsave();
        copy(out, p);
        copy(out, r);
        return 1;
    }
    if (!strcmp(fn, "F04.07.01.02")) /* registration cancel */
    {
        rec *r = find("reg", "akc190", val(in, "akc190"), "bke050", val(in, "bke050"));
        if (!r) return fail(s, "无此登记");
        if (find("settle", "akc190", val(r, "akc190"), NULL, NULL)) return fail(s, "该登记已结算，请先撤销结算");
        put(out, "akc190", val(r, "akc190"));
        put(out, "bke050", val(r, "bke050"));
        dbremove("item", "akc190", val(out, "akc190"));
        dbremove("zd", "akc190", val(out, "akc190"));
        dbremove("reg", "akc190", val(out, "akc190"));
        dbsave();
        return 1;
    }
    if (!strcmp(fn, "F04.07.01.03")) /* detail upload: zdlist, mxlist */
    {
        rec *r = find("reg", "akc190", val(in, "akc190"), NULL, NULL);
        set *mx = inset(s, "mxlist"), *zd = inset(s, "zdlist");
        if (!r) return fail(s, "无此登记");
        if (!mx || mx->n == 0 || mx->n != atoi(val(in, "itemcount"))) return fail(s, "明细条数与itemcount不符");
        nextid("item", "bke297", "MX", id);
        for (int i = 0; zd && i < zd->n; i++)
        {
            rec *z = rnew("zd");
            copy(z, zd->r[i]);
            put(z, "akc190", val(r, "akc190"));
            add(&db, z);
        }
        for (int i = 0; i < mx->n; i++)
        {
            rec *m = rnew("item"), *d = find("drug", "bke045", val(mx->r[i], "bke045"), NULL, NULL);
            char no[16];
            copy(m, d);
            copy(m, mx->r[i]);
            snprintf(no, sizeof no, "%d", i + 1);
            put(m, "aaz213", no);
            put(m, "akc190", val(r, "akc190"));
            put(m, "bke050", val(r, "bke050"));
            put(m, "bke297", id);
            add(&db, m);
        }
        dbsave();
        put(out, "bke297", id);
        put(out, "bke050", val(r, "bke050"));
        return 1;
    }
    if (!strcmp(fn, "F04.07.01.04")) /* settlement of the uploaded details named in cflist */
    {
        rec *r = find("reg", "akc190", val(in, "akc190"), NULL, NULL);
        set *cf = inset(s, "cflist");
        rec *p = r ? find("person", "aaz500", val(r, "aaz500"), NULL, NULL) : NULL, *fp;
        if (!p) return fail(s, "无此登记");
        if (find("settle", "akc190", val(r, "akc190"), NULL, NULL)) return fail(s, "该登记已结算");
        double total = 0;
        int items = 0;
        set *fpl = outset(s, "fplist");
        for (int c = 0; cf && c < cf->n; c++)
            for (int i = 0; i < db.n; i++)
            {
                rec *m = db.r[i];
                if (strcmp(m->type, "item") || strcmp(val(m, "akc190"), val(r, "akc190")) || strcmp(val(m, "bke297"), val(cf->r[c], "bke297"))) continue;
                double je = atof(val(m, "akc227"));
                total += je;
                items++;
                fp = NULL;
                for (int j = 0; j < fpl->n; j++) if (!strcmp(val(fpl->r[j], "aka063"), val(m, "aka063"))) fp = fpl->r[j];
                if (!fp) { fp = rnew("fp"); put(fp, "aka063", val(m, "aka063")); add(fpl, fp); add(&s->tmp, fp); }
                putd(fp, "akc227", atof(val(fp, "akc227")) + je);
            }
        if (!items) return fail(s, "无上传明细");
        double fund = (long)(total * atof(val(p, "tcbl")) * 100 + 0.5) / 100.0, rest = total - fund;
        double bal = atof(val(p, "akc087")), acct = bal < rest ? bal : rest;
        if (acct < 0) acct = 0;
        rec *j = rnew("settle");
        nextid("settle", "aae072", "JS", id);
        put(j, "aae072", id);
        put(j, "akc190", val(r, "akc190"));
        put(j, "bke050", val(r, "bke050"));
        put(j, "aka130", val(r, "aka130"));
        put(j, "aaz500", val(r, "aaz500"));
        put(j, "bke298", val(in, "bke298"));
        put(j, "aaz149", val(in, "aaz149"));
        put(j, "bkc001", val(p, "bkc001"));
        put(j, "bkc026", val(p, "bkc026"));
        put(j, "bke174", val(p, "bke174"));
        putd(j, "akc227", total);
        putd(j, "aka151", fund + acct);
        putd(j, "bke356", fund);
        putd(j, "bkc040", acct);
        putd(j, "bkc041", rest - acct);
        putd(j, "bke355", 0);
        putd(j, "bkc052", 0);
        putd(j, "bke357", 0);
        put(j, "bae009", id);
        time_t now = time(NULL);
        strftime(id, sizeof id, "%Y%m%d", localtime(&now));
        put(j, "bkc014", id);
        put(j, "aae011", val(u, "usernm"));
        add(&db, j);
        putd(p, "akc087", bal - acct);
        dbsave();
        copy(out, j);
        snprintf(id, sizeof id, "%d", cf->n);
        put(out, "aka150", id);
        putd(out, "bkc102", 0);
        putd(out, "bkc171", 0);
        put(out, "akc087", val(p, "akc087"));
        put(out, "invoice_jj", val(j, "bke356"));
        put(out, "invoice_xj", val(j, "bkc041"));
        put(out, "invoice_zh", val(j, "bkc040"));
        return 1;
    }
    if (!strcmp(fn, "F04.07.01.05")) /* settlement cancel */
    {
        rec *j = find("settle", "aae072", val(in, "aae072"), "akc190", val(in, "akc190"));
        if (!j) return fail(s, "无此结算");
        rec *p = find("person", "aaz500", val(j, "aaz500"), NULL, NULL);
        if (p) putd(p, "akc087", atof(val(p, "akc087")) + atof(val(j, "bkc040")));
        put(out, "aae072", val(j, "aae072"));
        put(out, "bke050", val(j, "bke050"));
        dbremove("settle", "aae072", val(out, "aae072"));
        dbsave();
        return 1;
    }
    if (!strcmp(fn, "F04.07.03.01")) /* reconciliation: settlements of one type between two dates */
    {
        if (strcmp(val(in, "akb020"), val(u, "akb020"))) return fail(s, "医院编码不符");
        set *dz = outset(s, "dzlist");
        double sum[4] = { 0 };
        const char *k[4] = { "akc227", "bkc040", "bkc041", "bke356" }, *o[4] = { "akb065", "akb066", "akb067", "akb068" };
        for (int i = 0; i < db.n; i++)
        {
            rec *j = db.r[i];
            if (strcmp(j->type, "settle") || strcmp(val(j, "aka130"), val(in, "aka130"))
                || strcmp(val(j, "bkc014"), val(in, "aae030")) < 0 || strcmp(val(j, "bkc014"), val(in, "aae031")) > 0) continue;
            add(dz, j);
            for (int m = 0; m < 4; m++) sum[m] += atof(val(j, k[m]));
        }
        for (int m = 0; m < 4; m++) putd(out, o[m], sum[m]);
        snprintf(id, sizeof id, "%d", dz->n);
        put(out, "bke213", id);
        return 1;
    }
    if (!strcmp(fn, "F04.10.02.07")) /* details of one settlement */
    {
        rec *j = find("settle", "aae072", val(in, "aae072"), "akc190", val(in, "akc190"));
        if (!j) return fail(s, "无此结算");
        put(out, "aae072", val(j, "aae072"));
        put(out, "akc190", val(j, "akc190"));
        select_into(outset(s, "zdlist"), "zd", "akc190", val(j, "akc190"));
        select_into(outset(s, "mxlist"), "item", "akc190", val(j, "akc190"));
        return 1;
    }
    return 0;
}

int process(int h, const char *fn)
{
    session *s = S(h);
    if (!s) return 0;
    dbload();
    if (run(s, fn)) { strcpy(s->err, "OK"); return 1; }
    snprintf(s->fail, sizeof s->fail, "无效的功能号:%s", fn);
    strcpy(s->err, s->fail);
    return 0;
}
static int give(const char *v, char *buf)
{
    snprintf(buf, 1024, "%s", v);
    return 0;
}
int getErrMsg(int h, char *buf) { session *s = S(h); return s ? give(s->err, buf) : 2; }
int getFailReason(int h, char *buf) { session *s = S(h); return s ? give(s->fail, buf) : 2; }
int getParaByName(int h, const char *key, char *buf)
{
    session *s = S(h);
    if (!s) return 2;
    const char *v = get(s->out, key);
    if (!v) return 3;
    give(v, buf);
    return v[0] ? 0 : 13;
}
int toResultSetName(int h, const char *name)
{
    session *s = S(h);
    if (!s) return 0;
    s->cur = NULL; s->pos = 0;
    for (int i = 0; i < s->nout; i++) if (!strcasecmp(s->outsets[i].name, name)) s->cur = &s->outsets[i].s;
    return s->cur ? s->cur->n : 0;
}
int getColData(int h, const char *k, char *buf)
{
    session *s = S(h);
    if (!s) return 2;
    if (!s->cur || s->pos >= s->cur->n) return 11;
    const char *v = get(s->cur->r[s->pos], k);
    give(v ? v : "", buf);
    return v && v[0] ? 0 : 13;
}
int nextRow(int h) { session *s = S(h); if (!s || !s->cur) return 2; s->pos++; return 0; }

/* ---- the card reader: the card is the card record of fjengine.txt ---- */
static int opened;
int ykt_opendevice(int port, int baud, int type, const char *pwd, char *warnmsg, char *errmsg)
{
    warnmsg[0] = errmsg[0] = 0;
    opened = 1;
    return 0;
}
int SSSE_GetYKTCardno(const char *pwd, char *cardno, char *officeno, char *warnmsg, char *errmsg)
{
    warnmsg[0] = errmsg[0] = 0;
    if (!opened) return give("读卡器未打开", errmsg), -1;
    dbload();
    rec *c = NULL;
    for (int i = 0; i < db.n && !c; i++) if (!strcmp(db.r[i]->type, "card")) c = db.r[i];
    if (!c) return give("卡座内无卡", errmsg), -2;
    give(val(c, "cardno"), cardno);
    give(val(c, "officeno"), officeno);
    return 0;
}
int ykt_closedevice(char *warnmsg, char *errmsg)
{
    warnmsg[0] = errmsg[0] = 0;
    opened = 0;
    return 0;
}
