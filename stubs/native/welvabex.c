/* Stand-in for the native "welvabex" library (the ad / analytics / crash / games SDK that
 * src/welvabex/_HashFileNative.cs and src/welvabex/SdkLoader.cs import with DllImport).
 * A plain offline service: no ad is ever ready and opening one fails, no app is promoted,
 * analytics / crash / toast calls print one line each ("[welvabex] ..."), safe insets are 0,
 * the user id comes from the environment variable WELVABEX_USER_ID (or is empty).
 * Marshalling as the C# side declares it: string -> const char* (UTF-8), StringBuilder -> char*
 * buffer + size, bool -> 4-byte int, delegates -> cdecl function pointers, ref float -> float*. */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

typedef void (*VoidFunc)(void);
typedef void (*BoolFunc)(int value);
typedef void (*BoolKeyFunc)(int value, int key);

static const char *Str(const char *s) { return s ? s : ""; }

static void Log(const char *fmt, ...) __attribute__((format(printf, 1, 2)));
static void Log(const char *fmt, ...) {
    va_list args;
    va_start(args, fmt);
    fputs("[welvabex] ", stdout);
    vfprintf(stdout, fmt, args);
    fputc('\n', stdout);
    va_end(args);
    fflush(stdout);
}

/* Writes s into a caller buffer of size chars, always NUL-terminated. */
static void CopyOut(char *buffer, int size, const char *s) {
    if (buffer && size > 0) snprintf(buffer, (size_t)size, "%s", Str(s));
}

/* ---- CMap_c: a string -> string map handed to the analytics events ---- */
typedef struct CMapEntry { char *key, *value; struct CMapEntry *next; } CMapEntry;
typedef struct CMap { CMapEntry *first; } CMap;

EXPORT void *welvabex_cmap_init_str_str(void) { return calloc(1, sizeof(CMap)); }

EXPORT void welvabex_cmap_setValue_str_str(void *cmap, const char *key, const char *value) {
    CMap *map = (CMap *)cmap;
    if (!map) return;
    CMapEntry **link = &map->first;
    while (*link && strcmp((*link)->key, Str(key)) != 0) link = &(*link)->next;
    if (!*link) {
        *link = calloc(1, sizeof(CMapEntry));
        (*link)->key = strdup(Str(key));
    } else {
        free((*link)->value);
    }
    (*link)->value = strdup(Str(value));
}

EXPORT void welvabex_cmap_cleanup(void *cmap) {
    CMap *map = (CMap *)cmap;
    if (!map) return;
    for (CMapEntry *e = map->first, *next; e; e = next) {
        next = e->next;
        free(e->key);
        free(e->value);
        free(e);
    }
    free(map);
}

/* Formats the map as "{k=v, k=v}" into out. */
static const char *FormatMap(const void *cmap, char *out, size_t size) {
    size_t used = (size_t)snprintf(out, size, "{");
    const CMap *map = (const CMap *)cmap;
    for (const CMapEntry *e = map ? map->first : NULL; e && used < size; e = e->next)
        used += (size_t)snprintf(out + used, size - used, "%s%s=%s", e == map->first ? "" : ", ", e->key, e->value);
    if (used < size) snprintf(out + used, size - used, "}");
    return out;
}

/* ---- NativeAds: nothing is ever loaded or ready ---- */
EXPORT int Welvabex_Ads_isAdReady(const char *adPositionName) { (void)adPositionName; return 0; }
EXPORT int Welvabex_Ads_isAdReady2(const char *adPositionName, const char *type) { (void)adPositionName; (void)type; return 0; }

EXPORT void Welvabex_Ads_openAd(const char *adPositionName) {
    Log("openAd %s: no ad available", Str(adPositionName));
}

EXPORT void Welvabex_Ads_openAd_with_key(const char *adPositionName, BoolKeyFunc openResultCallback,
                                         BoolKeyFunc onAdCloseCallback, int key) {
    (void)onAdCloseCallback; /* never opened, so never closed */
    Log("openAd %s (key %d): no ad available", Str(adPositionName), key);
    if (openResultCallback) openResultCallback(0, key);
}

EXPORT void Welvabex_Ads_closeAd(const char *adPositionName) { (void)adPositionName; }
EXPORT void Welvabex_Ads_closeAllBannerAd(void) {}
EXPORT void Welvabex_Ads_loadNativeAdData(const char *adPositionName, int count) { (void)adPositionName; (void)count; }
EXPORT int Welvabex_Ads_getLoadedNativeAdDataCount(const char *adPositionName) { (void)adPositionName; return 0; }
EXPORT int Welvabex_Ads_fetchNativeAdData(const char *adPositionName) { (void)adPositionName; return 0; }

EXPORT void Welvabex_Ads_getNativeAdDataValue(int nativeAdDataId, const char *key, char *paramBuffer, int paramBufferSize) {
    (void)nativeAdDataId; (void)key;
    CopyOut(paramBuffer, paramBufferSize, "");
}

EXPORT void Welvabex_Ads_nativeAdDataOnExposured(int nativeAdDataId, const char *from) { (void)nativeAdDataId; (void)from; }
EXPORT void Welvabex_Ads_nativeAdDataOnClicked(int nativeAdDataId, const char *from) { (void)nativeAdDataId; (void)from; }
EXPORT void Welvabex_Ads_destroyNativeAdData(int nativeAdDataId) { (void)nativeAdDataId; }

/* ---- LyAnalytics_c: one printed line per call ---- */
EXPORT void Welvabex_Analytics_profileSignIn(const char *uid) { Log("analytics profileSignIn %s", Str(uid)); }
EXPORT void Welvabex_Analytics_profileSignIn2(const char *provider, const char *uid) { Log("analytics profileSignIn %s %s", Str(provider), Str(uid)); }
EXPORT void Welvabex_Analytics_profileSignOff(void) { Log("analytics profileSignOff"); }
EXPORT void Welvabex_Analytics_setPlayerLevel(int level) { Log("analytics setPlayerLevel %d", level); }
EXPORT void Welvabex_Analytics_pay(int money, double coin, const char *payType) { Log("analytics pay %d coin=%g %s", money, coin, Str(payType)); }
EXPORT void Welvabex_Analytics_pay2(int money, const char *item, int number, double price, const char *payType) {
    Log("analytics pay %d item=%s x%d price=%g %s", money, Str(item), number, price, Str(payType));
}
EXPORT void Welvabex_Analytics_buy(const char *item, int number, double price) { Log("analytics buy %s x%d price=%g", Str(item), number, price); }
EXPORT void Welvabex_Analytics_use(const char *item, int number, double price) { Log("analytics use %s x%d price=%g", Str(item), number, price); }
EXPORT void Welvabex_Analytics_bonus(double coin, int trigger) { Log("analytics bonus coin=%g trigger=%d", coin, trigger); }
EXPORT void Welvabex_Analytics_bonus2(const char *item, int number, double price, int trigger) {
    Log("analytics bonus %s x%d price=%g trigger=%d", Str(item), number, price, trigger);
}
EXPORT void Welvabex_Analytics_startLevel(const char *level) { Log("analytics startLevel %s", Str(level)); }
EXPORT void Welvabex_Analytics_finishLevel(const char *level, const char *score) { Log("analytics finishLevel %s score=%s", Str(level), Str(score)); }
EXPORT void Welvabex_Analytics_failLevel(const char *level, const char *score) { Log("analytics failLevel %s score=%s", Str(level), Str(score)); }
EXPORT void Welvabex_Analytics_event(const char *eventId) { Log("analytics event %s", Str(eventId)); }
EXPORT void Welvabex_Analytics_event2(const char *eventId, const char *label) { Log("analytics event %s label=%s", Str(eventId), Str(label)); }
EXPORT void Welvabex_Analytics_event3(const char *eventId, void *attributes) {
    char text[1024];
    Log("analytics event %s %s", Str(eventId), FormatMap(attributes, text, sizeof text));
}
EXPORT void Welvabex_Analytics_event4(const char *eventId, void *attributes, int duration) {
    char text[1024];
    Log("analytics event %s %s duration=%d", Str(eventId), FormatMap(attributes, text, sizeof text), duration);
}

/* ---- LyCrash_c: logs and reports are printed ---- */
/* Only the first line of the text (the message before its traceback) is printed. */
EXPORT void Welvabex_LyCrash_printLog(int priority, const char *text) {
    Log("log(%d) %.*s", priority, (int)strcspn(Str(text), "\n"), Str(text));
}
EXPORT void Welvabex_LyCrash_setUserSceneTag(const char *userSceneTag) { Log("crash sceneTag %s", Str(userSceneTag)); }
EXPORT void Welvabex_LyCrash_reportException(int category, const char *type, const char *msg, const char *traceback) {
    (void)traceback;
    Log("crash exception(%d) %s: %s", category, Str(type), Str(msg));
}
EXPORT void Welvabex_LyCrash_reportException2(int category, const char *type, const char *msg, const char *traceback, int quitProgram) {
    (void)traceback;
    Log("crash exception(%d) %s: %s%s", category, Str(type), Str(msg), quitProgram ? " (quit requested, ignored)" : "");
}

/* ---- LyGames_c ---- */
/* Registered listeners, kept so the stand-in (or a later extension of it) can call them. */
static VoidFunc _onSplashScreenFinish, _onBecameForeground, _onBecameBackground, _onAwaken, _onPauseMusic, _onResumeMusic;

EXPORT void Welvabex_Games_getSafeInsets(float *left, float *top, float *right, float *bottom) {
    if (left) *left = 0;
    if (top) *top = 0;
    if (right) *right = 0;
    if (bottom) *bottom = 0;
}

/* There is no splash screen, so it has already finished: the listener is kept and called at once. */
EXPORT void Welvabex_Games_onSplashScreenFinish(VoidFunc listener) {
    _onSplashScreenFinish = listener;
    if (listener) listener();
}

EXPORT void Welvabex_Games_setOnBecameForegroundListener(VoidFunc listener) { _onBecameForeground = listener; }
EXPORT void Welvabex_Games_setOnBecameBackgroundListener(VoidFunc listener) { _onBecameBackground = listener; }
EXPORT void Welvabex_Games_setOnAwakenListener(VoidFunc listener) { _onAwaken = listener; }
EXPORT void Welvabex_Games_onPauseMusic(VoidFunc func) { _onPauseMusic = func; }
EXPORT void Welvabex_Games_onResumeMusic(VoidFunc func) { _onResumeMusic = func; }

EXPORT void Welvabex_Games_showToast(const char *text) { Log("toast %s", Str(text)); }

/* No SDK exit dialog; if asked anyway, the exit is confirmed. */
EXPORT int Welvabex_Games_isExitGame(void) { return 0; }
EXPORT void Welvabex_Games_openExitGame(BoolFunc isConfirmExit) {
    Log("exit game confirmed");
    if (isConfirmExit) isConfirmExit(1);
}

EXPORT int Welvabex_Games_isBadWord(const char *text) { (void)text; return 0; }
EXPORT int Welvabex_Games_hasVibrator(void) { return 0; }
EXPORT void Welvabex_Games_vibrate(int milliseconds, int amplitude) { (void)milliseconds; (void)amplitude; }
EXPORT void Welvabex_Games_cancelVibrate(void) {}

EXPORT void Welvabex_Games_getUserId(char *userId, int size) { CopyOut(userId, size, getenv("WELVABEX_USER_ID")); }

/* No promoted app: fetch gives 0 (no data), the getters give empty strings. */
EXPORT int Welvabex_Games_fetchPromoteAppData(const char *position) { (void)position; return 0; }
EXPORT void Welvabex_Games_getPromoteAppPosition(int id, char *url, int size) { (void)id; CopyOut(url, size, ""); }
EXPORT void Welvabex_Games_getPromoteAppTitle(int id, char *title, int size) { (void)id; CopyOut(title, size, ""); }
EXPORT void Welvabex_Games_getPromoteAppDesc(int id, char *desc, int size) { (void)id; CopyOut(desc, size, ""); }
EXPORT void Welvabex_Games_getPromoteAppIconUrl(int id, char *url, int size) { (void)id; CopyOut(url, size, ""); }
EXPORT int Welvabex_Games_openPromoteApp(int id) { (void)id; return 0; }

/* ---- SdkLoader: native work that must run on the app (main) thread ----
 * The SDK asks for the app thread through the registered function; the C# side then posts
 * Welvabex_SdkLoader_dispatchAppThread to its main thread, which runs the pending work. */
static VoidFunc _requestAppThread;
static int _appThreadPending;

static void RequestAppThread(void) {
    _appThreadPending = 1;
    if (_requestAppThread) _requestAppThread();
}

EXPORT void Welvabex_SdkLoader_setRequestAppThreadFunc(VoidFunc requestAppThreadFunc) { _requestAppThread = requestAppThreadFunc; }

/* Init finishes on the app thread, so it requests it. */
EXPORT void Welvabex_SdkLoader_init(void) {
    Log("sdk init");
    RequestAppThread();
}

EXPORT void Welvabex_SdkLoader_dispatchAppThread(void) {
    if (!_appThreadPending) return;
    _appThreadPending = 0;
    Log("sdk ready on app thread");
}

EXPORT void Welvabex_SdkLoader_addSearchPath(const char *path) { Log("sdk addSearchPath %s", Str(path)); }
