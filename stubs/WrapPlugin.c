/*
 * Stand-in for WrapPlugin.dll, the client's native plugin, which this machine cannot have.
 * It exports only what the program calls. Its values come from WrapPlugin.txt in the current
 * folder, one key=value line each (UTF-8), read afresh on each call; the last line of a key wins.
 * Keys: logpath, installpath, machinetype, channel, lockedpage, thinkpadsmb (1 or 0),
 * shown (1 once the page was shown) and MODULE.KEY for GetConfigByKey.
 */
#include <iconv.h>
#include <stdio.h>
#include <string.h>
#include <uchar.h>

static int lookup(const char *key, char *out, size_t size)
{
    char line[8192];
    size_t n = strlen(key);
    int found = 0;
    FILE *f = fopen("WrapPlugin.txt", "r");
    out[0] = 0;
    if (!f)
        return 0;
    while (fgets(line, sizeof line, f)) {
        if (strncmp(line, key, n) == 0 && line[n] == '=') {
            line[strcspn(line, "\r\n")] = 0;
            snprintf(out, size, "%s", line + n + 1);
            found = 1;
        }
    }
    fclose(f);
    return found;
}

/* Fills ret, len UTF-16 characters with the terminator, as the CharSet.Unicode getters expect. */
static int get(const char *key, char16_t *ret, int len)
{
    char value[8192];
    char *in = value, *out = (char *)ret;
    int found = lookup(key, value, sizeof value);
    size_t inleft = strlen(value), outleft = (len - 1) * sizeof *ret;
    iconv_t cd = iconv_open("UTF-16LE", "UTF-8");
    iconv(cd, &in, &inleft, &out, &outleft);
    iconv_close(cd);
    *(char16_t *)out = 0;
    return found ? 0 : -1;
}

static int flag(const char *key)
{
    char value[16];
    lookup(key, value, sizeof value);
    return strcmp(value, "1") == 0;
}

int Initialize(const char16_t *module)
{
    (void)module;
    return 0;
}

int GetPathForLog(char16_t *ret, int len) { return get("logpath", ret, len); }
int GetInstallPath(char16_t *ret, int len) { return get("installpath", ret, len); }
int GetMachineType(char16_t *ret, int len) { return get("machinetype", ret, len); }
int GetAppChannel(char16_t *ret, int len) { return get("channel", ret, len); }
int LAV_GetLockedPage(char16_t *ret, int len) { return get("lockedpage", ret, len); }

int GetConfigByKey(const char *model, const char *key, char16_t *ret, int len)
{
    char name[512];
    snprintf(name, sizeof name, "%s.%s", model, key);
    return get(name, ret, len);
}

int IsThinpadSMB(void) { return flag("thinkpadsmb"); }

unsigned char IsWelcomeAllowPop(void) { return !flag("shown"); }

/* Records that the page was shown; IsWelcomeAllowPop answers false from then on. */
int WelcomeAllowPopFlag(void)
{
    FILE *f = fopen("WrapPlugin.txt", "a");
    if (!f)
        return -1;
    fputs("shown=1\n", f);
    fclose(f);
    return 0;
}
