/* Linux replacement of SCPI.dll, the module that serves the program's own remote-control
 * interface: SCPI over TCP, one client at a time. Each line a client sends goes to the program's
 * command callback and a query's reply goes back ended by the chosen terminator (0: LF, 1: CRLF).
 * Error codes the program returns are queued here for :SYST:ERR?, and the status common commands
 * (*CLS, *ESR?, *OPC, *OPC?, *WAI) are served here; other common commands, like *IDN?, go to the
 * program. All callbacks run on the listener thread. GPIB needs hardware and is not supported. */
#include <errno.h>
#include <netinet/in.h>
#include <poll.h>
#include <stdlib.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <sys/socket.h>
#include <unistd.h>

typedef int32_t (*LocalFn)(void);
typedef int32_t (*ReqExeDemFn)(uint32_t type, const char *cmd, const void *bin, uint32_t binSize,
                               int32_t continuous, uint32_t *rspType, void *rsp, uint32_t *rspSize,
                               uint32_t *reqBinSize);
typedef int32_t (*CommonFn)(uint32_t cmd, char *rsp, uint32_t *rspSize);

enum { IF_GPIB = 2, IF_ETHER = 3 };
enum { RET_OK = 0, RET_UNSUPPORTED = 1, RET_SOCKET = 2 };
enum { MSG_SIZE = 8192, RSP_SIZE = 65536, QUEUE_SIZE = 32 };

static LocalFn cb_local, cb_remote;
static ReqExeDemFn cb_exec;
static CommonFn cb_common;

/* One listener: its socket, the read end of its wake pipe and its stop flag. The thread frees it. */
struct listener { int listen_fd, wake_r; volatile int stopping; };

static struct listener *current;
static int running, wake_w = -1;
static volatile int term;

/* listener-thread state */
static int remote, esr, errors[QUEUE_SIZE], nerrors;

struct out { char buf[RSP_SIZE]; size_t len; int sep; };

static const char *error_text(int code)
{
    switch (code) {
    case -101: return "Invalid character";
    case -102: return "Syntax error";
    case -104: return "Data type error";
    case -108: return "Parameter not allowed";
    case -110: return "Command header error";
    case -112: return "Program mnemonic too long";
    case -113: return "Undefined header";
    case -220: return "Parameter error";
    case -221: return "Settings conflict";
    case -310: return "System error";
    case -350: return "Queue overflow";
    default: return "Error";
    }
}

static void push_error(int code)
{
    if (code <= -100 && code > -200) esr |= 0x20;      /* command error */
    else if (code <= -200 && code > -300) esr |= 0x10; /* execution error */
    else if (code <= -300 && code > -400) esr |= 0x08; /* device-specific error */
    else esr |= 0x04;                                  /* query error */
    if (nerrors < QUEUE_SIZE) errors[nerrors++] = code;
    else errors[QUEUE_SIZE - 1] = -350;
}

/* Adds one reply to the message's reply: NUL bytes are dropped and the ';' between replies is
 * kept single, so set commands between queries leave no empty units. */
static void add(struct out *o, const char *s, size_t n)
{
    for (size_t i = 0; i < n; i++) {
        if (s[i] == 0) continue;
        if (s[i] == ';') { o->sep = o->len > 0; continue; }
        if (o->len + 3 >= sizeof o->buf) break;
        if (o->sep) { o->buf[o->len++] = ';'; o->sep = 0; }
        o->buf[o->len++] = s[i];
    }
    o->sep = o->len > 0;
}

static void run(const char *cmd, int continuous, struct out *o)
{
    static const char nobin[1];
    static char rsp[RSP_SIZE];
    uint32_t type = 0, size = sizeof rsp, reqbin = 0;
    int32_t r = cb_exec(0, cmd, nobin, 0, continuous, &type, rsp, &size, &reqbin);
    if (r < 0) push_error(r);
    add(o, rsp, size);
}

/* Serves a command of this module (only tells whether it is one when o is NULL); returns 0 for
 * a command that belongs to the program. */
static int own(const char *seg, size_t n, struct out *o)
{
    static const char *const heads[] = { "*CLS", "*ESR?", "*OPC", "*OPC?", "*WAI", ":SYST:ERR?",
        ":SYSTEM:ERR?", ":SYST:ERROR?", ":SYSTEM:ERROR?", ":SYST:ERR:NEXT?", ":SYSTEM:ERR:NEXT?",
        ":SYST:ERROR:NEXT?", ":SYSTEM:ERROR:NEXT?" };
    enum { CLS, ESR, OPC, OPCQ, WAI };
    const size_t count = sizeof heads / sizeof *heads;
    char head[32], reply[128] = "";
    size_t h = 0, i, k;

    while (n && *seg == ' ') { seg++; n--; }
    while (h < n && seg[h] != ' ') h++;
    if (h == 0 || h >= sizeof head) return 0;
    memcpy(head, seg, h);
    head[h] = 0;
    for (k = 0; k < count && strcasecmp(head, heads[k]); k++) ;
    if (k == count) return 0;
    if (!o) return 1;

    for (i = h; i < n && seg[i] == ' '; i++) ;
    if (i < n) { push_error(-108); return 1; }
    switch (k) {
    case CLS: nerrors = esr = 0; break;
    case ESR: snprintf(reply, sizeof reply, "%d", esr); esr = 0; break;
    case OPC: esr |= 0x01; break;
    case OPCQ: strcpy(reply, "1"); break;
    case WAI: break;
    default:
        if (nerrors == 0) strcpy(reply, "0,\"No error\"");
        else {
            snprintf(reply, sizeof reply, "%d,\"%s\"", errors[0], error_text(errors[0]));
            memmove(errors, errors + 1, --nerrors * sizeof *errors);
        }
    }
    add(o, reply, strlen(reply));
    return 1;
}

/* One message: its ';'-separated parts (outside quotes) that this module serves run here, the
 * rest goes to the program in runs of consecutive parts. */
static void message(int fd, char *msg)
{
    static struct out o;
    char *chunk = msg, *seg = msg, *p;
    int quote = 0, split = 0;

    if (!remote) { remote = 1; cb_remote(); }
    o.len = 0;
    o.sep = 0;
    for (p = msg;; p++) {
        if (*p == '"' || *p == '\'') quote = !quote ? *p : (quote == *p ? 0 : quote);
        if (*p && (*p != ';' || quote)) continue;
        char end = *p;
        *p = 0;
        if (own(seg, p - seg, NULL)) {
            /* the run before this part, without its trailing ';' */
            if (seg > chunk) {
                seg[-1] = 0;
                if (strspn(chunk, " ") < strlen(chunk)) run(chunk, 1, &o);
            }
            own(seg, p - seg, &o);
            chunk = p + 1;
            split = 1;
        }
        *p = end;
        seg = p + 1;
        if (!end) break;
    }
    if (!split) run(msg, 0, &o);
    else if (chunk <= p && strspn(chunk, " ") < strlen(chunk)) run(chunk, 0, &o);

    if (o.len == 0) return;
    if (term == 1) o.buf[o.len++] = '\r';
    o.buf[o.len++] = '\n';
    for (size_t sent = 0; sent < o.len;) {
        ssize_t n = send(fd, o.buf + sent, o.len - sent, MSG_NOSIGNAL);
        if (n < 0 && errno == EINTR) continue;
        if (n <= 0) break;
        sent += n;
    }
}

static void to_local(void)
{
    if (remote) { remote = 0; cb_local(); }
}

static void *listen_thread(void *arg)
{
    struct listener *l = arg;
    char msg[MSG_SIZE];
    int client = -1;
    size_t len = 0;

    while (!l->stopping) {
        struct pollfd p[2] = { { l->wake_r, POLLIN, 0 }, { client >= 0 ? client : l->listen_fd, POLLIN, 0 } };
        if (poll(p, 2, -1) < 0) {
            if (errno == EINTR) continue;
            break;
        }
        if (l->stopping) break;
        if (p[0].revents & POLLIN) {
            char c;
            if (read(l->wake_r, &c, 1) == 1 && c == 'L') to_local();
            continue;
        }
        if (!p[1].revents) continue;
        if (client < 0) {
            client = accept(l->listen_fd, NULL, NULL);
            len = 0;
            continue;
        }
        ssize_t n = recv(client, msg + len, sizeof msg - 1 - len, 0);
        if (n < 0 && errno == EINTR) continue;
        if (n <= 0) {
            close(client);
            client = -1;
            to_local();
            continue;
        }
        len += n;
        char *start = msg, *nl;
        while ((nl = memchr(start, '\n', msg + len - start))) {
            *nl = 0;
            if (nl > start && nl[-1] == '\r') nl[-1] = 0;
            message(client, start);
            start = nl + 1;
        }
        len -= start - msg;
        memmove(msg, start, len);
        if (len == sizeof msg - 1) {
            msg[len] = 0;
            message(client, msg);
            len = 0;
        }
    }
    if (client >= 0) close(client);
    close(l->listen_fd);
    close(l->wake_r);
    free(l);
    return NULL;
}

void ScpiIfSetFuncSetLocal(LocalFn f) { cb_local = f; }
void ScpiIfSetFuncSetRemote(LocalFn f) { cb_remote = f; }
void ScpiIfSetFuncReqExeDem(ReqExeDemFn f) { cb_exec = f; }
/* Kept only: the program's common-command callback declines every command (-500), so the common
 * commands not served here, like *IDN?, go to the command callback, where the program serves them. */
void ScpiIfSetFuncRequestCommonCommand(CommonFn f) { cb_common = f; }

uint32_t ScpiIfExitModule(void);

uint32_t ScpiIfCreateModule(int remoteInterface, uint16_t tcpPort, uint16_t gpibAddress)
{
    struct sockaddr_in a;
    int one = 1, wake[2];
    struct listener *l;
    pthread_t thread;
    (void)gpibAddress;

    if (remoteInterface != IF_ETHER) return RET_UNSUPPORTED;
    if (running) ScpiIfExitModule();

    memset(&a, 0, sizeof a);
    a.sin_family = AF_INET;
    a.sin_addr.s_addr = htonl(INADDR_ANY);
    a.sin_port = htons(tcpPort);
    l = calloc(1, sizeof *l);
    if (!l) return RET_SOCKET;
    l->listen_fd = socket(AF_INET, SOCK_STREAM, 0);
    if (l->listen_fd < 0) {
        free(l);
        return RET_SOCKET;
    }
    setsockopt(l->listen_fd, SOL_SOCKET, SO_REUSEADDR, &one, sizeof one);
    if (bind(l->listen_fd, (struct sockaddr *)&a, sizeof a) < 0 || listen(l->listen_fd, 1) < 0 || pipe(wake) < 0) {
        close(l->listen_fd);
        free(l);
        return RET_SOCKET;
    }
    l->wake_r = wake[0];
    remote = esr = nerrors = 0;
    if (pthread_create(&thread, NULL, listen_thread, l) != 0) {
        close(l->listen_fd);
        close(wake[0]);
        close(wake[1]);
        free(l);
        return RET_SOCKET;
    }
    pthread_detach(thread);
    current = l;
    wake_w = wake[1];
    running = 1;
    return RET_OK;
}

/* Stops the listener without calling back and without waiting for it: the caller is the program's
 * UI thread, which a callback in progress may be waiting for. The port is freed at once; the
 * thread ends by itself after that callback. */
uint32_t ScpiIfExitModule(void)
{
    if (!running) return RET_OK;
    current->stopping = 1;
    shutdown(current->listen_fd, SHUT_RDWR);
    if (write(wake_w, "Q", 1) != 1) return RET_SOCKET;
    close(wake_w);
    wake_w = -1;
    current = NULL;
    running = 0;
    return RET_OK;
}

/* Returns to local: the listener thread calls the SetLocal callback; the client's next message
 * makes the program remote again. */
uint32_t ScpiIfSetLocal(void)
{
    if (!running) return 0;
    return write(wake_w, "L", 1) == 1;
}

void ScpiIfSetTerminator(uint16_t termCode) { term = termCode; }

/* Declared by the program but not called. */
uint32_t ScpiIfGetThreadID(void) { return 0; }
uint32_t ScpiIfCommand(const uint8_t *command, uint8_t *response, uint32_t *resSize)
{
    (void)command; (void)response;
    *resSize = 0;
    return RET_UNSUPPORTED;
}
uint32_t ScpiIfRst(uint16_t mode) { (void)mode; return RET_UNSUPPORTED; }
int32_t ScpiIfStatusCtrl(int32_t regId, uint16_t setBit, int32_t onOff)
{
    (void)regId; (void)setBit; (void)onOff;
    return -1;
}
