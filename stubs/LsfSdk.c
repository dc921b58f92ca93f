/*
 * Stand-in for LsfSdk.dll, the client's native sign-in SDK; the sign-in service is not rebuilt.
 * Login signs a realm in, for this process, as the user that LsfSdk.txt in the current folder
 * names at that moment: key=value lines user, userid and st.
 */
#include <stdio.h>
#include <string.h>

typedef void (*LOGIN_CALLBACK)(const char *st, int errorCode);

static char realms[16][256];
static int realmCount;
static char user[256], userId[256], st[512];
static char lastError[512];

static int signedIn(const char *realm)
{
    for (int i = 0; i < realmCount; i++)
        if (strcmp(realms[i], realm) == 0)
            return 1;
    return 0;
}

int Login(const char *realm, void *parentWindow, LOGIN_CALLBACK callback, const void *loginOptions)
{
    char line[1024];
    FILE *f = fopen("LsfSdk.txt", "r");
    (void)parentWindow;
    (void)loginOptions;
    if (!f) {
        snprintf(lastError, sizeof lastError, "no user to sign in: LsfSdk.txt is missing");
        return 1;
    }
    while (fgets(line, sizeof line, f)) {
        sscanf(line, "user=%255[^\r\n]", user);
        sscanf(line, "userid=%255[^\r\n]", userId);
        sscanf(line, "st=%511[^\r\n]", st);
    }
    fclose(f);
    if (!signedIn(realm) && realmCount < 16)
        snprintf(realms[realmCount++], sizeof realms[0], "%s", realm);
    if (callback)
        callback(st, 0);
    return 0;
}

int GetLoginStatus(const char *realm)
{
    return signedIn(realm);
}

/* value for a signed-in realm; NULL, with the reason in lastError, for another. */
static const char *get(const char *realm, const char *value)
{
    if (!signedIn(realm)) {
        snprintf(lastError, sizeof lastError, "realm %s is not signed in", realm);
        return NULL;
    }
    return value;
}

const char *GetST(const char *realm) { return get(realm, st); }
const char *GetLsfUserName(const char *realm) { return get(realm, user); }
const char *GetLsfUserId(const char *realm) { return get(realm, userId); }

const char *GetLsfLastError(void)
{
    return lastError;
}
