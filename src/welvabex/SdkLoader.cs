/*
 * Starts the native library and gives it a way to run work on Unity's main thread. When native
 * code calls the registered callback, the call is posted through LyThread so dispatchAppThread
 * runs on the main thread. init prepares LyThread first and registers the callback before native
 * init, so requests made during native startup can already be posted.
 */
using UnityEngine;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using UnityEngine.Purchasing;
using AOT;

namespace welvabex {
    public class SdkLoader {
        delegate void RequestAppThreadFunc();
        [AOT.MonoPInvokeCallback(typeof(RequestAppThreadFunc))]
        private static void CRequestAppThreadFunc() {
            LyThread.post(Welvabex_SdkLoader_dispatchAppThread);
        }

        public static void init() {
            LyThread.init();
            Welvabex_SdkLoader_setRequestAppThreadFunc(CRequestAppThreadFunc);
            Welvabex_SdkLoader_init();
            LyCrash.init();
        }

        [DllImport(LyUtils.WELVABEX_LIB)] private static extern void Welvabex_SdkLoader_init();
        [DllImport(LyUtils.WELVABEX_LIB)] private static extern void Welvabex_SdkLoader_setRequestAppThreadFunc(RequestAppThreadFunc requestAppThreadFunc);
        [DllImport(LyUtils.WELVABEX_LIB)] private static extern void Welvabex_SdkLoader_dispatchAppThread();
        [DllImport(LyUtils.WELVABEX_LIB)] private static extern void Welvabex_SdkLoader_addSearchPath(string path);
    }
}
