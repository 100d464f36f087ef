/*
 * C# side of the native ad calls. Simple calls go straight to NativeAds. The callback overload of
 * openAd stores the caller's two delegates under a new integer key, then gives the native layer
 * two static trampoline delegates plus that key. When the native layer calls back with the key,
 * the trampoline looks up the entry, removes it once no further callback can come, and invokes the
 * caller's delegate. Unknown or already removed keys are ignored.
 */
using System;
using System.Collections.Generic;
using AOT;

namespace welvabex {
    /// <summary>
    /// 广告
    /// </summary>
    public class LyAds {
        /// <summary>
        /// 一次 openAd 的两个回调，按 key 保存，原生层回调时带回 key
        /// </summary>
        class AdCallbacks {
            public OpenAdResultCallback openAdResultCallback;
            public OnAdCloseCallback onAdCloseCallback;
        }

        static Dictionary<int, AdCallbacks> s_adCallbacks = new Dictionary<int, AdCallbacks>();
        /// <summary>
        /// Pre-incremented in openAd, so the first key issued is 1.
        /// </summary>
        static int s_nextKey = 0;

        /// <summary>
        /// Native code can call only static methods carrying this attribute under AOT compilation
        /// such as IL2CPP.
        /// </summary>
        [AOT.MonoPInvokeCallback(typeof(NativeAds.COpenAdResultCallback))]
        private static void s_COpenAdResultCallback(bool isSuccess, int key) {
            AdCallbacks callbacks;
            if (!s_adCallbacks.TryGetValue(key, out callbacks)) {
                return;
            }
            // 打开失败就不会再有关闭回调，直接释放
            if (!isSuccess) {
                // A successful open keeps the entry, because its close callback is still to come.
                s_adCallbacks.Remove(key);
            }
            if (callbacks.openAdResultCallback != null) {
                callbacks.openAdResultCallback(isSuccess);
            }
        }

        [AOT.MonoPInvokeCallback(typeof(NativeAds.COnAdCloseCallback))]
        private static void s_COnAdCloseCallback(bool isReward, int key) {
            AdCallbacks callbacks;
            if (!s_adCallbacks.TryGetValue(key, out callbacks)) {
                return;
            }
            // 一次广告只关闭一次
            s_adCallbacks.Remove(key);
            if (callbacks.onAdCloseCallback != null) {
                callbacks.onAdCloseCallback(isReward);
            }
        }

        /// <summary>
        /// 委托实例常驻，避免被原生层持有期间回收
        /// </summary>
        static NativeAds.COpenAdResultCallback s_cOpenAdResultCallback = s_COpenAdResultCallback;
        static NativeAds.COnAdCloseCallback s_cOnAdCloseCallback = s_COnAdCloseCallback;

        public static bool isAdReady(string adPositionName) {
            return NativeAds.Welvabex_Ads_isAdReady(adPositionName);
        }

        public static void openAd(string adPositionName) {
            NativeAds.Welvabex_Ads_openAd(adPositionName);
        }

        public static void openAd(string adPositionName, OpenAdResultCallback openAdResultCallback, OnAdCloseCallback onAdCloseCallback) {
            // Example: the first call gets key 1 and the second key 2, so callbacks for
            // overlapping ads stay apart.
            int key = ++s_nextKey;
            AdCallbacks callbacks = new AdCallbacks();
            callbacks.openAdResultCallback = openAdResultCallback;
            callbacks.onAdCloseCallback = onAdCloseCallback;
            // 先登记再调用原生层，调用期间同步回调也能找到
            s_adCallbacks[key] = callbacks;
            NativeAds.Welvabex_Ads_openAd_with_key(adPositionName, s_cOpenAdResultCallback, s_cOnAdCloseCallback, key);
        }

        public static void closeAllBannerAd() {
            NativeAds.Welvabex_Ads_closeAllBannerAd();
        }
    }
}
