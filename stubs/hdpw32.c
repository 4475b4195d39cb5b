/* Stand-in for the frame-grabber board's driver (hdpw32.dll): one board with no camera; it reads
   the text format files in stubs/formats and makes changing test frames at the format's rate. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <pthread.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

/* Mono's embedding API, exported by the mono executable: events are signalled with Mono's SetEvent. */
void *mono_get_root_domain(void);
void *mono_thread_attach(void *domain);
void *mono_get_corlib(void);
void *mono_class_from_name(void *image, const char *name_space, const char *name);
void *mono_class_get_method_from_name(void *klass, const char *name, int param_count);
void *mono_runtime_invoke(void *method, void *obj, void **params, void **exc);

#define HPCLAIM_IN_USE (-5)
#define BOARD_TYPE 40
#define BOARD_ID 1
#define CAPS 0x00040100 /* RGB with mono, trigger polarity */

/* lRegistersType, in the order of the .chp names below */
enum { L_INTERLACED = 7, L_HEIGHT = 10, L_WIDTH = 16, L_VFREQ = 47, L_COUNT = 48 };
static const char *names[L_COUNT] = {
    "lVideoChannel", "lSyncChannel", "lFinePhase", "lClampPosition", "lClampDuration",
    "lVerticalTotal", "lFrameTime_ms", "lInterlaced", "lVerticalSyncType", "lVerticalBackPorch",
    "lImageHeight", "lCableType", "lDigitalChannel", "lHorizontalFrequency", "lHorizontalTotal",
    "lHorizontalBackSync", "lImageWidth", "lHorizontalSyncWidth_ns", "lHorizontalBackPorch",
    "lSaturation", "lGain", "lBlackLevel", "lBlackReference", "lWhiteReference", "lFlags",
    "lPixelSetValue", "lZoomDown", "lSDTVMode", "lBlankingFilter", "lPitch", "lPassMode",
    "lDualPassDelay", "lPhase2", "lPhase", "lVideoAttributes", "lControl", "lPixelMode",
    "lHorizontalStart", "lVerticalStart", "lCameraControl", "lReferenceProgram",
    "lReferenceDeviceType", "lReferenceBoardSerial", "lHue", "lReferencePLL", "lSyncFilter",
    "lPixelFrequency", "lVerticalFrequency"};

/* Layouts as Marshal lays them out on 64-bit Mono */
typedef struct { char spec[8]; int32_t l[L_COUNT]; char regs[680]; char chp[260]; char edid[260]; } RSET;
typedef struct { int16_t type; uint16_t id; char rest[20]; } BOARD;
typedef struct { char head[6]; int16_t count; char rest[12]; BOARD bra[15]; int32_t pad; } REPORT;
typedef struct { char head[204]; int32_t vmin, vmax, bmin, bmax; char rest[16]; } MODE;
typedef struct { int16_t size, rev, count, modesize; MODE hm[39]; } MODELIST;
typedef struct { uint32_t size, pad0[4], sync, pad1, interlaced, pad2[5], vfreq, pad3[3], width, height; } SIGINFO;
typedef struct { uint32_t frame; uint8_t *buf; uint32_t index; void *res; } HDR;
typedef struct { uint32_t size; uint8_t *buf; uint16_t format; void *ev; char rest[32]; } SNAPC;
typedef struct { uint32_t size; void *list; uint32_t nbuf; int32_t type; char pad[64]; void *evbuf, *evstart, *evstop, *everr; char rest[64]; } STREAMINFO;
typedef struct { char head[76]; int32_t type; char pad[48]; void (*cb)(void *, HDR *); void *ctx; char rest[8]; } DISPINFO;
_Static_assert(sizeof(RSET) == 1400 && offsetof(RSET, chp) == 880, "RSET");
_Static_assert(sizeof(BOARD) == 24 && sizeof(REPORT) == 384 && offsetof(REPORT, bra) == 20, "HD_sReport");
_Static_assert(sizeof(MODE) == 236 && offsetof(MODE, vmin) == 204 && sizeof(MODELIST) == 9212, "HD_MODELIST");
_Static_assert(sizeof(SIGINFO) == 76 && offsetof(SIGINFO, sync) == 20 && offsetof(SIGINFO, vfreq) == 52 && offsetof(SIGINFO, width) == 68, "SIGNAL_INFO");
_Static_assert(sizeof(HDR) == 32 && sizeof(SNAPC) == 64 && offsetof(SNAPC, ev) == 24, "HDVID_HEADER, SNAP_CONTROL");
_Static_assert(sizeof(STREAMINFO) == 184 && offsetof(STREAMINFO, evbuf) == 88, "LIVESTREAM_INFO");
_Static_assert(sizeof(DISPINFO) == 152 && offsetof(DISPINFO, cb) == 128, "LIVEDISPLAY_INFO");

/* A live display or stream: a thread that fills a ring of buffers with test frames */
typedef struct { HDR h; int filled, out; } BUF;
typedef struct {
    pthread_t th;
    int on, stop, trig, fmt, w, h, nbuf;
    long period;
    BUF *buf;
    uint8_t *data;
    void (*cb)(void *, HDR *);
    void *ctx, *evbuf, *evstart, *evstop;
} RUN;
typedef struct IMG { RSET rs; RUN disp, stream; struct IMG *next; } IMG;

static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;
static pthread_cond_t cv = PTHREAD_COND_INITIALIZER;
static unsigned triggers, snaps;
static int claimed, loaded;
static RSET format;
static IMG *images;
static MODELIST modes;
static struct { unsigned gen, trig; uint8_t *buf; int fmt, w, h; void *ev; } snap;

static struct { const char *name; int size; int v[4]; } controls[] = {
    {"BoardCaps", 4, {CAPS}}, {"HardReset", 4}, {"ForceTrigger", 4},
    {"MonoCapture", 16}, {"SDTVMode", 16}, {"Brightness", 16}, {"Contrast", 16},
    {"TriggerPolarity", 8}, {"RetriggerDelayTime", 8}, {"TriggerFilterTime", 8},
    {"CurrentSignalInfo", sizeof(SIGINFO)}, {"FormatFolder", 8}, {"CommonFolder", 8}, {"IdeaFolder", 8}};

static void signal_event(void *h)
{
    static void *set;
    mono_thread_attach(mono_get_root_domain());
    if (!set)
        set = mono_class_get_method_from_name(mono_class_from_name(mono_get_corlib(), "System.Threading", "NativeEventCalls"), "SetEvent_internal", 1);
    void *args[1] = {&h};
    mono_runtime_invoke(set, NULL, args, NULL);
}

/* IDEA_TYPE of a display or stream to the snapshot format numbers (0 YCbCr 4:2:2, 1 mono 8,
   3 RGB555, 4 RGB32, 5 RGB24) of its size, and their bytes per pixel; MONO_16, YONLY_16 and
   YCBCR_16 arrive as RGB32 */
static int snap_format(int type)
{
    return type == 0 || type == 3 ? 1 : type == 2 || type == 4 || type == 5 || type == 6 || type == 12 ? 4
         : type == 1 || type == 7 || type == 8 || type == 11 ? 3 : 5;
}

static int bytes_per_pixel(int fmt)
{
    return fmt == 1 ? 1 : fmt == 4 ? 4 : fmt == 5 ? 3 : 2;
}

/* A test frame: colour ramps that move with the frame number, rows top-down, no padding */
static void fill(uint8_t *p, int fmt, int w, int h, unsigned n)
{
    for (int y = 0; y < h; y++)
        for (int x = 0; x < w; x++) {
            int r = (x + 4 * n) & 255, g = (y + 2 * n) & 255, b = ((x + y) / 2 + 8 * n) & 255;
            int luma = (r + 2 * g + b) / 4, v = (r >> 3) << 10 | (g >> 3) << 5 | b >> 3;
            switch (fmt) {
            case 1: *p++ = luma; break;
            case 0: *p++ = luma; *p++ = 128 + ((x & 1) ? r - luma : b - luma) / 2; break;
            case 3: *p++ = v; *p++ = v >> 8; break;
            case 4: *p++ = b; *p++ = g; *p++ = r; *p++ = 255; break;
            default: *p++ = b; *p++ = g; *p++ = r; break;
            }
        }
}

static void folder(char *out, const char *sub)
{
    Dl_info di;
    dladdr((void *)folder, &di);
    const char *s = strrchr(di.dli_fname, '/');
    sprintf(out, "%.*s%s", s ? (int)(s - di.dli_fname) : 1, s ? di.dli_fname : ".", sub);
}

/* A display (callback) or stream (events) thread at the format's frame rate; in triggered mode
   it waits for a trigger to start and stops at the next one. It holds mu except around calls out. */
static void *run(void *arg)
{
    RUN *r = arg;
    unsigned trig = triggers, frame = 0;
    int started = 0;
    struct timespec next;
    pthread_mutex_lock(&mu);
    while (!r->stop) {
        if (!started) {
            if (r->trig && triggers == trig) {
                pthread_cond_wait(&cv, &mu);
                continue;
            }
            started = 1;
            trig = triggers;
            clock_gettime(CLOCK_REALTIME, &next);
            if (r->evstart) {
                pthread_mutex_unlock(&mu);
                signal_event(r->evstart);
                pthread_mutex_lock(&mu);
            }
            continue;
        }
        if (r->trig && triggers != trig)
            break;
        if (pthread_cond_timedwait(&cv, &mu, &next) != ETIMEDOUT)
            continue;
        next.tv_nsec += r->period;
        next.tv_sec += next.tv_nsec / 1000000000;
        next.tv_nsec %= 1000000000;
        BUF *b = &r->buf[++frame % r->nbuf];
        if (r->cb) {
            b->h.frame = frame;
            fill(b->h.buf, r->fmt, r->w, r->h, frame);
            pthread_mutex_unlock(&mu);
            r->cb(r->ctx, &b->h);
            pthread_mutex_lock(&mu);
            continue;
        }
        for (b = r->buf; b < r->buf + r->nbuf && (b->filled || b->out); b++)
            ;
        if (b == r->buf + r->nbuf)
            continue; /* all buffers busy: the frame is dropped */
        b->h.frame = frame;
        b->filled = 1;
        fill(b->h.buf, r->fmt, r->w, r->h, frame);
        pthread_mutex_unlock(&mu);
        signal_event(r->evbuf);
        pthread_mutex_lock(&mu);
    }
    pthread_mutex_unlock(&mu);
    if (r->evstop)
        signal_event(r->evstop);
    return NULL;
}

/* Once stop is set under mu the thread touches no buffer again, so a second caller need not join */
static void halt(RUN *r)
{
    pthread_mutex_lock(&mu);
    int on = r->on;
    r->on = 0;
    r->stop = 1;
    pthread_cond_broadcast(&cv);
    pthread_mutex_unlock(&mu);
    if (on)
        pthread_join(r->th, NULL);
}

static void release(RUN *r)
{
    halt(r);
    pthread_mutex_lock(&mu);
    free(r->buf);
    free(r->data);
    r->buf = NULL;
    r->data = NULL;
    r->nbuf = 0;
    pthread_mutex_unlock(&mu);
}

static void setup(RUN *r, IMG *im, int type, int nbuf)
{
    release(r);
    r->fmt = snap_format(type);
    r->w = im->rs.l[L_WIDTH];
    r->h = im->rs.l[L_HEIGHT];
    r->period = 100000000000L / (im->rs.l[L_VFREQ] > 0 ? im->rs.l[L_VFREQ] : 3000);
    r->nbuf = nbuf;
    r->buf = calloc(nbuf, sizeof(BUF));
    size_t size = (size_t)r->w * r->h * bytes_per_pixel(r->fmt);
    r->data = malloc(size * nbuf);
    for (int i = 0; i < nbuf; i++) {
        r->buf[i].h.buf = r->data + i * size;
        r->buf[i].h.index = i;
    }
}

static void start(RUN *r, int trig)
{
    halt(r);
    if (!r->buf || r->w <= 0 || r->h <= 0)
        return; /* no format, no video */
    for (int i = 0; i < r->nbuf; i++)
        r->buf[i].filled = r->buf[i].out = 0;
    r->stop = 0;
    r->trig = trig;
    r->on = pthread_create(&r->th, NULL, run, r) == 0;
}

static void *wait_snap(void *arg)
{
    unsigned gen = (uintptr_t)arg;
    pthread_mutex_lock(&mu);
    while (snap.gen == gen && triggers == snap.trig)
        pthread_cond_wait(&cv, &mu);
    if (snap.gen != gen) {
        pthread_mutex_unlock(&mu);
        return NULL; /* dropped by a newer snap */
    }
    void *ev = snap.ev;
    fill(snap.buf, snap.fmt, snap.w, snap.h, ++snaps);
    snap.gen++;
    pthread_mutex_unlock(&mu);
    signal_event(ev);
    return NULL;
}

short nHP_Report(unsigned short wChecks, short nRptSize, REPORT *phrpt)
{
    memset(phrpt, 0, nRptSize);
    phrpt->count = 1;
    phrpt->bra[0].type = BOARD_TYPE;
    phrpt->bra[0].id = BOARD_ID;
    return 1;
}

short bhHP_Claim(unsigned short wIOAddr, int dw4KMem)
{
    if (claimed)
        return HPCLAIM_IN_USE;
    claimed = 1;
    return 1;
}

short HP_UnClaim(short bh)
{
    claimed = 0;
    return 0;
}

unsigned short eHP_RSET_FRead(short bh, const char *pszCHP, RSET *prset, int bStrict)
{
    char line[300], *eq;
    FILE *f = fopen(pszCHP, "r");
    memset(prset, 0, sizeof(RSET));
    loaded = 0;
    if (!f)
        return 1;
    while (fgets(line, sizeof line, f))
        if ((eq = strchr(line, '=')) != NULL) {
            *eq = 0;
            for (int i = 0; i < L_COUNT; i++)
                if (strcmp(line, names[i]) == 0)
                    prset->l[i] = atoi(eq + 1);
        }
    int bad = ferror(f) || prset->l[L_WIDTH] <= 0 || prset->l[L_HEIGHT] <= 0;
    fclose(f);
    if (bad)
        return 1;
    snprintf(prset->chp, sizeof prset->chp, "%s", pszCHP);
    format = *prset;
    loaded = 1;
    return 0;
}

IMG *ihHD_Allocate(short bh, unsigned short wCtrl, RSET *prset)
{
    IMG *im = calloc(1, sizeof(IMG));
    im->rs = *prset;
    im->next = images;
    images = im;
    return im;
}

unsigned short eHD_RSET_Set(IMG *ih, RSET *prset, unsigned short wControl)
{
    ih->rs = *prset;
    return 0;
}

unsigned short eHD_DeallocateAll(short bh)
{
    while (images) {
        IMG *im = images;
        images = im->next;
        release(&im->disp);
        release(&im->stream); /* the handle itself stays valid: the capture thread closes its stream late */
    }
    return 0;
}

short bHP_CSyncDetect(short bh)
{
    return loaded;
}

void *pHD_ModeList(void)
{
    modes.size = sizeof modes;
    modes.count = 39;
    modes.modesize = sizeof(MODE);
    for (int i = 0; i < 39; i++) {
        modes.hm[i].bmin = 0;
        modes.hm[i].bmax = 1000;
        modes.hm[i].vmin = 500;
        modes.hm[i].vmax = 1500;
    }
    return &modes;
}

short eHP_GetControlValue(short bh, const char *pszControl, size_t nSize, void *pOutput)
{
    int *p = pOutput;
    for (size_t i = 0; i < sizeof controls / sizeof controls[0]; i++) {
        if (strcmp(pszControl, controls[i].name) != 0)
            continue;
        if (strstr(pszControl, "Folder"))
            folder(pOutput, strcmp(pszControl, "FormatFolder") == 0 ? "/formats" : "");
        else if (controls[i].size == 8)
            p[1] = controls[i].v[p[0] & 3];
        else if (controls[i].size == sizeof(SIGINFO)) {
            SIGINFO *si = pOutput;
            si->sync = loaded;
            si->width = loaded ? format.l[L_WIDTH] : 0;
            si->height = loaded ? format.l[L_HEIGHT] : 0;
            si->vfreq = loaded ? format.l[L_VFREQ] : 0;
            si->interlaced = loaded && format.l[L_INTERLACED];
        } else
            p[0] = controls[i].v[0];
        return 0;
    }
    return 1;
}

short eHP_SetControlValue(short bh, const char *pszControl, size_t nSize, void *pInput)
{
    int *p = pInput;
    for (size_t i = 0; i < sizeof controls / sizeof controls[0]; i++) {
        if (strcmp(pszControl, controls[i].name) != 0)
            continue;
        if (nSize == 0)
            p[0] = controls[i].size;
        else if (controls[i].size == 8)
            controls[i].v[p[0] & 3] = p[1];
        else if (controls[i].size <= 16)
            controls[i].v[0] = p[0];
        if (nSize && strcmp(pszControl, "ForceTrigger") == 0) {
            pthread_mutex_lock(&mu);
            triggers++;
            pthread_cond_broadcast(&cv);
            pthread_mutex_unlock(&mu);
        }
        return 0;
    }
    return 1;
}

unsigned short eHD_LiveDisplayInit(IMG *ih, DISPINFO *info)
{
    setup(&ih->disp, ih, info->type, 8);
    ih->disp.cb = info->cb;
    ih->disp.ctx = info->ctx;
    return 0;
}

unsigned short eHD_LiveDisplayMode(IMG *ih, int nMode)
{
    if (nMode)
        start(&ih->disp, 0);
    else
        halt(&ih->disp);
    return 0;
}

unsigned short eHD_ReleaseDisplayBuffer(IMG *ih, HDR *phdr)
{
    return 0; /* the ring keeps it until its turn comes again */
}

unsigned short eHD_LiveDisplayClose(IMG *ih, DISPINFO *info)
{
    release(&ih->disp);
    return 0;
}

unsigned short eHD_LiveStreamInit(IMG *ih, STREAMINFO *info)
{
    setup(&ih->stream, ih, info->type, info->nbuf ? info->nbuf : 4);
    ih->stream.evbuf = info->evbuf;
    ih->stream.evstart = info->evstart;
    ih->stream.evstop = info->evstop;
    return 0;
}

unsigned short eHD_LiveStreamMode(IMG *ih, int nMode)
{
    if ((nMode & 15) == 3)
        halt(&ih->stream);
    else
        start(&ih->stream, (nMode & 15) == 6);
    return 0;
}

unsigned short eHD_GetStreamBuffer(IMG *ih, HDR **ppHeader)
{
    BUF *oldest = NULL;
    if (!ih)
        return 1;
    pthread_mutex_lock(&mu);
    for (int i = 0; i < ih->stream.nbuf; i++) {
        BUF *b = &ih->stream.buf[i];
        if (b->filled && (!oldest || b->h.frame < oldest->h.frame))
            oldest = b;
    }
    if (oldest) {
        oldest->filled = 0;
        oldest->out = 1;
        *ppHeader = &oldest->h;
    }
    pthread_mutex_unlock(&mu);
    return oldest == NULL;
}

unsigned short eHD_ReleaseStreamBuffer(IMG *ih, HDR *phdr)
{
    if (!ih)
        return 1;
    pthread_mutex_lock(&mu);
    for (int i = 0; i < ih->stream.nbuf; i++)
        if (&ih->stream.buf[i].h == phdr)
            ih->stream.buf[i].out = 0;
    pthread_mutex_unlock(&mu);
    return 0;
}

unsigned short eHD_LiveStreamClose(IMG *ih, STREAMINFO *info)
{
    if (!ih)
        return 1; /* the capture thread may come after Close has cleared its handle */
    release(&ih->stream);
    return 0;
}

unsigned short eHD_SnapToBuffer(IMG *ih, SNAPC *sc)
{
    pthread_t th;
    pthread_mutex_lock(&mu);
    snap.gen++; /* an untriggered snap before this one is dropped */
    snap.trig = triggers;
    snap.buf = sc->buf;
    snap.fmt = sc->format;
    snap.w = ih->rs.l[L_WIDTH];
    snap.h = ih->rs.l[L_HEIGHT];
    snap.ev = sc->ev;
    pthread_cond_broadcast(&cv);
    if (!sc->ev)
        fill(sc->buf, sc->format, snap.w, snap.h, ++snaps);
    else if (pthread_create(&th, NULL, wait_snap, (void *)(uintptr_t)snap.gen) == 0)
        pthread_detach(th);
    pthread_mutex_unlock(&mu);
    return 0;
}
