/* Linux replacement of the INI-file ("private profile") functions of the Windows system library
 * that ElleVan's IniFileHandler imports: reading and writing keys of [sections] in a text file.
 * Section and key names match without regard to case; a value read is trimmed of blanks and one
 * pair of surrounding quotes is dropped. Writing creates the file, the section and the key as
 * needed. '\' in a path is read as '/'. NULL sections or keys (lists, deletion) have no caller
 * and are not supported. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

struct found {
    int section;           /* the section exists */
    size_t insert;         /* offset after the section's last non-blank line */
    size_t line, next;     /* the key's line and the line after it */
    const char *value;     /* the key's value (NULL: no such key) */
    size_t vlen;
};

static void unix_path(const char *in, char *out, size_t n)
{
    size_t i;
    for (i = 0; in[i] && i + 1 < n; i++) out[i] = in[i] == '\\' ? '/' : in[i];
    out[i] = 0;
}

/* The whole file, NUL-terminated; an empty text when it cannot be read. */
static char *load(const char *file, size_t *len)
{
    char path[4096];
    char *text = NULL;
    FILE *f;
    unix_path(file, path, sizeof path);
    *len = 0;
    if ((f = fopen(path, "rb")) != NULL) {
        fseek(f, 0, SEEK_END);
        long n = ftell(f);
        fseek(f, 0, SEEK_SET);
        if (n > 0 && (text = malloc(n + 1)) != NULL) *len = fread(text, 1, n, f);
        fclose(f);
    }
    if (text == NULL) text = malloc(1);
    if (text) text[*len] = 0;
    return text;
}

static void trim(const char **b, const char **e)
{
    while (*b < *e && isspace((unsigned char)**b)) (*b)++;
    while (*e > *b && isspace((unsigned char)(*e)[-1])) (*e)--;
}

static int same(const char *b, const char *e, const char *name)
{
    size_t n = strlen(name);
    return (size_t)(e - b) == n && strncasecmp(b, name, n) == 0;
}

/* Looks up the key in the first section of that name. */
static struct found find(const char *text, size_t len, const char *section, const char *key)
{
    struct found r = { 0, 0, 0, 0, NULL, 0 };
    int in = 0;
    size_t pos = 0;
    while (pos < len) {
        const char *nl = memchr(text + pos, '\n', len - pos);
        size_t next = nl ? (size_t)(nl - text) + 1 : len;
        const char *b = text + pos, *e = text + next;
        trim(&b, &e);
        if (b < e && *b == '[') {
            if (in) break;
            const char *c = memchr(b, ']', e - b), *sb = b + 1, *se = c ? c : e;
            trim(&sb, &se);
            if ((in = same(sb, se, section)) != 0) {
                r.section = 1;
                r.insert = next;
            }
        } else if (in && b < e) {
            r.insert = next;
            const char *eq = memchr(b, '=', e - b), *ke = eq;
            if (eq && *b != ';') {
                trim(&b, &ke);
                if (same(b, ke, key)) {
                    const char *vb = eq + 1, *ve = e;
                    trim(&vb, &ve);
                    if (ve - vb >= 2 && (*vb == '"' || *vb == '\'') && ve[-1] == *vb) { vb++; ve--; }
                    r.line = pos;
                    r.next = next;
                    r.value = vb;
                    r.vlen = ve - vb;
                    return r;
                }
            }
        }
        pos = next;
    }
    return r;
}

unsigned int GetPrivateProfileString(const char *section, const char *key, const char *def,
                                     char *buf, unsigned int size, const char *file)
{
    size_t len, n;
    const char *src;
    struct found r = { 0, 0, 0, 0, NULL, 0 };
    char *text = load(file, &len);
    if (size == 0 || text == NULL) { free(text); return 0; }
    if (section && key) r = find(text, len, section, key);
    if (r.value) {
        src = r.value;
        n = r.vlen;
    } else {
        src = def ? def : "";
        n = strlen(src);
        while (n && src[n - 1] == ' ') n--;
    }
    if (n > size - 1) n = size - 1;
    memcpy(buf, src, n);
    buf[n] = 0;
    free(text);
    return n;
}

/* The same function under its ANSI name (IniFileHandler's byte-array import). */
unsigned int GetPrivateProfileStringA(const char *section, const char *key, const char *def,
                                      char *buf, unsigned int size, const char *file)
{
    return GetPrivateProfileString(section, key, def, buf, size, file);
}

unsigned int GetPrivateProfileInt(const char *section, const char *key, int def, const char *file)
{
    char buf[32];
    if (GetPrivateProfileString(section, key, "", buf, sizeof buf, file) == 0) return def;
    return (unsigned int)strtol(buf, NULL, 10);
}

int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    char path[4096];
    size_t len, at, skip = 0;
    const char *head = "";
    FILE *f;
    int ok;
    if (!section || !key || !value) return 0;
    char *text = load(file, &len);
    if (text == NULL) return 0;
    struct found r = find(text, len, section, key);
    int open_end = len > 0 && text[len - 1] != '\n';

    if (r.value) { at = r.line; skip = r.next - r.line; }
    else if (r.section) { at = r.insert; head = (at == len && open_end) ? "\r\n" : ""; }
    else { at = len; head = open_end ? "\r\n" : ""; }

    unix_path(file, path, sizeof path);
    if ((f = fopen(path, "wb")) == NULL) { free(text); return 0; }
    fwrite(text, 1, at, f);
    fputs(head, f);
    if (!r.section) fprintf(f, "[%s]\r\n", section);
    fprintf(f, "%s=%s\r\n", key, value);
    fwrite(text + at + skip, 1, len - at - skip, f);
    ok = fclose(f) == 0;
    free(text);
    return ok;
}
