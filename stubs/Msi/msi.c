/*
 * Stand-in for the Windows Installer engine (msi.dll) behind the DTF Session that installer custom
 * actions (ScoInstaller.UpdatesManager) receive: a property table (MsiGetProperty/MsiSetProperty), message records whose
 * text MsiProcessMessage writes to standard output as the installer log, and MsiGetMode answering
 * "immediate, not scheduled". MsiDoAction has no actions to run and reports ERROR_FUNCTION_NOT_CALLED.
 * Strings are UTF-16, as the Unicode entry points take them.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef uint16_t wch;
enum { ERROR_SUCCESS = 0, ERROR_INVALID_HANDLE = 6, ERROR_MORE_DATA = 234, ERROR_FUNCTION_NOT_CALLED = 1626 };
#define MAX_PROPERTIES 256
#define MAX_RECORDS 64

static const wch empty[1] = { 0 };
static wch *names[MAX_PROPERTIES], *values[MAX_PROPERTIES];
static wch *records[MAX_RECORDS]; /* field 0 of each open record */
static int record_open[MAX_RECORDS];
static unsigned record_fields[MAX_RECORDS];

static size_t wlen(const wch *s) { size_t n = 0; while (s && s[n]) n++; return n; }
static int weq(const wch *a, const wch *b) { size_t n = wlen(a); return n == wlen(b) && !memcmp(a, b, n * sizeof(wch)); }
static wch *wdup(const wch *s) { size_t n = wlen(s); wch *d = malloc((n + 1) * sizeof(wch)); memcpy(d, s, n * sizeof(wch)); d[n] = 0; return d; }

static void print_utf8(const wch *s)
{
    for (; s && *s; s++) {
        unsigned c = *s;
        if (c < 0x80) putchar(c);
        else if (c < 0x800) { putchar(0xC0 | c >> 6); putchar(0x80 | (c & 0x3F)); }
        else { putchar(0xE0 | c >> 12); putchar(0x80 | ((c >> 6) & 0x3F)); putchar(0x80 | (c & 0x3F)); }
    }
}

unsigned MsiGetPropertyW(int install, const wch *name, wch *buf, uint32_t *cch)
{
    const wch *value = 0;
    for (int i = 0; i < MAX_PROPERTIES && names[i]; i++)
        if (weq(names[i], name)) value = values[i];
    size_t n = wlen(value);
    if (!buf || *cch <= n) { *cch = (uint32_t)n; return ERROR_MORE_DATA; }
    if (n) memcpy(buf, value, n * sizeof(wch));
    buf[n] = 0;
    *cch = (uint32_t)n;
    return ERROR_SUCCESS;
}

unsigned MsiSetPropertyW(int install, const wch *name, const wch *value)
{
    int i = 0;
    while (i < MAX_PROPERTIES && names[i] && !weq(names[i], name)) i++;
    if (i == MAX_PROPERTIES) return ERROR_FUNCTION_NOT_CALLED;
    if (!names[i]) names[i] = wdup(name); else free(values[i]);
    values[i] = wdup(value ? value : empty);
    return ERROR_SUCCESS;
}

int MsiGetMode(int install, int mode) { return 0; }

int MsiCreateRecord(unsigned params)
{
    for (int i = 1; i < MAX_RECORDS; i++)
        if (!record_open[i]) { record_open[i] = 1; records[i] = 0; record_fields[i] = params; return 0x10000 + i; }
    return 0;
}

unsigned MsiRecordGetFieldCount(int record)
{
    int i = record - 0x10000;
    return i > 0 && i < MAX_RECORDS && record_open[i] ? record_fields[i] : (unsigned)-1;
}

unsigned MsiRecordSetStringW(int record, unsigned field, const wch *value)
{
    int i = record - 0x10000;
    if (i <= 0 || i >= MAX_RECORDS || !record_open[i]) return ERROR_INVALID_HANDLE;
    if (field == 0) { free(records[i]); records[i] = value ? wdup(value) : 0; }
    return ERROR_SUCCESS;
}

int MsiProcessMessage(int install, unsigned type, int record)
{
    int i = record - 0x10000;
    if (i <= 0 || i >= MAX_RECORDS || !record_open[i]) return -1;
    fputs("MSI log: ", stdout);
    print_utf8(records[i]);
    putchar('\n');
    fflush(stdout);
    return 1; /* IDOK */
}

unsigned MsiCloseHandle(int handle)
{
    int i = handle - 0x10000;
    if (i > 0 && i < MAX_RECORDS && record_open[i]) { free(records[i]); records[i] = 0; record_open[i] = 0; }
    return ERROR_SUCCESS;
}

unsigned MsiDoActionW(int install, const wch *action) { return ERROR_FUNCTION_NOT_CALLED; }

/* the same entry points under their undecorated names */
unsigned MsiGetProperty(int i, const wch *n, wch *b, uint32_t *c) __attribute__((alias("MsiGetPropertyW")));
unsigned MsiSetProperty(int i, const wch *n, const wch *v) __attribute__((alias("MsiSetPropertyW")));
unsigned MsiRecordSetString(int r, unsigned f, const wch *v) __attribute__((alias("MsiRecordSetStringW")));
unsigned MsiDoAction(int i, const wch *a) __attribute__((alias("MsiDoActionW")));
