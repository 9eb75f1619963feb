/*
 * STAND-IN for the native intershare_sdk library, which can't be had here. It is not the product:
 * the C# bindings in src/ are. It exports only the entry points that the bindings call and does
 * their work for real: devices and routes in memory, a TCP server on the given address, and a
 * transfer protocol of its own that runs over a TCP socket or over the caller's NativeStreamDelegate
 * alike. Wire format of the bindings: big-endian; see shared/NOTES.md.
 *
 * Its transfer protocol: the sender writes a request (u8 1, its device, u8 intent: 1 files, 2 text;
 * then the text, or u32 count and each file's name and u64 size); the receiver answers u8 1
 * (accept) or 0 (decline); the files' bytes follow, and the receiver ends with u8 1 once it has
 * them all. A link download starts with u8 2 and the share's id instead.
 */
#define _GNU_SOURCE
#include <arpa/inet.h>
#include <errno.h>
#include <ifaddrs.h>
#include <netdb.h>
#include <png.h>
#include <pthread.h>
#include <qrencode.h>
#include <stdarg.h>
#include <stdatomic.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/random.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

#define EXPORT __attribute__((visibility("default")))
#define PROTOCOL_VERSION 2
#define CHUNK 65536
#define LINK_FORMAT "nearby-share://%s:%u/%s?v=%u"
#define BLE_SERVICE_UUID "5a3c1e52-8f0b-4c57-9e3d-7b1f2a6c9d01"
#define BLE_CHARACTERISTIC_UUID "5a3c1e52-8f0b-4c57-9e3d-7b1f2a6c9d02"

/* ---- buffers and the wire format ---- */

typedef struct { uint64_t capacity, len; uint8_t *data; } RustBuffer;
typedef struct { int8_t code; RustBuffer error_buf; } CallStatus;

EXPORT RustBuffer ffi_intershare_sdk_rustbuffer_alloc(uint64_t size, CallStatus *st) {
    RustBuffer b = { size, size, calloc(1, size ? size : 1) };
    return b;
}

EXPORT void ffi_intershare_sdk_rustbuffer_free(RustBuffer b, CallStatus *st) { free(b.data); }

typedef struct { uint8_t *data; size_t len, cap; } Buf;

static void put(Buf *b, const void *p, size_t n) {
    if (b->len + n > b->cap) {
        b->cap = (b->len + n) * 2 + 16;
        b->data = realloc(b->data, b->cap);
    }
    memcpy(b->data + b->len, p, n);
    b->len += n;
}
static void put_u8(Buf *b, uint8_t v) { put(b, &v, 1); }
static void put_u32(Buf *b, uint32_t v) { v = htonl(v); put(b, &v, 4); }
static void put_u64(Buf *b, uint64_t v) { put_u32(b, v >> 32); put_u32(b, (uint32_t)v); }
static void put_f64(Buf *b, double d) { uint64_t v; memcpy(&v, &d, 8); put_u64(b, v); }
static void put_str(Buf *b, const char *s) { put_u32(b, strlen(s)); put(b, s, strlen(s)); }

/* Hands the bytes over as a RustBuffer; the receiver frees it. */
static RustBuffer to_rb(Buf *b) {
    RustBuffer r = { b->cap, b->len, b->data ? b->data : calloc(1, 1) };
    return r;
}

/* A string lifted or lowered on its own: its UTF-8 bytes with no count. */
static RustBuffer string_rb(const char *s) {
    Buf b = {0};
    put(&b, s, strlen(s));
    return to_rb(&b);
}

static char *rb_string(RustBuffer r) {
    char *s = malloc(r.len + 1);
    memcpy(s, r.data, r.len);
    s[r.len] = 0;
    free(r.data);
    return s;
}

typedef struct { const uint8_t *p; size_t len, pos; int bad; } Rd;

static Rd reader(RustBuffer r) { Rd rd = { r.data, r.len, 0, 0 }; return rd; }

static const uint8_t *take(Rd *r, size_t n) {
    if (r->bad || r->len - r->pos < n) {
        r->bad = 1;
        return NULL;
    }
    r->pos += n;
    return r->p + r->pos - n;
}
static uint8_t get_u8(Rd *r) { const uint8_t *p = take(r, 1); return p ? *p : 0; }
static uint32_t get_u32(Rd *r) {
    const uint8_t *p = take(r, 4);
    return p ? (uint32_t)p[0] << 24 | (uint32_t)p[1] << 16 | (uint32_t)p[2] << 8 | p[3] : 0;
}
static uint64_t get_u64(Rd *r) { uint64_t hi = get_u32(r); return hi << 32 | get_u32(r); }
static char *get_str(Rd *r) {
    uint32_t n = get_u32(r);
    const uint8_t *p = take(r, n);
    char *s = p ? strndup((const char *)p, n) : strdup("");
    return s;
}

typedef struct { char *id, *name; int32_t type; int has_pv; uint32_t pv; } Device;

static void put_device(Buf *b, const Device *d) {
    put_str(b, d->id);
    put_str(b, d->name);
    put_u32(b, d->type);
    put_u8(b, d->has_pv);
    if (d->has_pv) put_u32(b, d->pv);
}

static Device get_device(Rd *r) {
    Device d = {0};
    d.id = get_str(r);
    d.name = get_str(r);
    d.type = get_u32(r);
    d.has_pv = get_u8(r);
    if (d.has_pv) d.pv = get_u32(r);
    return d;
}

static Device device_of(RustBuffer b) {
    Rd r = reader(b);
    Device d = get_device(&r);
    free(b.data);
    return d;
}

static void device_free(Device *d) { free(d->id); free(d->name); }

/* 0 compatible, 1 outdated (a missing version counts as older), 2 newer than this library. */
static int compatibility(int has_pv, uint32_t pv) {
    if (!has_pv || pv < PROTOCOL_VERSION) return 1;
    return pv > PROTOCOL_VERSION ? 2 : 0;
}

static void set_error(CallStatus *st, uint32_t tag, const char *reason) {
    Buf b = {0};
    put_u32(&b, tag);
    if (reason) put_str(&b, reason);
    st->code = 1;
    st->error_buf = to_rb(&b);
}

/* ---- the log file ---- */

static pthread_mutex_t log_mu = PTHREAD_MUTEX_INITIALIZER;
static char log_file[512];

static const char *log_path(void) {
    pthread_mutex_lock(&log_mu);
    if (!log_file[0]) {
        const char *dir = getenv("TMPDIR");
        snprintf(log_file, sizeof log_file, "%s/intershare_sdk_stand_in.log", dir && *dir ? dir : "/tmp");
    }
    pthread_mutex_unlock(&log_mu);
    return log_file;
}

static void say(const char *fmt, ...) {
    const char *path = log_path();
    pthread_mutex_lock(&log_mu);
    FILE *f = fopen(path, "a");
    if (f) {
        va_list ap;
        va_start(ap, fmt);
        fprintf(f, "%ld ", (long)time(NULL));
        vfprintf(f, fmt, ap);
        fputc('\n', f);
        va_end(ap);
        fclose(f);
    }
    pthread_mutex_unlock(&log_mu);
}

/* ---- callback tables: their addresses kept from init for every later call ---- */

typedef void (*FreeFn)(uint64_t);
typedef void (*VoidFn)(uint64_t, void *, CallStatus *);
typedef void (*BufFn)(uint64_t, RustBuffer, void *, CallStatus *);
typedef struct { VoidFn start, stop; FreeFn free; } BleVt;
typedef struct { BufFn added, removed; FreeFn free; } DeviceListVt;
typedef struct { void (*open)(uint64_t, RustBuffer, RustBuffer, uint32_t, void *, CallStatus *); FreeFn free; } L2capVt;
typedef struct {
    void (*read)(uint64_t, uint64_t, RustBuffer *, CallStatus *);
    void (*write)(uint64_t, RustBuffer, uint64_t *, CallStatus *);
    VoidFn flush, disconnect;
    FreeFn free;
} StreamVt;
typedef struct { void (*received)(uint64_t, void *, void *, CallStatus *); FreeFn free; } ConnectionVt;
typedef struct { void (*requested)(uint64_t, RustBuffer, RustBuffer, int8_t *, CallStatus *); FreeFn free; } InstantVt;
typedef struct { BufFn changed; FreeFn free; } ProgressVt;

static const BleVt *ble_discovery_vt, *ble_server_vt;
static const DeviceListVt *device_list_vt;
static const L2capVt *l2cap_vt;
static const StreamVt *stream_vt;
static const ConnectionVt *connection_vt;
static const InstantVt *instant_vt;
static const ProgressVt *send_progress_vt, *receive_progress_vt, *share_progress_vt;

#define VTABLE(name, type, var) \
    EXPORT void uniffi_intershare_sdk_fn_init_callback_vtable_##name(const type *t) { var = t; }
VTABLE(blediscoveryimplementationdelegate, BleVt, ble_discovery_vt)
VTABLE(bleserverimplementationdelegate, BleVt, ble_server_vt)
VTABLE(devicelistupdatedelegate, DeviceListVt, device_list_vt)
VTABLE(l2capdelegate, L2capVt, l2cap_vt)
VTABLE(nativestreamdelegate, StreamVt, stream_vt)
VTABLE(nearbyconnectiondelegate, ConnectionVt, connection_vt)
VTABLE(nearbyinstantreceivedelegate, InstantVt, instant_vt)
VTABLE(sendprogressdelegate, ProgressVt, send_progress_vt)
VTABLE(receiveprogressdelegate, ProgressVt, receive_progress_vt)
VTABLE(shareprogressdelegate, ProgressVt, share_progress_vt)

/* A callback's status: 0 on success; else logs the foreign message, frees it, and gives -1. */
static int callback_failed(CallStatus *st, const char *what) {
    if (st->code == 0) return 0;
    char *message = rb_string(st->error_buf);
    say("callback %s failed: %s", what, message);
    free(message);
    return -1;
}

static int call_void(VoidFn fn, uint64_t handle, const char *what) {
    CallStatus st = {0};
    fn(handle, NULL, &st);
    return callback_failed(&st, what);
}

static int call_buf(BufFn fn, uint64_t handle, Buf *arg, const char *what) {
    CallStatus st = {0};
    fn(handle, to_rb(arg), NULL, &st);
    return callback_failed(&st, what);
}

/* A progress state: its tag, then a double ('f') or an enum tag ('e') where it has one. */
static void report(const ProgressVt *vt, int has, uint64_t handle, uint32_t tag, char kind, double value) {
    if (!has) return;
    Buf b = {0};
    put_u32(&b, tag);
    if (kind == 'f') put_f64(&b, value);
    if (kind == 'e') put_u32(&b, (uint32_t)value);
    call_buf(vt->changed, handle, &b, "progress_changed");
}

/* Optional callback handle, as the bindings lower it: u8, then the handle as i64. */
static int get_handle(RustBuffer b, uint64_t *handle) {
    Rd r = reader(b);
    int has = get_u8(&r);
    if (has) *handle = get_u64(&r);
    free(b.data);
    return has;
}

/* ---- objects: a count of references; every method call consumes the clone it was given ---- */

typedef struct Obj { atomic_int refs; void (*destroy)(struct Obj *); } Obj;

static void *obj_new(size_t size, void (*destroy)(Obj *)) {
    Obj *o = calloc(1, size);
    atomic_init(&o->refs, 1);
    o->destroy = destroy;
    return o;
}
static void *obj_clone(void *p) { atomic_fetch_add(&((Obj *)p)->refs, 1); return p; }
static void obj_release(void *p) {
    Obj *o = p;
    if (o && atomic_fetch_sub(&o->refs, 1) == 1) o->destroy(o);
}

#define OBJECT(name) \
    EXPORT void *uniffi_intershare_sdk_fn_clone_##name(void *p, CallStatus *st) { return obj_clone(p); } \
    EXPORT void uniffi_intershare_sdk_fn_free_##name(void *p, CallStatus *st) { obj_release(p); }

/* ---- futures ---- */

typedef void (*Continuation)(uint64_t, int8_t);
typedef struct Future {
    pthread_mutex_t mu;
    int ready;
    Continuation cont;
    uint64_t data;
    CallStatus status;
    RustBuffer buf;
    void *ptr;
    void (*job)(struct Future *);
    void *self;
    RustBuffer in1, in2;
    uint64_t handle;
    int flag;
} Future;

static Future *future_new(void *self) {
    Future *f = calloc(1, sizeof *f);
    pthread_mutex_init(&f->mu, NULL);
    f->self = self;
    return f;
}

static void *future_run(void *p) {
    Future *f = p;
    f->job(f);
    pthread_mutex_lock(&f->mu);
    f->ready = 1;
    Continuation cont = f->cont;
    f->cont = NULL;
    pthread_mutex_unlock(&f->mu);
    if (cont) cont(f->data, 0);
    return NULL;
}

/* Runs the job at once, or on a thread of its own where it may wait on the network. */
static Future *start_job(Future *f, void (*job)(Future *), int threaded) {
    f->job = job;
    pthread_t t;
    if (threaded && pthread_create(&t, NULL, future_run, f) == 0) {
        pthread_detach(t);
    } else {
        future_run(f);
    }
    return f;
}

static void future_poll(Future *f, Continuation cont, uint64_t data) {
    pthread_mutex_lock(&f->mu);
    int ready = f->ready;
    if (!ready) {
        f->cont = cont;
        f->data = data;
    }
    pthread_mutex_unlock(&f->mu);
    if (ready) cont(data, 0);
}

#define FUTURE(kind) \
    EXPORT void ffi_intershare_sdk_rust_future_poll_##kind(Future *f, Continuation c, uint64_t d) { future_poll(f, c, d); } \
    EXPORT void ffi_intershare_sdk_rust_future_free_##kind(Future *f) { pthread_mutex_destroy(&f->mu); free(f); }
FUTURE(void)
FUTURE(rust_buffer)
FUTURE(pointer)
EXPORT void ffi_intershare_sdk_rust_future_complete_void(Future *f, CallStatus *st) { *st = f->status; }
EXPORT RustBuffer ffi_intershare_sdk_rust_future_complete_rust_buffer(Future *f, CallStatus *st) { *st = f->status; return f->buf; }
EXPORT void *ffi_intershare_sdk_rust_future_complete_pointer(Future *f, CallStatus *st) { *st = f->status; return f->ptr; }

/* ---- contract ---- */

EXPORT uint32_t ffi_intershare_sdk_uniffi_contract_version(void) { return 26; }
#define CHECKSUM(name, value) EXPORT uint16_t uniffi_intershare_sdk_checksum_##name(void) { return value; }
#include "checksums.h"

/* ---- top-level functions ---- */

EXPORT RustBuffer uniffi_intershare_sdk_fn_func_get_ble_service_uuid(CallStatus *st) { return string_rb(BLE_SERVICE_UUID); }
EXPORT RustBuffer uniffi_intershare_sdk_fn_func_get_ble_discovery_characteristic_uuid(CallStatus *st) { return string_rb(BLE_CHARACTERISTIC_UUID); }
EXPORT RustBuffer uniffi_intershare_sdk_fn_func_get_log_file_path_str(CallStatus *st) {
    say("log file path asked for");
    return string_rb(log_path());
}

EXPORT RustBuffer uniffi_intershare_sdk_fn_func_is_compatible(RustBuffer device, CallStatus *st) {
    Device d = device_of(device);
    Buf b = {0};
    put_u32(&b, compatibility(d.has_pv, d.pv) + 1);
    say("is_compatible %s", d.id);
    device_free(&d);
    return to_rb(&b);
}

/* ---- connections: a TCP socket, or a NativeStreamDelegate handle where fd < 0 ---- */

typedef struct { int fd; uint64_t stream; } Conn;
static __thread char conn_error[256];

static int conn_read(Conn *c, void *p, size_t n) {
    size_t got = 0;
    while (got < n) {
        if (c->fd >= 0) {
            ssize_t k = recv(c->fd, (uint8_t *)p + got, n - got, 0);
            if (k <= 0) {
                snprintf(conn_error, sizeof conn_error, "%s", k == 0 ? "connection closed" : strerror(errno));
                return -1;
            }
            got += k;
            continue;
        }
        CallStatus st = {0};
        RustBuffer out = {0};
        stream_vt->read(c->stream, n - got, &out, &st);
        if (callback_failed(&st, "read")) {
            snprintf(conn_error, sizeof conn_error, "stream read failed");
            return -1;
        }
        Rd r = reader(out);
        uint32_t k = get_u32(&r);
        const uint8_t *bytes = take(&r, k);
        if (bytes && k <= n - got) memcpy((uint8_t *)p + got, bytes, k);
        free(out.data);
        if (!bytes || k == 0 || k > n - got) {
            snprintf(conn_error, sizeof conn_error, "stream closed");
            return -1;
        }
        got += k;
    }
    return 0;
}

static int conn_write(Conn *c, const void *p, size_t n) {
    size_t sent = 0;
    while (sent < n) {
        if (c->fd >= 0) {
            ssize_t k = send(c->fd, (const uint8_t *)p + sent, n - sent, MSG_NOSIGNAL);
            if (k <= 0) {
                snprintf(conn_error, sizeof conn_error, "%s", strerror(errno));
                return -1;
            }
            sent += k;
            continue;
        }
        Buf b = {0};
        put_u32(&b, n - sent);
        put(&b, (const uint8_t *)p + sent, n - sent);
        CallStatus st = {0};
        uint64_t k = 0;
        stream_vt->write(c->stream, to_rb(&b), &k, &st);
        if (callback_failed(&st, "write") || k == 0) {
            snprintf(conn_error, sizeof conn_error, "stream write failed");
            return -1;
        }
        sent += k < n - sent ? k : n - sent;
    }
    if (c->fd < 0 && call_void(stream_vt->flush, c->stream, "flush")) return -1;
    return 0;
}

static void conn_close(Conn *c) {
    if (c->fd >= 0) {
        close(c->fd);
    } else {
        call_void(stream_vt->disconnect, c->stream, "disconnect");
        stream_vt->free(c->stream);
    }
}

static char *conn_str(Conn *c) {
    uint32_t n;
    if (conn_read(c, &n, 4)) return NULL;
    n = ntohl(n);
    char *s = n < (1u << 24) ? calloc(1, n + 1) : NULL;
    if (s && conn_read(c, s, n) == 0) return s;
    free(s);
    return NULL;
}

static int conn_u64(Conn *c, uint64_t *v) {
    uint32_t w[2];
    if (conn_read(c, w, 8)) return -1;
    *v = (uint64_t)ntohl(w[0]) << 32 | ntohl(w[1]);
    return 0;
}

static int tcp_connect(const char *host, uint32_t port) {
    struct addrinfo hints = { .ai_family = AF_INET, .ai_socktype = SOCK_STREAM }, *res;
    char service[16];
    snprintf(service, sizeof service, "%u", port);
    int rc = getaddrinfo(host, service, &hints, &res);
    if (rc) {
        snprintf(conn_error, sizeof conn_error, "%s", gai_strerror(rc));
        return -1;
    }
    int fd = socket(AF_INET, SOCK_STREAM, 0);
    if (connect(fd, res->ai_addr, res->ai_addrlen)) {
        snprintf(conn_error, sizeof conn_error, "%s", strerror(errno));
        close(fd);
        fd = -1;
    }
    freeaddrinfo(res);
    return fd;
}

/* ---- routes that discovery learned, by device id ---- */

typedef struct Route {
    char *id, *host, *uuid;
    int has_tcp, has_ble;
    uint32_t port, psm;
    struct Route *next;
} Route;

static Route *routes;
static pthread_mutex_t routes_mu = PTHREAD_MUTEX_INITIALIZER;

/* ---- the nearby server ---- */

typedef struct Share Share;
typedef struct Server {
    Obj obj;
    pthread_mutex_t mu;
    Device me;
    char *storage, *host, *ble_uuid;
    int has_tcp, has_ble, has_delegate, has_ble_impl, has_l2cap, running, listen_fd;
    uint32_t port, psm;
    uint64_t delegate, ble_impl, l2cap;
    pthread_t accept_thread;
    Share *shares;
} Server;

struct Share {
    Obj obj;
    Server *server;
    int is_text, convenience;
    char *text, **paths;
    uint32_t count;
    uint64_t *sizes, total;
    char id[40];
    Share *next;
};

static void random_id(char *out) {
    uint8_t r[16];
    if (getrandom(r, sizeof r, 0) != sizeof r) {
        for (int i = 0; i < 16; i++) r[i] = rand();
    }
    sprintf(out, "%02x%02x%02x%02x-%02x%02x-%02x%02x-%02x%02x-%02x%02x%02x%02x%02x%02x",
            r[0], r[1], r[2], r[3], r[4], r[5], r[6], r[7], r[8], r[9], r[10], r[11], r[12], r[13], r[14], r[15]);
}

static void server_destroy(Obj *o) {
    Server *s = (Server *)o;
    if (s->has_delegate) connection_vt->free(s->delegate);
    if (s->has_ble_impl) ble_server_vt->free(s->ble_impl);
    if (s->has_l2cap) l2cap_vt->free(s->l2cap);
    device_free(&s->me);
    free(s->storage);
    free(s->host);
    free(s->ble_uuid);
    pthread_mutex_destroy(&s->mu);
    free(s);
}

EXPORT void *uniffi_intershare_sdk_fn_constructor_internalnearbyserver_new(RustBuffer my_device, RustBuffer storage, RustBuffer delegate, CallStatus *st) {
    Server *s = obj_new(sizeof *s, server_destroy);
    pthread_mutex_init(&s->mu, NULL);
    s->me = device_of(my_device);
    s->me.has_pv = 1;
    s->me.pv = PROTOCOL_VERSION;
    s->storage = rb_string(storage);
    s->has_delegate = get_handle(delegate, &s->delegate);
    s->listen_fd = -1;
    say("server %s created, storage %s", s->me.name, s->storage);
    return s;
}
OBJECT(internalnearbyserver)

/* Stores a callback handle, freeing the one it replaces. */
static void keep_handle(pthread_mutex_t *mu, int *has, uint64_t *slot, uint64_t handle, FreeFn free_fn) {
    pthread_mutex_lock(mu);
    uint64_t old = *slot;
    int had = *has;
    *slot = handle;
    *has = 1;
    pthread_mutex_unlock(mu);
    if (had) free_fn(old);
}

EXPORT void uniffi_intershare_sdk_fn_method_internalnearbyserver_add_bluetooth_implementation(Server *s, uint64_t h, CallStatus *st) {
    keep_handle(&s->mu, &s->has_ble_impl, &s->ble_impl, h, ble_server_vt->free);
    obj_release(s);
}

EXPORT void uniffi_intershare_sdk_fn_method_internalnearbyserver_add_l2_cap_client(Server *s, uint64_t h, CallStatus *st) {
    keep_handle(&s->mu, &s->has_l2cap, &s->l2cap, h, l2cap_vt->free);
    obj_release(s);
}

EXPORT void uniffi_intershare_sdk_fn_method_internalnearbyserver_change_device(Server *s, RustBuffer device, CallStatus *st) {
    Device d = device_of(device);
    d.has_pv = 1;
    d.pv = PROTOCOL_VERSION;
    pthread_mutex_lock(&s->mu);
    Device old = s->me;
    s->me = d;
    pthread_mutex_unlock(&s->mu);
    device_free(&old);
    obj_release(s);
}

EXPORT RustBuffer uniffi_intershare_sdk_fn_method_internalnearbyserver_get_device_name(Server *s, CallStatus *st) {
    pthread_mutex_lock(&s->mu);
    RustBuffer name = string_rb(s->me.name);
    pthread_mutex_unlock(&s->mu);
    obj_release(s);
    return name;
}

EXPORT RustBuffer uniffi_intershare_sdk_fn_method_internalnearbyserver_get_current_ip(Server *s, CallStatus *st) {
    char found[INET_ADDRSTRLEN] = "", loopback[INET_ADDRSTRLEN] = "";
    struct ifaddrs *ifs, *i;
    if (getifaddrs(&ifs) == 0) {
        for (i = ifs; i; i = i->ifa_next) {
            if (!i->ifa_addr || i->ifa_addr->sa_family != AF_INET) continue;
            char *slot = strcmp(i->ifa_name, "lo") == 0 ? loopback : found;
            if (!*slot) inet_ntop(AF_INET, &((struct sockaddr_in *)i->ifa_addr)->sin_addr, slot, INET_ADDRSTRLEN);
        }
        freeifaddrs(ifs);
    }
    const char *ip = *found ? found : loopback;
    Buf b = {0};
    put_u8(&b, *ip != 0);
    if (*ip) put_str(&b, ip);
    obj_release(s);
    return to_rb(&b);
}

/* TCP or BLE details: a string (hostname or uuid), then a u32 (port or psm). */
static void set_details(Server *s, RustBuffer info, char **text, uint32_t *number, int *has) {
    Rd r = reader(info);
    char *value = get_str(&r);
    uint32_t n = get_u32(&r);
    free(info.data);
    pthread_mutex_lock(&s->mu);
    free(*text);
    *text = value;
    *number = n;
    *has = 1;
    pthread_mutex_unlock(&s->mu);
    obj_release(s);
}

EXPORT void uniffi_intershare_sdk_fn_method_internalnearbyserver_set_tcp_details(Server *s, RustBuffer info, CallStatus *st) {
    set_details(s, info, &s->host, &s->port, &s->has_tcp);
}

EXPORT void uniffi_intershare_sdk_fn_method_internalnearbyserver_set_bluetooth_le_details(Server *s, RustBuffer info, CallStatus *st) {
    set_details(s, info, &s->ble_uuid, &s->psm, &s->has_ble);
}

static void incoming(Server *s, Conn c);

static void *accept_loop(void *p) {
    Server *s = p;
    for (;;) {
        pthread_mutex_lock(&s->mu);
        int fd = s->listen_fd;
        pthread_mutex_unlock(&s->mu);
        int c = fd < 0 ? -1 : accept(fd, NULL, NULL);
        if (c < 0) {
            if (fd >= 0 && errno == EINTR) continue;
            break;
        }
        Conn conn = { c, 0 };
        incoming(s, conn);
    }
    obj_release(s);
    return NULL;
}

static int server_start(Server *s, CallStatus *st) {
    pthread_mutex_lock(&s->mu);
    if (s->running) {
        pthread_mutex_unlock(&s->mu);
        return 0;
    }
    if (s->has_tcp) {
        struct addrinfo hints = { .ai_family = AF_INET, .ai_socktype = SOCK_STREAM, .ai_flags = AI_PASSIVE }, *res;
        char service[16], reason[300] = "";
        snprintf(service, sizeof service, "%u", s->port);
        int fd = -1, one = 1, rc = getaddrinfo(s->host, service, &hints, &res);
        if (rc) {
            snprintf(reason, sizeof reason, "%s", gai_strerror(rc));
        } else {
            fd = socket(AF_INET, SOCK_STREAM, 0);
            setsockopt(fd, SOL_SOCKET, SO_REUSEADDR, &one, sizeof one);
            if (bind(fd, res->ai_addr, res->ai_addrlen) || listen(fd, 16)) {
                snprintf(reason, sizeof reason, "%s:%u: %s", s->host, s->port, strerror(errno));
                close(fd);
                fd = -1;
            }
            freeaddrinfo(res);
        }
        if (fd < 0) {
            pthread_mutex_unlock(&s->mu);
            say("server %s could not listen: %s", s->me.name, reason);
            set_error(st, 1, reason);
            return -1;
        }
        struct sockaddr_in bound;
        socklen_t len = sizeof bound;
        getsockname(fd, (struct sockaddr *)&bound, &len);
        s->port = ntohs(bound.sin_port);
        s->listen_fd = fd;
        pthread_create(&s->accept_thread, NULL, accept_loop, obj_clone(s));
        say("server %s listening on %s:%u", s->me.name, s->host, s->port);
    }
    s->running = 1;
    int has_ble_impl = s->has_ble_impl;
    uint64_t ble_impl = s->ble_impl;
    pthread_mutex_unlock(&s->mu);
    if (has_ble_impl) call_void(ble_server_vt->start, ble_impl, "start_server");
    return 0;
}

static void server_stop(Server *s) {
    pthread_mutex_lock(&s->mu);
    int fd = s->listen_fd;
    s->listen_fd = -1;
    s->running = 0;
    int has_ble_impl = s->has_ble_impl;
    uint64_t ble_impl = s->ble_impl;
    pthread_mutex_unlock(&s->mu);
    if (fd >= 0) {
        shutdown(fd, SHUT_RDWR);
        pthread_join(s->accept_thread, NULL);
        close(fd);
    }
    if (has_ble_impl) call_void(ble_server_vt->stop, ble_impl, "stop_server");
    say("server %s stopped", s->me.name);
}

static void start_job_fn(Future *f) {
    server_start(f->self, &f->status);
    obj_release(f->self);
}

static void stop_job_fn(Future *f) {
    server_stop(f->self);
    obj_release(f->self);
}

static void restart_job_fn(Future *f) {
    server_stop(f->self);
    start_job_fn(f);
}

/* A listening server holds a reference of its own until it is stopped. */
EXPORT void *uniffi_intershare_sdk_fn_method_internalnearbyserver_start(Server *s) {
    return start_job(future_new(s), start_job_fn, 0);
}

EXPORT void *uniffi_intershare_sdk_fn_method_internalnearbyserver_stop(Server *s) {
    return start_job(future_new(s), stop_job_fn, 0);
}

EXPORT void *uniffi_intershare_sdk_fn_method_internalnearbyserver_restart_server(Server *s) {
    return start_job(future_new(s), restart_job_fn, 0);
}

/* The advertisement: "NSAD", the device, then optional TCP and BLE details. */
static void advertisement_job(Future *f) {
    Server *s = f->self;
    Buf msg = {0}, out = {0};
    pthread_mutex_lock(&s->mu);
    if (s->running) {
        put(&msg, "NSAD", 4);
        put_device(&msg, &s->me);
        put_u8(&msg, s->has_tcp);
        if (s->has_tcp) {
            put_str(&msg, s->host);
            put_u32(&msg, s->port);
        }
        put_u8(&msg, s->has_ble);
        if (s->has_ble) {
            put_str(&msg, s->ble_uuid);
            put_u32(&msg, s->psm);
        }
    }
    pthread_mutex_unlock(&s->mu);
    put_u32(&out, msg.len);
    if (msg.len) put(&out, msg.data, msg.len);
    free(msg.data);
    f->buf = to_rb(&out);
    obj_release(s);
}

EXPORT void *uniffi_intershare_sdk_fn_method_internalnearbyserver_get_advertisement_data(Server *s) {
    return start_job(future_new(s), advertisement_job, 0);
}

/* ---- discovery ---- */

typedef struct {
    Obj obj;
    pthread_mutex_t mu;
    Device *devices;
    size_t count;
    int has_delegate, has_ble;
    uint64_t delegate, ble;
} Discovery;

static void discovery_destroy(Obj *o) {
    Discovery *d = (Discovery *)o;
    for (size_t i = 0; i < d->count; i++) device_free(&d->devices[i]);
    free(d->devices);
    if (d->has_delegate) device_list_vt->free(d->delegate);
    if (d->has_ble) ble_discovery_vt->free(d->ble);
    pthread_mutex_destroy(&d->mu);
    free(d);
}

EXPORT void *uniffi_intershare_sdk_fn_constructor_internaldiscovery_new(RustBuffer delegate, CallStatus *st) {
    Discovery *d = obj_new(sizeof *d, discovery_destroy);
    pthread_mutex_init(&d->mu, NULL);
    d->has_delegate = get_handle(delegate, &d->delegate);
    return d;
}
OBJECT(internaldiscovery)

/* Takes the device over: adds it, or replaces the entry with its id, and tells the delegate. */
static void add_device(Discovery *d, Device dev) {
    Buf b = {0};
    put_device(&b, &dev);
    pthread_mutex_lock(&d->mu);
    size_t i = 0;
    while (i < d->count && strcmp(d->devices[i].id, dev.id) != 0) i++;
    if (i == d->count) {
        d->devices = realloc(d->devices, (d->count + 1) * sizeof *d->devices);
        d->count++;
    } else {
        device_free(&d->devices[i]);
    }
    d->devices[i] = dev;
    int has = d->has_delegate;
    pthread_mutex_unlock(&d->mu);
    say("device %s added", dev.id);
    if (has) call_buf(device_list_vt->added, d->delegate, &b, "device_added");
    else free(b.data);
}

EXPORT void uniffi_intershare_sdk_fn_method_internaldiscovery_add_discovered_device(Discovery *d, RustBuffer device, CallStatus *st) {
    add_device(d, device_of(device));
    obj_release(d);
}

EXPORT void uniffi_intershare_sdk_fn_method_internaldiscovery_remove_discovered_device(Discovery *d, RustBuffer id_buf, CallStatus *st) {
    char *id = rb_string(id_buf);
    int found = 0;
    pthread_mutex_lock(&d->mu);
    for (size_t i = 0; i < d->count && !found; i++) {
        if (strcmp(d->devices[i].id, id) == 0) {
            device_free(&d->devices[i]);
            memmove(&d->devices[i], &d->devices[i + 1], (d->count - i - 1) * sizeof *d->devices);
            d->count--;
            found = 1;
        }
    }
    int has = d->has_delegate;
    pthread_mutex_unlock(&d->mu);
    if (found && has) {
        Buf b = {0};
        put(&b, id, strlen(id));
        call_buf(device_list_vt->removed, d->delegate, &b, "device_removed");
    }
    free(id);
    obj_release(d);
}

EXPORT RustBuffer uniffi_intershare_sdk_fn_method_internaldiscovery_get_devices(Discovery *d, CallStatus *st) {
    Buf b = {0};
    pthread_mutex_lock(&d->mu);
    put_u32(&b, d->count);
    for (size_t i = 0; i < d->count; i++) put_device(&b, &d->devices[i]);
    pthread_mutex_unlock(&d->mu);
    obj_release(d);
    return to_rb(&b);
}

EXPORT void uniffi_intershare_sdk_fn_method_internaldiscovery_add_ble_implementation(Discovery *d, uint64_t h, CallStatus *st) {
    keep_handle(&d->mu, &d->has_ble, &d->ble, h, ble_discovery_vt->free);
    obj_release(d);
}

static void discovery_scan(Discovery *d, int start) {
    pthread_mutex_lock(&d->mu);
    int has = d->has_ble;
    uint64_t ble = d->ble;
    pthread_mutex_unlock(&d->mu);
    if (has) call_void(start ? ble_discovery_vt->start : ble_discovery_vt->stop, ble, start ? "start_scanning" : "stop_scanning");
    obj_release(d);
}

EXPORT void uniffi_intershare_sdk_fn_method_internaldiscovery_start(Discovery *d, CallStatus *st) { discovery_scan(d, 1); }
EXPORT void uniffi_intershare_sdk_fn_method_internaldiscovery_stop(Discovery *d, CallStatus *st) { discovery_scan(d, 0); }

EXPORT void uniffi_intershare_sdk_fn_method_internaldiscovery_parse_discovery_message(Discovery *d, RustBuffer data, RustBuffer ble_uuid, CallStatus *st) {
    Rd outer = reader(data);
    uint32_t n = get_u32(&outer);
    const uint8_t *message = take(&outer, n);
    Rd r = { message, n, 0, outer.bad };
    const uint8_t *magic = take(&r, 4);
    r.bad |= !magic || memcmp(magic, "NSAD", 4) != 0;
    Route route = {0};
    Device dev = get_device(&r);
    if ((route.has_tcp = get_u8(&r))) {
        route.host = get_str(&r);
        route.port = get_u32(&r);
    }
    if ((route.has_ble = get_u8(&r))) {
        route.uuid = get_str(&r);
        route.psm = get_u32(&r);
    }
    Rd u = reader(ble_uuid);
    if (get_u8(&u) && route.has_ble) {
        free(route.uuid);
        route.uuid = get_str(&u);
    }
    free(ble_uuid.data);
    free(data.data);
    if (r.bad || r.pos != r.len) {
        say("discovery message ignored: not an advertisement");
        device_free(&dev);
        free(route.host);
        free(route.uuid);
        obj_release(d);
        return;
    }
    Route *kept = malloc(sizeof *kept);
    *kept = route;
    kept->id = strdup(dev.id);
    pthread_mutex_lock(&routes_mu);
    for (Route **p = &routes; *p; p = &(*p)->next) {
        if (strcmp((*p)->id, kept->id) == 0) {
            Route *old = *p;
            *p = old->next;
            free(old->id);
            free(old->host);
            free(old->uuid);
            free(old);
            break;
        }
    }
    kept->next = routes;
    routes = kept;
    pthread_mutex_unlock(&routes_mu);
    add_device(d, dev);
    obj_release(d);
}

/* ---- share stores ---- */

static void share_destroy(Obj *o) {
    Share *sh = (Share *)o;
    Server *s = sh->server;
    pthread_mutex_lock(&s->mu);
    for (Share **p = &s->shares; *p; p = &(*p)->next) {
        if (*p == sh) {
            *p = sh->next;
            break;
        }
    }
    pthread_mutex_unlock(&s->mu);
    for (uint32_t i = 0; i < sh->count; i++) free(sh->paths[i]);
    free(sh->paths);
    free(sh->sizes);
    free(sh->text);
    obj_release(s);
    free(sh);
}

/* Takes over the server reference that the calling method was given. */
static Share *share_new(Server *s, int convenience) {
    Share *sh = obj_new(sizeof *sh, share_destroy);
    sh->server = s;
    sh->convenience = convenience;
    random_id(sh->id);
    if (convenience) {
        pthread_mutex_lock(&s->mu);
        sh->next = s->shares;
        s->shares = sh;
        pthread_mutex_unlock(&s->mu);
    }
    return sh;
}

static void share_text_job(Future *f) {
    Share *sh = share_new(f->self, f->flag);
    sh->is_text = 1;
    sh->text = rb_string(f->in1);
    say("text shared as %s", sh->id);
    f->ptr = sh;
}

EXPORT void *uniffi_intershare_sdk_fn_method_internalnearbyserver_share_text(Server *s, RustBuffer text, int8_t convenience) {
    Future *f = future_new(s);
    f->in1 = text;
    f->flag = convenience;
    return start_job(f, share_text_job, 0);
}

static void share_files_job(Future *f) {
    Share *sh = share_new(f->self, f->flag);
    uint64_t progress = 0;
    int has_progress = get_handle(f->in2, &progress), failed = 0;
    Rd r = reader(f->in1);
    uint32_t n = get_u32(&r);
    sh->paths = calloc(n ? n : 1, sizeof *sh->paths);
    sh->sizes = calloc(n ? n : 1, sizeof *sh->sizes);
    for (uint32_t i = 0; i < n && !r.bad; i++) {
        char *path = get_str(&r);
        struct stat info;
        FILE *file = fopen(path, "rb");
        if (!file || fstat(fileno(file), &info) || !S_ISREG(info.st_mode)) {
            say("file %s can't be read", path);
            failed = 1;
            free(path);
        } else {
            sh->paths[sh->count] = path;
            sh->sizes[sh->count++] = info.st_size;
            sh->total += info.st_size;
        }
        if (file) fclose(file);
        report(share_progress_vt, has_progress, progress, 2, 'f', (double)(i + 1) / n);
    }
    free(f->in1.data);
    report(share_progress_vt, has_progress, progress, failed ? 4 : 3, 0, 0);
    if (has_progress) share_progress_vt->free(progress);
    say("%u files shared as %s", sh->count, sh->id);
    f->ptr = sh;
}

EXPORT void *uniffi_intershare_sdk_fn_method_internalnearbyserver_share_files(Server *s, RustBuffer paths, int8_t convenience, RustBuffer progress) {
    Future *f = future_new(s);
    f->in1 = paths;
    f->in2 = progress;
    f->flag = convenience;
    return start_job(f, share_files_job, 0);
}
OBJECT(sharestore)

static const char *base_name(const char *path) {
    const char *slash = strrchr(path, '/');
    return slash ? slash + 1 : path;
}

/* Sends the share over an open connection; errors go to st as ConnectErrors. */
static void send_share(Share *sh, Conn *c, int has_p, uint64_t p, CallStatus *st) {
    report(send_progress_vt, has_p, p, 3, 0, 0);
    Buf req = {0};
    put_u8(&req, 1);
    pthread_mutex_lock(&sh->server->mu);
    put_device(&req, &sh->server->me);
    pthread_mutex_unlock(&sh->server->mu);
    put_u8(&req, sh->is_text ? 2 : 1);
    if (sh->is_text) {
        put_str(&req, sh->text);
    } else {
        put_u32(&req, sh->count);
        for (uint32_t i = 0; i < sh->count; i++) {
            put_str(&req, base_name(sh->paths[i]));
            put_u64(&req, sh->sizes[i]);
        }
    }
    uint8_t answer = 0;
    int failed = conn_write(c, req.data, req.len) || conn_read(c, &answer, 1);
    free(req.data);
    if (failed) {
        set_error(st, 12, conn_error);
        return;
    }
    if (!answer) {
        say("share %s declined", sh->id);
        report(send_progress_vt, has_p, p, 8, 0, 0);
        set_error(st, 6, NULL);
        return;
    }
    uint64_t sent = 0;
    static __thread uint8_t chunk[CHUNK];
    for (uint32_t i = 0; i < sh->count && !failed; i++) {
        FILE *file = fopen(sh->paths[i], "rb");
        for (uint64_t left = sh->sizes[i]; left > 0 && !failed;) {
            size_t n = left < CHUNK ? left : CHUNK;
            failed = !file || fread(chunk, 1, n, file) != n || conn_write(c, chunk, n);
            left -= n;
            sent += n;
            if (!failed) report(send_progress_vt, has_p, p, 5, 'f', (double)sent / sh->total);
        }
        if (file) fclose(file);
    }
    uint8_t done = 0;
    if (!failed && !sh->is_text && (conn_read(c, &done, 1) || !done)) failed = 1;
    say("share %s %s", sh->id, failed ? "cancelled" : "sent");
    report(send_progress_vt, has_p, p, failed ? 6 : 7, 0, 0);
}

typedef struct Pending {
    char id[40];
    int has;
    uint64_t stream;
    pthread_cond_t cond;
    struct Pending *next;
} Pending;

static Pending *pending;
static pthread_mutex_t pending_mu = PTHREAD_MUTEX_INITIALIZER;

/* Asks the caller's L2CAP client for a connection and waits a bounded time for its stream. */
static int open_l2cap(Server *s, const Route *route, Conn *c, CallStatus *st) {
    pthread_mutex_lock(&s->mu);
    int has = s->has_l2cap;
    uint64_t client = s->l2cap;
    pthread_mutex_unlock(&s->mu);
    if (!has) {
        set_error(st, 14, NULL);
        return -1;
    }
    Pending me = { .has = 0 };
    random_id(me.id);
    pthread_cond_init(&me.cond, NULL);
    pthread_mutex_lock(&pending_mu);
    me.next = pending;
    pending = &me;
    pthread_mutex_unlock(&pending_mu);
    CallStatus cs = {0};
    l2cap_vt->open(client, string_rb(me.id), string_rb(route->uuid), route->psm, NULL, &cs);
    int failed = callback_failed(&cs, "open_l2cap_connection");
    struct timespec until;
    clock_gettime(CLOCK_REALTIME, &until);
    until.tv_sec += 10;
    pthread_mutex_lock(&pending_mu);
    while (!failed && !me.has && pthread_cond_timedwait(&me.cond, &pending_mu, &until) == 0) {}
    for (Pending **p = &pending; *p; p = &(*p)->next) {
        if (*p == &me) {
            *p = me.next;
            break;
        }
    }
    pthread_mutex_unlock(&pending_mu);
    pthread_cond_destroy(&me.cond);
    if (!me.has) {
        set_error(st, 15, NULL);
        return -1;
    }
    c->fd = -1;
    c->stream = me.stream;
    return 0;
}

static void handle_l2cap_job(Future *f) {
    char *id = rb_string(f->in1);
    int taken = 0;
    pthread_mutex_lock(&pending_mu);
    for (Pending *p = pending; p && !taken; p = p->next) {
        if (strcmp(p->id, id) == 0 && !p->has) {
            p->stream = f->handle;
            p->has = taken = 1;
            pthread_cond_signal(&p->cond);
        }
    }
    pthread_mutex_unlock(&pending_mu);
    say("l2cap connection %s %s", id, taken ? "taken" : "unknown");
    if (!taken) {
        Conn c = { -1, f->handle };
        conn_close(&c);
    }
    free(id);
}

EXPORT void *uniffi_intershare_sdk_fn_func_handle_incoming_l2cap_connection(RustBuffer id, uint64_t stream) {
    Future *f = future_new(NULL);
    f->in1 = id;
    f->handle = stream;
    return start_job(f, handle_l2cap_job, 0);
}

static void send_to_job(Future *f) {
    Share *sh = f->self;
    CallStatus *st = &f->status;
    Device to = device_of(f->in1);
    uint64_t p = 0;
    int has_p = get_handle(f->in2, &p);
    if (sh->is_text && !*sh->text) {
        set_error(st, 3, NULL);
    } else if (!sh->is_text && sh->count == 0) {
        set_error(st, 4, NULL);
    } else if (compatibility(to.has_pv, to.pv) != 0) {
        set_error(st, 1, NULL);
    } else {
        report(send_progress_vt, has_p, p, 2, 0, 0);
        Route route = {0};
        int found = 0;
        pthread_mutex_lock(&routes_mu);
        for (Route *r = routes; r && !found; r = r->next) {
            if (strcmp(r->id, to.id) == 0) {
                route = *r;
                route.host = r->host ? strdup(r->host) : NULL;
                route.uuid = r->uuid ? strdup(r->uuid) : NULL;
                found = 1;
            }
        }
        pthread_mutex_unlock(&routes_mu);
        Conn c = { -1, 0 };
        int open = -1;
        if (!found || (!route.has_tcp && !route.has_ble)) {
            set_error(st, 2, NULL);
        } else if (route.has_tcp) {
            if ((c.fd = tcp_connect(route.host, route.port)) < 0) set_error(st, 9, conn_error);
            else open = 0;
        } else {
            open = open_l2cap(sh->server, &route, &c, st);
        }
        if (open == 0) {
            say("share %s to %s over %s", sh->id, to.id, route.has_tcp ? "tcp" : "l2cap");
            report(send_progress_vt, has_p, p, 4, 'e', route.has_tcp ? 2 : 1);
            send_share(sh, &c, has_p, p, st);
            conn_close(&c);
        }
        free(route.host);
        free(route.uuid);
    }
    if (has_p) send_progress_vt->free(p);
    device_free(&to);
    obj_release(sh);
}

EXPORT void *uniffi_intershare_sdk_fn_method_sharestore_send_to(Share *sh, RustBuffer receiver, RustBuffer progress) {
    Future *f = future_new(sh);
    f->in1 = receiver;
    f->in2 = progress;
    return start_job(f, send_to_job, 1);
}

static char *share_link(Share *sh) {
    char *link = NULL;
    Server *s = sh->server;
    pthread_mutex_lock(&s->mu);
    if (sh->convenience && s->has_tcp && asprintf(&link, LINK_FORMAT, s->host, s->port, sh->id, PROTOCOL_VERSION) < 0) link = NULL;
    pthread_mutex_unlock(&s->mu);
    return link;
}

EXPORT RustBuffer uniffi_intershare_sdk_fn_method_sharestore_generate_link(Share *sh, CallStatus *st) {
    char *link = share_link(sh);
    Buf b = {0};
    put_u8(&b, link != NULL);
    if (link) put_str(&b, link);
    free(link);
    obj_release(sh);
    return to_rb(&b);
}

static void png_to_buf(png_structp png, png_bytep data, png_size_t n) { put(png_get_io_ptr(png), data, n); }

/* A grey PNG of the QR code, 4 pixels a module and a quiet zone of 4 modules. */
static int qr_png(const char *text, int dark, Buf *out) {
    QRcode *qr = QRcode_encodeString(text, 0, QR_ECLEVEL_M, QR_MODE_8, 1);
    if (!qr) return -1;
    int scale = 4, margin = 4, size = (qr->width + 2 * margin) * scale;
    png_structp png = png_create_write_struct(PNG_LIBPNG_VER_STRING, NULL, NULL, NULL);
    png_infop info = png_create_info_struct(png);
    uint8_t *row = malloc(size);
    if (setjmp(png_jmpbuf(png))) {
        png_destroy_write_struct(&png, &info);
        free(row);
        QRcode_free(qr);
        return -1;
    }
    png_set_write_fn(png, out, png_to_buf, NULL);
    png_set_IHDR(png, info, size, size, 8, PNG_COLOR_TYPE_GRAY, PNG_INTERLACE_NONE, PNG_COMPRESSION_TYPE_DEFAULT, PNG_FILTER_TYPE_DEFAULT);
    png_set_filter(png, 0, PNG_FILTER_NONE);
    png_write_info(png, info);
    for (int y = 0; y < size; y++) {
        for (int x = 0; x < size; x++) {
            int mx = x / scale - margin, my = y / scale - margin;
            int on = mx >= 0 && my >= 0 && mx < qr->width && my < qr->width && (qr->data[my * qr->width + mx] & 1);
            row[x] = on ^ dark ? 0 : 255;
        }
        png_write_row(png, row);
    }
    png_write_end(png, NULL);
    png_destroy_write_struct(&png, &info);
    free(row);
    QRcode_free(qr);
    return 0;
}

EXPORT RustBuffer uniffi_intershare_sdk_fn_method_sharestore_generate_qr_code(Share *sh, int8_t dark, CallStatus *st) {
    char *link = share_link(sh);
    Buf png = {0}, b = {0};
    int ok = link && qr_png(link, dark != 0, &png) == 0;
    put_u8(&b, ok);
    if (ok) {
        put_u32(&b, png.len);
        put(&b, png.data, png.len);
    }
    free(png.data);
    free(link);
    obj_release(sh);
    return to_rb(&b);
}

/* ---- receiving ---- */

typedef struct {
    Obj obj;
    pthread_mutex_t mu;
    Conn conn;
    int open, accepting, is_text, has_progress;
    atomic_int cancelled;
    Device sender;
    char *storage, *text, **names;
    uint32_t count;
    uint64_t *sizes, total, progress;
} Request;

static void request_close(Request *r) {
    pthread_mutex_lock(&r->mu);
    int open = r->open;
    r->open = 0;
    pthread_mutex_unlock(&r->mu);
    if (open) conn_close(&r->conn);
}

static void request_destroy(Obj *o) {
    Request *r = (Request *)o;
    request_close(r);
    if (r->has_progress) receive_progress_vt->free(r->progress);
    for (uint32_t i = 0; i < r->count; i++) free(r->names[i]);
    free(r->names);
    free(r->sizes);
    free(r->text);
    free(r->storage);
    device_free(&r->sender);
    pthread_mutex_destroy(&r->mu);
    free(r);
}
OBJECT(connectionrequest)

/* Reads a request after its leading u8 1; NULL where the stream holds none. */
static Request *read_request(Server *s, Conn c) {
    Request *r = obj_new(sizeof *r, request_destroy);
    pthread_mutex_init(&r->mu, NULL);
    r->conn = c;
    r->open = 1;
    r->sender.id = strdup("");
    r->sender.name = strdup("");
    pthread_mutex_lock(&s->mu);
    r->storage = strdup(s->storage);
    pthread_mutex_unlock(&s->mu);
    uint32_t header[3] = {0};
    char *id = conn_str(&c), *name = id ? conn_str(&c) : NULL;
    int bad = !name || conn_read(&c, header, 4);
    uint8_t has_pv = 0, intent = 0;
    bad = bad || conn_read(&c, &has_pv, 1) || (has_pv && conn_read(&c, &header[1], 4)) || conn_read(&c, &intent, 1);
    if (!bad) {
        device_free(&r->sender);
        Device d = { id, name, (int32_t)ntohl(header[0]), has_pv, ntohl(header[1]) };
        r->sender = d;
        id = name = NULL;
    }
    free(id);
    free(name);
    if (!bad && intent == 2) {
        r->is_text = 1;
        bad = !(r->text = conn_str(&c));
    } else if (!bad && intent == 1 && conn_read(&c, &header[2], 4) == 0 && ntohl(header[2]) < 65536) {
        uint32_t n = ntohl(header[2]);
        r->names = calloc(n + 1, sizeof *r->names);
        r->sizes = calloc(n + 1, sizeof *r->sizes);
        for (; r->count < n && !bad; r->count++) {
            bad = !(r->names[r->count] = conn_str(&c)) || conn_u64(&c, &r->sizes[r->count]);
            r->total += r->sizes[r->count];
        }
    } else {
        bad = 1;
    }
    if (bad) {
        obj_release(r);
        return NULL;
    }
    return r;
}

typedef struct { Server *server; Conn conn; } Incoming;

static void *incoming_thread(void *p) {
    Incoming in = *(Incoming *)p;
    free(p);
    Server *s = in.server;
    uint8_t kind = 0;
    int kept = 0;
    if (conn_read(&in.conn, &kind, 1) == 0 && kind == 1) {
        Request *r = read_request(s, in.conn);
        kept = 1;
        pthread_mutex_lock(&s->mu);
        int has = s->has_delegate;
        uint64_t delegate = s->delegate;
        pthread_mutex_unlock(&s->mu);
        if (r) {
            say("request from %s received", r->sender.id);
            CallStatus st = {0};
            if (has) connection_vt->received(delegate, obj_clone(r), NULL, &st);
            callback_failed(&st, "received_connection_request");
            obj_release(r);
        }
    } else if (kind == 2) {
        char *id = conn_str(&in.conn);
        Share *found = NULL;
        pthread_mutex_lock(&s->mu);
        for (Share *sh = s->shares; sh && id && !found; sh = sh->next) {
            if (strcmp(sh->id, id) == 0) found = obj_clone(sh);
        }
        pthread_mutex_unlock(&s->mu);
        say("download of %s %s", id ? id : "?", found ? "served" : "refused");
        if (found) {
            CallStatus st = {0};
            send_share(found, &in.conn, 0, 0, &st);
            if (st.code) free(st.error_buf.data);
            obj_release(found);
        }
        free(id);
    }
    if (!kept) conn_close(&in.conn);
    obj_release(s);
    return NULL;
}

/* Reads what arrives on a connection on a thread of its own, so that the caller is never blocked. */
static void incoming(Server *s, Conn c) {
    Incoming *in = malloc(sizeof *in);
    in->server = obj_clone(s);
    in->conn = c;
    pthread_t t;
    if (pthread_create(&t, NULL, incoming_thread, in) == 0) {
        pthread_detach(t);
    } else {
        conn_close(&c);
        obj_release(s);
        free(in);
    }
}

EXPORT void uniffi_intershare_sdk_fn_method_internalnearbyserver_handle_incoming_connection(Server *s, uint64_t stream, CallStatus *st) {
    Conn c = { -1, stream };
    incoming(s, c);
    obj_release(s);
}

static void request_download_job(Future *f) {
    Server *s = f->self;
    char *link = rb_string(f->in1), host[256], id[64];
    unsigned port, version;
    int used = 0;
    if (sscanf(link, "nearby-share://%255[^:/]:%u/%63[^?]?v=%u%n", host, &port, id, &version, &used) != 4 || link[used]) {
        set_error(&f->status, 1, NULL);
    } else if (compatibility(1, version) != 0) {
        set_error(&f->status, 2, NULL);
    } else {
        Conn c = { tcp_connect(host, port), 0 };
        Buf req = {0};
        put_u8(&req, 2);
        put_str(&req, id);
        if (c.fd < 0) {
            set_error(&f->status, 3, conn_error);
        } else if (conn_write(&c, req.data, req.len)) {
            set_error(&f->status, 3, conn_error);
            conn_close(&c);
        } else {
            incoming(s, c);
        }
        free(req.data);
    }
    say("download requested: %s", link);
    free(link);
    obj_release(s);
}

EXPORT void *uniffi_intershare_sdk_fn_method_internalnearbyserver_request_download(Server *s, RustBuffer link) {
    Future *f = future_new(s);
    f->in1 = link;
    return start_job(f, request_download_job, 1);
}

static void request_report(Request *r, uint32_t tag, char kind, double value) {
    pthread_mutex_lock(&r->mu);
    int has = r->has_progress;
    uint64_t p = r->progress;
    pthread_mutex_unlock(&r->mu);
    report(receive_progress_vt, has, p, tag, kind, value);
}

/* Receives the files into the storage and adds their paths; 0 where the receive stopped. */
static int receive_files(Request *r, Buf *paths) {
    static __thread uint8_t chunk[CHUNK];
    uint64_t got = 0;
    int failed = 0;
    put_u32(paths, r->count);
    for (uint32_t i = 0; i < r->count && !failed; i++) {
        const char *name = base_name(r->names[i]);
        char *path = NULL;
        if (!*name || !strcmp(name, ".") || !strcmp(name, "..")) name = "file";
        failed = asprintf(&path, "%s/%s", r->storage, name) < 0;
        FILE *file = failed ? NULL : fopen(path, "wb");
        for (uint64_t left = r->sizes[i]; left > 0 && !failed;) {
            size_t n = left < CHUNK ? left : CHUNK;
            failed = !file || conn_read(&r->conn, chunk, n) || fwrite(chunk, 1, n, file) != n;
            left -= n;
            got += n;
            if (!failed) request_report(r, 3, 'f', (double)got / r->total);
            failed = failed || atomic_load(&r->cancelled);
        }
        if (file) fclose(file);
        failed = failed || !file;
        if (!failed) put_str(paths, path);
        free(path);
    }
    return !failed;
}

EXPORT RustBuffer uniffi_intershare_sdk_fn_method_connectionrequest_accept(Request *r, CallStatus *st) {
    Buf out = {0}, paths = {0};
    uint8_t yes = 1;
    pthread_mutex_lock(&r->mu);
    int open = r->open && !atomic_load(&r->cancelled);
    r->accepting = 1;
    pthread_mutex_unlock(&r->mu);
    int ok = open && conn_write(&r->conn, &yes, 1) == 0;
    if (ok && r->is_text) {
        put_u32(&paths, 0);
    } else if (ok) {
        request_report(r, 2, 0, 0);
        ok = receive_files(r, &paths) && conn_write(&r->conn, &yes, 1) == 0;
    }
    say("request from %s %s", r->sender.id, ok ? "received" : "cancelled");
    request_report(r, ok ? 6 : 5, 0, 0);
    request_close(r);
    put_u8(&out, ok);
    if (ok) put(&out, paths.data, paths.len);
    free(paths.data);
    obj_release(r);
    return to_rb(&out);
}

EXPORT void uniffi_intershare_sdk_fn_method_connectionrequest_decline(Request *r, CallStatus *st) {
    uint8_t no = 0;
    pthread_mutex_lock(&r->mu);
    int open = r->open;
    pthread_mutex_unlock(&r->mu);
    if (open) conn_write(&r->conn, &no, 1);
    say("request from %s declined", r->sender.id);
    request_close(r);
    obj_release(r);
}

EXPORT void uniffi_intershare_sdk_fn_method_connectionrequest_cancel(Request *r, CallStatus *st) {
    atomic_store(&r->cancelled, 1);
    pthread_mutex_lock(&r->mu);
    int accepting = r->accepting, open = r->open;
    if (open && accepting && r->conn.fd >= 0) shutdown(r->conn.fd, SHUT_RDWR);
    pthread_mutex_unlock(&r->mu);
    if (!accepting && open) {
        request_close(r);
        request_report(r, 5, 0, 0);
    }
    obj_release(r);
}

EXPORT RustBuffer uniffi_intershare_sdk_fn_method_connectionrequest_get_sender(Request *r, CallStatus *st) {
    Buf b = {0};
    put_device(&b, &r->sender);
    obj_release(r);
    return to_rb(&b);
}

EXPORT RustBuffer uniffi_intershare_sdk_fn_method_connectionrequest_get_intent_type(Request *r, CallStatus *st) {
    Buf b = {0};
    put_u32(&b, r->is_text ? 2 : 1);
    obj_release(r);
    return to_rb(&b);
}

EXPORT RustBuffer uniffi_intershare_sdk_fn_method_connectionrequest_get_file_transfer_intent(Request *r, CallStatus *st) {
    Buf b = {0};
    put_u8(&b, !r->is_text);
    if (!r->is_text) {
        put_u8(&b, r->count > 0);
        if (r->count) put_str(&b, base_name(r->names[0]));
        put_u64(&b, r->total);
        put_u64(&b, r->count);
    }
    obj_release(r);
    return to_rb(&b);
}

EXPORT RustBuffer uniffi_intershare_sdk_fn_method_connectionrequest_get_clipboard_intent(Request *r, CallStatus *st) {
    Buf b = {0};
    put_u8(&b, r->is_text);
    if (r->is_text) put_str(&b, r->text);
    obj_release(r);
    return to_rb(&b);
}

EXPORT int8_t uniffi_intershare_sdk_fn_method_connectionrequest_is_link(Request *r, CallStatus *st) {
    const char *t = r->is_text ? r->text : "";
    int link = (strncasecmp(t, "http://", 7) == 0 && t[7]) || (strncasecmp(t, "https://", 8) == 0 && t[8]);
    obj_release(r);
    return link;
}

EXPORT void uniffi_intershare_sdk_fn_method_connectionrequest_set_progress_delegate(Request *r, uint64_t h, CallStatus *st) {
    keep_handle(&r->mu, &r->has_progress, &r->progress, h, receive_progress_vt->free);
    obj_release(r);
}

/* Hands the state to the progress delegate; the state's buffer goes on with it. */
EXPORT void uniffi_intershare_sdk_fn_method_connectionrequest_update_progress(Request *r, RustBuffer state, CallStatus *st) {
    pthread_mutex_lock(&r->mu);
    int has = r->has_progress;
    uint64_t p = r->progress;
    pthread_mutex_unlock(&r->mu);
    if (has) {
        CallStatus cs = {0};
        receive_progress_vt->changed(p, state, NULL, &cs);
        callback_failed(&cs, "progress_changed");
    } else {
        free(state.data);
    }
    obj_release(r);
}
