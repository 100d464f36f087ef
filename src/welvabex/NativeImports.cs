/*
 * Declares the entry points of the native "welvabex" library for ads, analytics, crash reporting
 * and game-platform services, grouped into one internal class per area. Every member is an extern
 * static method bound by DllImport with no CharSet or calling convention given, so the runtime's
 * default string and bool marshaling applies. Several areas work through integer ids or IntPtr
 * handles that one call returns and later calls consume. Text comes back through caller-supplied
 * StringBuilder buffers sized by an int argument. Native code reports events by invoking managed
 * delegates.
 */
namespace welvabex {
  class CMap_c {
    /// <summary>
    /// Returns a native map handle. The handle is used by setValue and cleanup, and it is the kind
    /// of IntPtr that Welvabex_Analytics_event3 and event4 take as attributes.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern System.IntPtr welvabex_cmap_init_str_str();
    /// <summary>
    /// Adds one string pair to the map behind a handle from welvabex_cmap_init_str_str.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void welvabex_cmap_setValue_str_str(System.IntPtr cmap, string key, string value);
    /// <summary>
    /// Call this once per handle, after its last use. Nothing here frees the map automatically.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void welvabex_cmap_cleanup(System.IntPtr cmap);
  }
  class NativeAds {
    /// <summary>
    /// A bool return with default marshaling is read as a 4-byte native value, not a single byte.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern bool Welvabex_Ads_isAdReady(string adPositionName);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern bool Welvabex_Ads_isAdReady2(string adPositionName, string type);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Ads_openAd(string adPositionName);
    /// <summary>
    /// Native code may call both delegates after this call has returned. The caller must keep them
    /// referenced until then, or the garbage collector may reclaim them. Both callback types carry
    /// an int key, which lets a caller match each callback to the call that passed that key.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Ads_openAd_with_key(string adPositionName, COpenAdResultCallback openResultCallback, COnAdCloseCallback onAdCloseCallback, int key);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Ads_closeAd(string adPositionName);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Ads_closeAllBannerAd();
    /// <summary>
    /// Asks for up to count native ad data items for a position.
    /// Welvabex_Ads_getLoadedNativeAdDataCount reports how many are ready to fetch.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Ads_loadNativeAdData(string adPositionName, int count);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern int Welvabex_Ads_getLoadedNativeAdDataCount(string adPositionName);
    /// <summary>
    /// Returns an int id for one native ad data item. That id is what getNativeAdDataValue, the
    /// exposure and click reports, and destroyNativeAdData take.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern int Welvabex_Ads_fetchNativeAdData(string adPositionName);
    /// <summary>
    /// The caller allocates paramBuffer and passes its capacity as paramBufferSize, so the native
    /// side writes at most that much. For example, new StringBuilder(256) goes with 256.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Ads_getNativeAdDataValue(int nativeAdDataId, string key, System.Text.StringBuilder paramBuffer, int paramBufferSize);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Ads_nativeAdDataOnExposured(int nativeAdDataId, string from);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Ads_nativeAdDataOnClicked(int nativeAdDataId, string from);
    /// <summary>
    /// Ends the use of an id from fetchNativeAdData. Treat the id as spent after this call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Ads_destroyNativeAdData(int nativeAdDataId);
    /// <summary>
    /// The isReward flag and key are passed back from native code when an ad opened with
    /// Welvabex_Ads_openAd_with_key closes.
    /// </summary>
    internal delegate void COnAdCloseCallback(bool isReward, int key);
    internal delegate void COpenAdResultCallback(bool isSuccess, int key);
  }
  /// <summary>
  /// Analytics calls. Overloads that differ only in detail are given numeric suffixes, such as pay
  /// and pay2 or event through event4, because extern names must match the native exports.
  /// </summary>
  class LyAnalytics_c {
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Analytics_profileSignIn(string uid);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Analytics_profileSignIn2(string provider, string uid);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Analytics_profileSignOff();
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Analytics_setPlayerLevel(int level);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Analytics_pay(int money, double coin, string payType);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Analytics_pay2(int money, string item, int number, double price, string payType);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Analytics_buy(string item, int number, double price);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Analytics_use(string item, int number, double price);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Analytics_bonus(double coin, int trigger);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Analytics_bonus2(string item, int number, double price, int trigger);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Analytics_startLevel(string level);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Analytics_finishLevel(string level, string score);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Analytics_failLevel(string level, string score);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Analytics_event(string eventId);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Analytics_event2(string eventId, string label);
    /// <summary>
    /// attributes is a map handle built with the CMap_c calls. Free it with welvabex_cmap_cleanup
    /// only after this call returns.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Analytics_event3(string eventId, System.IntPtr attributes);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Analytics_event4(string eventId, System.IntPtr attributes, int duration);
  }
  class LyCrash_c {
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_LyCrash_printLog(int priority, string text);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_LyCrash_setUserSceneTag(string userSceneTag);
    /// <summary>
    /// reportException2 is the same call with an added quitProgram flag.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_LyCrash_reportException(int category, string type, string msg, string traceback);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_LyCrash_reportException2(int category, string type, string msg, string traceback, bool quitProgram);
  }
  class LyGames_c {
    /// <summary>
    /// The four edges are ref parameters, so the native side can write into them. Each variable
    /// must be assigned before the call, as C# requires for ref.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Games_getSafeInsets(ref float left, ref float top, ref float right, ref float bottom);
    /// <summary>
    /// This and the listener setters below hand delegates to native code, which can call them
    /// later. The caller must keep every one of them referenced as long as native code may still
    /// invoke it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Games_onSplashScreenFinish(OnSplashScreenFinishListener onRemoveSplashScreenFinishListener);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Games_setOnBecameForegroundListener(OnBecameForegroundListener onBecameForegroundListener);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Games_setOnBecameBackgroundListener(OnBecameBackgroundListener onBecameBackgroundListener);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Games_setOnAwakenListener(OnAwakenListener onAwakenListener);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Games_showToast(string text);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern bool Welvabex_Games_isExitGame();
    /// <summary>
    /// The result comes back through the callback, not through a return value.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Games_openExitGame(OpenExitGameCallback isConfirmExit);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern bool Welvabex_Games_isBadWord(string text);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Games_onPauseMusic(OnPauseMusicFunc onPauseMusicFunc);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Games_onResumeMusic(OnResumeMusicFunc onResumeMusicFunc);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern bool Welvabex_Games_hasVibrator();
    /// <summary>
    /// Takes a duration in milliseconds and an amplitude. cancelVibrate stops a vibration that is
    /// still running.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Games_vibrate(int milliseconds, int amplitude);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Games_cancelVibrate();
    /// <summary>
    /// Fills the caller's buffer, whose capacity is passed as size. It follows the same buffer rule
    /// as the promoted-app getters below.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Games_getUserId(System.Text.StringBuilder userId, int size);
    /// <summary>
    /// Returns an int id for promoted-app data at a position. The getters that follow and
    /// openPromoteApp take that id.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern int Welvabex_Games_fetchPromoteAppData(string position);
    /// <summary>
    /// Each getter writes into a caller-allocated StringBuilder and takes its capacity as size.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Games_getPromoteAppPosition(int id, System.Text.StringBuilder url, int size);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Games_getPromoteAppTitle(int id, System.Text.StringBuilder title, int size);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Games_getPromoteAppDesc(int id, System.Text.StringBuilder desc, int size);
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern void Welvabex_Games_getPromoteAppIconUrl(int id, System.Text.StringBuilder url, int size);
    /// <summary>
    /// Returns a bool marshaled as a 4-byte native value, given for the app identified by an id
    /// from Welvabex_Games_fetchPromoteAppData.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("welvabex")]
    internal static extern bool Welvabex_Games_openPromoteApp(int id);

  }
}
