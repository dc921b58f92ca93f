/*
 * Stand-in for BigDataSdk.dll, the client's native analytics SDK, which this machine cannot have.
 * It sends nothing anywhere: LM_TrackEvent appends one tab-separated UTF-8 line an event to
 * BigDataSdk.txt in the current folder: category, event code, dm, value, and the pair's key and
 * value where paramCount is 1.
 */
#include <iconv.h>
#include <stdio.h>
#include <uchar.h>

typedef struct
{
    const char16_t *key;
    const char16_t *value;
} ParamPair;

/* Writes the separator, then the UTF-16 string as UTF-8. */
static void put(FILE *f, const char *separator, const char16_t *s)
{
    char buf[4096];
    char *in = (char *)s, *out = buf;
    size_t inleft = 0, outleft = sizeof buf;
    iconv_t cd = iconv_open("UTF-8", "UTF-16LE");
    while (s && s[inleft])
        inleft++;
    inleft *= sizeof *s;
    iconv(cd, &in, &inleft, &out, &outleft);
    iconv_close(cd);
    fputs(separator, f);
    fwrite(buf, 1, out - buf, f);
}

int LM_Init(void)
{
    return 0;
}

unsigned int LM_TrackEvent(const char16_t *category, const char16_t *eventName, const char16_t *dm,
                           int value, int paramCount, const ParamPair *param)
{
    FILE *f = fopen("BigDataSdk.txt", "a");
    if (!f)
        return 1;
    put(f, "", category);
    put(f, "\t", eventName);
    put(f, "\t", dm);
    fprintf(f, "\t%d", value);
    if (paramCount == 1) {
        put(f, "\t", param->key);
        put(f, "\t", param->value);
    }
    fputc('\n', f);
    fclose(f);
    return 0;
}
