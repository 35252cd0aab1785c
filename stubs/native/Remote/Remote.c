/* Linux replacement of the native instrument remote library (Remote.dll, a wrapper over VISA and
 * GPIB) that 003_Framework/src/RemoteElement.cs calls. Each handle is one session, carried over TCP
 * to VISA socket resources "TCPIP<n>::<host>::<port>::SOCKET". The resources it lists come from the
 * environment variable REMOTE_RESOURCES, else from the file Remote.resources beside this library
 * (names separated by blanks, commas, semicolons or new lines; '#' starts a comment). Both handle
 * types (1 VISA, 2 GPIB) work the same way. Return codes are those of Remotes.RET. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <libgen.h>
#include <netdb.h>
#include <netinet/in.h>
#include <netinet/tcp.h>
#include <poll.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/socket.h>
#include <time.h>
#include <unistd.h>

enum { SUCCESS = 0, ERR_PARAM, ERR_INIT, ERR_NO_DEVICE, ERR_CONNECT, ERR_DISCONNECT, ERR_UNCONNECT,
	ERR_SEND, ERR_RECEIVE, ERR_SRQ, ERR_DEV_CLEAR, ERR_TIMEOUT };
enum { TERM_NON = 1, TERM_LF = 2, TERM_CRLF = 3 };

#define MAX_DEVS 64
#define NAME_LEN 256

typedef struct {
	unsigned type;
	unsigned term;
	unsigned timeout;	/* ms, for connect and for each Receive */
	int timed_out;		/* the last Receive ended without a reply */
	int fd;
	unsigned ndev;
	char devs[MAX_DEVS][NAME_LEN];
	size_t inlen;
	char in[4096];		/* bytes received and not yet returned */
} CRemote;

static long now_ms(void)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	return ts.tv_sec * 1000L + ts.tv_nsec / 1000000L;
}

static void drop(CRemote *p)
{
	if (p->fd >= 0)
		close(p->fd);
	p->fd = -1;
	p->inlen = 0;
}

/* The resource setting: the environment variable, else the file beside this library. */
static char *read_setting(void)
{
	const char *env = getenv("REMOTE_RESOURCES");
	if (env)
		return strdup(env);

	Dl_info info;
	if (!dladdr((void *)read_setting, &info) || !info.dli_fname)
		return NULL;
	char *lib = strdup(info.dli_fname);
	char path[4096];
	snprintf(path, sizeof path, "%s/Remote.resources", dirname(lib));
	free(lib);

	FILE *f = fopen(path, "r");
	if (!f)
		return NULL;
	char *text = calloc(1, 65536);
	size_t n = fread(text, 1, 65535, f);
	text[n] = 0;
	fclose(f);
	return text;
}

void *CRemote_new(unsigned type)
{
	CRemote *p = calloc(1, sizeof *p);
	if (!p)
		return NULL;
	p->type = type;
	p->term = TERM_LF;
	p->timeout = 2000;
	p->fd = -1;
	return p;
}

void CRemote_delete(CRemote *p)
{
	if (!p)
		return;
	drop(p);
	free(p);
}

void CRemote_SetTerminator(CRemote *p, unsigned type)
{
	if (p && type >= TERM_NON && type <= TERM_CRLF)
		p->term = type;
}

/* Reports whether the last Receive ran into its timeout. */
unsigned CRemote_GetTimeout(CRemote *p)
{
	if (!p)
		return ERR_PARAM;
	return p->timed_out ? ERR_TIMEOUT : SUCCESS;
}

unsigned CRemote_DevEnum(CRemote *p)
{
	if (!p)
		return ERR_PARAM;
	p->ndev = 0;
	char *text = read_setting();
	if (!text)
		return ERR_NO_DEVICE;

	char *save = NULL;
	for (char *line = strtok_r(text, "\n", &save); line; line = strtok_r(NULL, "\n", &save)) {
		char *hash = strchr(line, '#');
		if (hash)
			*hash = 0;
		char *s2 = NULL;
		for (char *tok = strtok_r(line, " \t\r,;", &s2); tok && p->ndev < MAX_DEVS;
		     tok = strtok_r(NULL, " \t\r,;", &s2)) {
			snprintf(p->devs[p->ndev++], NAME_LEN, "%s", tok);
		}
	}
	free(text);
	return p->ndev ? SUCCESS : ERR_NO_DEVICE;
}

unsigned CRemote_GetDevCount(CRemote *p, unsigned *pulCount)
{
	if (!p || !pulCount)
		return ERR_PARAM;
	*pulCount = p->ndev;
	return SUCCESS;
}

unsigned CRemote_GetDevName(CRemote *p, unsigned ulIndex, char *lpszBuffer, unsigned dwSize)
{
	if (!p || !lpszBuffer)
		return ERR_PARAM;
	if (p->ndev == 0)
		CRemote_DevEnum(p);	/* connect by index without an earlier listing */
	if (ulIndex >= p->ndev)
		return ERR_NO_DEVICE;
	if (strlen(p->devs[ulIndex]) >= dwSize)
		return ERR_PARAM;
	strcpy(lpszBuffer, p->devs[ulIndex]);
	return SUCCESS;
}

unsigned CRemote_ConnectName(CRemote *p, const char *name)
{
	if (!p || !name)
		return ERR_PARAM;
	drop(p);
	p->timed_out = 0;

	/* TCPIP<n>::<host>::<port>::SOCKET */
	char buf[NAME_LEN], *f[5] = { 0 };
	int nf = 0;
	snprintf(buf, sizeof buf, "%s", name);
	for (char *s = buf; s && nf < 5; nf++) {
		f[nf] = s;
		s = strstr(s, "::");
		if (s) {
			*s = 0;
			s += 2;
		}
	}
	if (nf != 4 || strncasecmp(f[0], "TCPIP", 5) != 0 || strcasecmp(f[3], "SOCKET") != 0)
		return ERR_NO_DEVICE;

	struct addrinfo hints = { 0 }, *res, *ai;
	hints.ai_family = AF_UNSPEC;
	hints.ai_socktype = SOCK_STREAM;
	if (getaddrinfo(f[1], f[2], &hints, &res) != 0)
		return ERR_NO_DEVICE;

	for (ai = res; ai && p->fd < 0; ai = ai->ai_next) {
		int fd = socket(ai->ai_family, ai->ai_socktype, ai->ai_protocol);
		if (fd < 0)
			continue;
		fcntl(fd, F_SETFL, O_NONBLOCK);
		int rc = connect(fd, ai->ai_addr, ai->ai_addrlen);
		if (rc < 0 && errno == EINPROGRESS) {
			struct pollfd pf = { fd, POLLOUT, 0 };
			int err = 0;
			socklen_t len = sizeof err;
			rc = (poll(&pf, 1, (int)p->timeout) == 1 &&
			      getsockopt(fd, SOL_SOCKET, SO_ERROR, &err, &len) == 0 && err == 0) ? 0 : -1;
		}
		if (rc == 0) {
			int one = 1;
			fcntl(fd, F_SETFL, 0);
			setsockopt(fd, IPPROTO_TCP, TCP_NODELAY, &one, sizeof one);
			p->fd = fd;
		} else {
			close(fd);
		}
	}
	freeaddrinfo(res);
	return p->fd >= 0 ? SUCCESS : ERR_CONNECT;
}

unsigned CRemote_ConnectIndex(CRemote *p, unsigned ulIndex)
{
	char name[NAME_LEN];
	unsigned ret = CRemote_GetDevName(p, ulIndex, name, sizeof name);
	if (ret != SUCCESS)
		return ret;
	return CRemote_ConnectName(p, name);
}

/* Also succeeds on a handle that is not connected. */
unsigned CRemote_Disconnect(CRemote *p)
{
	if (!p)
		return ERR_PARAM;
	drop(p);
	return SUCCESS;
}

static int send_all(CRemote *p, const char *b, size_t n)
{
	while (n > 0) {
		ssize_t k = send(p->fd, b, n, MSG_NOSIGNAL);
		if (k < 0 && errno == EINTR)
			continue;
		if (k <= 0)
			return -1;
		b += k;
		n -= (size_t)k;
	}
	return 0;
}

unsigned CRemote_Send(CRemote *p, const char *lpBuffer, unsigned ulCount)
{
	if (!p || (!lpBuffer && ulCount))
		return ERR_PARAM;
	if (p->fd < 0)
		return ERR_UNCONNECT;
	const char *term = p->term == TERM_CRLF ? "\r\n" : p->term == TERM_LF ? "\n" : "";
	if (send_all(p, lpBuffer, ulCount) < 0 || send_all(p, term, strlen(term)) < 0) {
		drop(p);
		return ERR_SEND;
	}
	return SUCCESS;
}

/* Hands back one reply line (without its CR/LF), NUL-padded to ulCount; ERR_RECEIVE while no whole
 * line has come within the timeout. */
unsigned CRemote_Receive(CRemote *p, char *lpBuffer, unsigned ulCount)
{
	if (!p || !lpBuffer || !ulCount)
		return ERR_PARAM;
	long deadline = now_ms() + p->timeout;
	for (;;) {
		char *lf = memchr(p->in, '\n', p->inlen);
		if (lf || p->inlen == sizeof p->in) {
			size_t used = lf ? (size_t)(lf - p->in) + 1 : p->inlen;
			size_t len = lf ? (size_t)(lf - p->in) : p->inlen;
			if (len > 0 && p->in[len - 1] == '\r')
				len--;
			if (len > ulCount)
				len = ulCount;	/* the rest of an overlong line is dropped */
			memset(lpBuffer, 0, ulCount);
			memcpy(lpBuffer, p->in, len);
			memmove(p->in, p->in + used, p->inlen - used);
			p->inlen -= used;
			p->timed_out = 0;
			return SUCCESS;
		}
		if (p->fd < 0)
			return ERR_UNCONNECT;

		long left = deadline - now_ms();
		struct pollfd pf = { p->fd, POLLIN, 0 };
		int rc = left > 0 ? poll(&pf, 1, (int)left) : 0;
		if (rc < 0 && errno == EINTR)
			continue;
		if (rc == 0) {
			p->timed_out = 1;
			return ERR_RECEIVE;
		}
		ssize_t k = rc < 0 ? -1 : recv(p->fd, p->in + p->inlen, sizeof p->in - p->inlen, 0);
		if (k < 0 && errno == EINTR)
			continue;
		if (k <= 0) {	/* the instrument closed the link or it broke */
			drop(p);
			return ERR_UNCONNECT;
		}
		p->inlen += (size_t)k;
	}
}

/* Socket sessions carry no service request. */
unsigned CRemote_WaitSRQ(CRemote *p)
{
	if (!p)
		return ERR_PARAM;
	return p->fd < 0 ? ERR_UNCONNECT : ERR_SRQ;
}

unsigned CRemote_SetTimout(CRemote *p, unsigned dwTime)
{
	if (!p)
		return ERR_PARAM;
	p->timeout = dwTime;
	return SUCCESS;
}

/* Throws away what has come and not been read yet. */
unsigned CRemote_DevClear(CRemote *p)
{
	if (!p)
		return ERR_PARAM;
	if (p->fd < 0)
		return ERR_UNCONNECT;
	p->inlen = 0;
	char tmp[4096];
	ssize_t k;
	while ((k = recv(p->fd, tmp, sizeof tmp, MSG_DONTWAIT)) > 0)
		;
	if (k == 0) {
		drop(p);
		return ERR_DEV_CLEAR;
	}
	return SUCCESS;
}
