/*
 * Stand-in for the native simple_regex library that Core.Tools.SimpleRegExSearch calls (not in
 * the repository). It compiles an extended POSIX regular expression and searches text with it.
 * Strings arrive as UTF-16 (CharSet.Unicode) and are converted to UTF-8. Each call returns 1 on
 * success and 0 on failure, leaving the reason for getLastError.
 */
#include <regex.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

static __thread char last_error[256];

static char *utf16_to_utf8(const uint16_t *s)
{
    size_t n = 0, o = 0;
    while (s[n]) n++;
    char *out = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) out[o++] = (char)c;
        else if (c < 0x800) { out[o++] = 0xC0 | (c >> 6); out[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[o++] = 0xE0 | (c >> 12); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
        else { out[o++] = 0xF0 | (c >> 18); out[o++] = 0x80 | ((c >> 12) & 0x3F); out[o++] = 0x80 | ((c >> 6) & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
    }
    out[o] = 0;
    return out;
}

int createExpression(void **handle, const uint16_t *expression)
{
    regex_t *re = malloc(sizeof(regex_t));
    char *pattern = utf16_to_utf8(expression);
    int rc = regcomp(re, pattern, REG_EXTENDED | REG_NOSUB);
    free(pattern);
    if (rc != 0) {
        regerror(rc, re, last_error, sizeof(last_error));
        free(re);
        *handle = NULL;
        return 0;
    }
    *handle = re;
    return 1;
}

void deleteExpression(void *handle)
{
    if (handle) {
        regfree(handle);
        free(handle);
    }
}

/* result: 1 when the text contains a match, 0 when not. */
int regExSearch(void *handle, const uint16_t *text, int *result)
{
    if (!handle) {
        strcpy(last_error, "Invalid expression handle");
        return 0;
    }
    char *subject = utf16_to_utf8(text);
    int rc = regexec(handle, subject, 0, NULL, 0);
    free(subject);
    if (rc != 0 && rc != REG_NOMATCH) {
        regerror(rc, handle, last_error, sizeof(last_error));
        return 0;
    }
    *result = rc == 0 ? 1 : 0;
    return 1;
}

void getLastError(char *buffer, int maxCount)
{
    if (maxCount <= 0) return;
    strncpy(buffer, last_error, maxCount - 1);
    buffer[maxCount - 1] = 0;
}
