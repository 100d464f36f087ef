/*
 * Declares the ad scene list and the C# side of the native library binding. LyUtils holds the
 * library name and a pointer-offset helper. LyGames wraps native calls from LyGames_c: each
 * listener setter stores the managed delegate in a static field and hands native code a static
 * trampoline marked for AOT marshaling, which forwards to the stored delegate when one is set.
 * Setting a listener again replaces the previous one; the splash-finish and exit-game callbacks
 * are cleared after they fire, so each needs a fresh registration.
 */
#define WELVABEX_FOR_CSHARP
using System;
using System.Text;
using UnityEngine;
using System.Runtime.ConstrainedExecution;
using AOT;
using System.Xml.Serialization;

//广告场景枚举
public enum ADScene
{
    banner_mainView,                //banner展示-主界面
    banner_overView,                //banner展示-结算界面
    rewardVideo_mainView,           //激励广告-主界面三联球
    rewardVideo_overView,           //激励广告-结算界面的二倍甜筒
    rewardVideo_box,                //激励广告-宝箱砸下后的原位二倍甜筒
    rewardVideo_box_chip,           //激励广告-获得跨服宝箱的二倍石头礼物
    rewardVideo_reviveView,         //激励广告-复活界面，看广告复活
    rewardVideo_lottery,            //激励广告-转盘界面，转盘广告
    rewardVideo_upgrade,            //激励广告-升级界面，升级同类型广告
    rewardVideo_money,              //激励广告-猪猪转盘五倍方按钮
    rewardVideo_money_yamaxun,      //激励广告-扒光亚马逊界面的观看广告获取金币按钮
    rewardVideo_money_rate,         //激励广告-五星好评获得金币界面观看广告点击按钮
    rewardVideo_money_share,        //激励广告-分享获得金币界面观看广告点击按钮
    table_overView,                 //插屏-结算界面Banner旁按钮，观后界面页面插屏
    table_revive,                   //插屏-复活界面插屏
    openActive,                     //联运假活动弹出，插屏回调

};

namespace welvabex {
    /// <summary>
    /// Holds WELVABEX_LIB, the library name that the DllImport attributes in SdkLoader use, plus a
    /// string delegate and a pointer helper.
    /// </summary>
    public class LyUtils {
        public const string WELVABEX_LIB = "welvabex";

        internal delegate String CreateStringDelegate(String str);

        /// <summary>
        /// Instance of CreateString, which returns the string it receives unchanged.
        /// </summary>
        internal static CreateStringDelegate createStringDelegate = new CreateStringDelegate(CreateString);

        private static String CreateString(String cString)
        {
            return cString;
        }

        /// <summary>
        /// Adds the offset using the pointer width of the process: ToInt32 when IntPtr.Size is 4,
        /// ToInt64 otherwise. For example, base 0x1000 with offset 16 gives 0x1010 in both cases.
        /// </summary>
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        internal static IntPtr IntPtrOffset(IntPtr pbase, int offset)
        {
            if (IntPtr.Size == 4)
            {
                return new IntPtr(pbase.ToInt32() + offset);
            }
            else
            {
                return new IntPtr(pbase.ToInt64() + offset);
            }
        }
    }

    /// <summary>
    /// Values are explicit and not in declaration order: Assert is 4 and Error is 5, so numeric
    /// comparisons place Assert below Error.
    /// </summary>
    public enum LogPriority {
        Log = 0,
        Debug = 1,
        Info = 2,
        Warn = 3,
        Error = 5,
        Assert = 4,
        Exception = 6
    }

    /// <summary>
    /// 交叉导流
    /// </summary>
    public interface IPromoteAppData {
        /// <summary>
        /// fetchPromoteAppData returns this interface, backed by a PromoteAppData built from a
        /// native id.
        /// </summary>
        string getTitle();
        string getDesc();
        string getPosition();
        string getIconUrl();
        bool open(); 
    }

    /// <summary>
    /// 原生广告
    /// </summary>
    public interface NativeAdData {
        /// <summary>
        /// Besides text and image URLs, implementations receive exposure and click notifications
        /// and a destroy call.
        /// </summary>
        string getTitle();
        string getDesc();
        string getIconUrl();
        string getImgUrl();
        string getLogoUrl();
        void onExposured();
        void onClicked();
        void destroy();
    }

    /// <summary>
    /// Parameterless signatures for the LyGames listeners; the same types serve both as the stored
    /// managed delegates and in the MonoPInvokeCallback attributes on the trampolines.
    /// </summary>
    public delegate void OnBecameForegroundListener();

	public delegate void OnBecameBackgroundListener();
	
	public delegate void OnAwakenListener();
	
	public delegate void OpenExitGameCallback(bool isConfirmExit);
	
	public delegate void OnPauseMusicFunc();
	
	public delegate void OnResumeMusicFunc();
	
	public delegate void OnSplashScreenFinishListener();
    public delegate void OnAdCloseCallback(bool isReward);
    public delegate void OpenAdResultCallback(bool isSuccess);

    public class LyGames {
        static OnSplashScreenFinishListener s_onSplashScreenFinishListener = null;
        static OnBecameForegroundListener s_onBecameForegroundListener;
        static OnBecameBackgroundListener s_onBecameBackgroundListener;
        static OnAwakenListener s_onAwakenListener;
        static OpenExitGameCallback s_openExitGameCallback;
        static OnPauseMusicFunc s_onPauseMusicFunc;
        static OnResumeMusicFunc s_onResumeMusicFunc;

        /// <summary>
        /// MonoPInvokeCallback lets ahead-of-time builds pass this static method to native code as
        /// a function pointer.
        /// </summary>
        [AOT.MonoPInvokeCallback(typeof(OnSplashScreenFinishListener))]
        private static void s_COnSplashScreenFinishListener() {
            if(s_onSplashScreenFinishListener != null) {
                s_onSplashScreenFinishListener();
                // Cleared after the call, so a second native signal fires nothing until
                // onSplashScreenFinish is called again.
                s_onSplashScreenFinishListener = null;
            }
        }

        [AOT.MonoPInvokeCallback(typeof(OnBecameForegroundListener))]
        private static void s_COnBecameForegroundListener() {
            if (s_onBecameForegroundListener != null) {
                s_onBecameForegroundListener();
            }
        }

        [AOT.MonoPInvokeCallback(typeof(OnBecameBackgroundListener))]
        private static void s_COnBecameBackgroundListener() {
            if (s_onBecameBackgroundListener != null) {
                s_onBecameBackgroundListener();
            }
        }

        [AOT.MonoPInvokeCallback(typeof(OnAwakenListener))]
        private static void s_COnAwakenListener() {
            if (s_onAwakenListener != null) {
                s_onAwakenListener();
            }
        }

        [AOT.MonoPInvokeCallback(typeof(OpenExitGameCallback))]
        private static void s_COpenExitGameCallback(bool isConfirmExit) {
            if (s_openExitGameCallback != null) {
                s_openExitGameCallback(isConfirmExit);
                // One-shot like the splash listener: the choice is delivered once, then the slot
                // is emptied.
                s_openExitGameCallback = null;
            }
        }

        [AOT.MonoPInvokeCallback(typeof(OnPauseMusicFunc))]
        private static void s_COnPauseMusicFunc() {
            if (s_onPauseMusicFunc != null) {
                s_onPauseMusicFunc();
            }
        }

        [AOT.MonoPInvokeCallback(typeof(OnResumeMusicFunc))]
        private static void s_COnResumeMusicFunc() {
            if (s_onResumeMusicFunc != null) {
                s_onResumeMusicFunc();
            }
        }

        public static Rect getSafeInsets() {
            float left = 0;
            float top = 0;
            float right = 0;
            float bottom = 0;
            // Native code fills the four insets by reference; each stays 0 if it writes nothing.
            LyGames_c.Welvabex_Games_getSafeInsets(ref left, ref top, ref right, ref bottom);
            // Rect takes x, y, width and height, so right sits in width and bottom in height; read
            // the fields as insets, not as a rectangle, because xMax would give left plus right.
            return new Rect(left, top, right, bottom);
        }

        public static void onSplashScreenFinish(OnSplashScreenFinishListener onSplashScreenFinishListener) {
            s_onSplashScreenFinishListener = onSplashScreenFinishListener;
            // The managed listener is stored before native registration, so the trampoline finds
            // it even if native code calls back right away.
            LyGames_c.Welvabex_Games_onSplashScreenFinish(s_COnSplashScreenFinishListener);
        }

        public static void setOnBecameForegroundListener(OnBecameForegroundListener onBecameForegroundListener) {
            s_onBecameForegroundListener = onBecameForegroundListener;
            LyGames_c.Welvabex_Games_setOnBecameForegroundListener(s_COnBecameForegroundListener);
        }

        public static void setOnBecameBackgroundListener(OnBecameBackgroundListener onBecameBackgroundListener) {
            s_onBecameBackgroundListener = onBecameBackgroundListener;
            LyGames_c.Welvabex_Games_setOnBecameBackgroundListener(s_COnBecameBackgroundListener);
        }

        public static void setOnAwakenListener(OnAwakenListener onAwakenListener) {
            s_onAwakenListener = onAwakenListener;
            LyGames_c.Welvabex_Games_setOnAwakenListener(s_COnAwakenListener);
        }

        public static void showToast(String text) {
            LyGames_c.Welvabex_Games_showToast(text);
        }

        public static bool isExitGame() {
            return LyGames_c.Welvabex_Games_isExitGame();
        }

        public static void openExitGame(OpenExitGameCallback openExitGameCallback) {
            s_openExitGameCallback = openExitGameCallback;
            LyGames_c.Welvabex_Games_openExitGame(s_COpenExitGameCallback);
        }

        public static bool isBadWord(String text) {
            return LyGames_c.Welvabex_Games_isBadWord(text);
        }
        
        public static void onPauseMusic(OnPauseMusicFunc onPauseMusicFunc) {
            s_onPauseMusicFunc = onPauseMusicFunc;
            LyGames_c.Welvabex_Games_onPauseMusic(s_COnPauseMusicFunc);
        }

        public static void onResumeMusic(OnResumeMusicFunc onResumeMusicFunc) {
            s_onResumeMusicFunc = onResumeMusicFunc;
            LyGames_c.Welvabex_Games_onResumeMusic(s_COnResumeMusicFunc);
        }

        public static bool hasVibrator() {
            return LyGames_c.Welvabex_Games_hasVibrator();
        }
        public static void vibrate(int milliseconds, int amplitude = -1) {
            LyGames_c.Welvabex_Games_vibrate(milliseconds, amplitude);
        }
        public static void cancelVibrate() {
            LyGames_c.Welvabex_Games_cancelVibrate();
        }

        public static String getUserId() {
            // Native code writes into a buffer of capacity 1024; the result is whatever it wrote,
            // or an empty string if it wrote nothing.
            StringBuilder builder = new StringBuilder(1024);
            LyGames_c.Welvabex_Games_getUserId(builder, 1024);
            return builder.ToString();
        }

        public static IPromoteAppData fetchPromoteAppData(string position){
            IPromoteAppData data = null;
            // An id above 0 means data is available; 0 or a negative id yields null, so callers
            // must check for null.
            int id = LyGames_c.Welvabex_Games_fetchPromoteAppData(position);
            if (id > 0){
                data = new PromoteAppData(id);
            }
            return data;
        }

    }
}
