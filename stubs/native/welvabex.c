/* Stand-in for the native "welvabex" library (the ad / analytics / crash / games SDK that
 * src/welvabex/NativeImports.cs and src/welvabex/SdkLoader.cs import with DllImport).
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

/* ---- NativeAds: nothing is ever loaded or ready ---- */
EXPORT int Welvabex_Ads_isAdReady(const char *adPositionName) { (void)adPositionName; return 0; }

EXPORT void Welvabex_Ads_openAd(const char *adPositionName) {
    Log("openAd %s: no ad available", Str(adPositionName));
}

EXPORT void Welvabex_Ads_openAd_with_key(const char *adPositionName, BoolKeyFunc openResultCallback,
                                         BoolKeyFunc onAdCloseCallback, int key) {
    (void)onAdCloseCallback; /* never opened, so never closed */
    Log("openAd %s (key %d): no ad available", Str(adPositionName), key);
    if (openResultCallback) openResultCallback(0, key);
}

EXPORT void Welvabex_Ads_closeAllBannerAd(void) {}

/* ---- LyAnalytics_c: one printed line per call ---- */
EXPORT void Welvabex_Analytics_startLevel(const char *level) { Log("analytics startLevel %s", Str(level)); }
EXPORT void Welvabex_Analytics_finishLevel(const char *level, const char *score) { Log("analytics finishLevel %s score=%s", Str(level), Str(score)); }
EXPORT void Welvabex_Analytics_failLevel(const char *level, const char *score) { Log("analytics failLevel %s score=%s", Str(level), Str(score)); }

/* ---- LyCrash_c: logs and reports are printed ---- */
/* Only the first line of the text (the message before its traceback) is printed. */
EXPORT void Welvabex_LyCrash_printLog(int priority, const char *text) {
    Log("log(%d) %.*s", priority, (int)strcspn(Str(text), "\n"), Str(text));
}
EXPORT void Welvabex_LyCrash_reportException(int category, const char *type, const char *msg, const char *traceback) {
    (void)traceback;
    Log("crash exception(%d) %s: %s", category, Str(type), Str(msg));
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

