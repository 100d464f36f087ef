/*
 * init hooks AppDomain.UnhandledException. The handler writes the exception type, message and
 * stack trace to the native log at Exception priority, then reports them with category 4. Each
 * init call adds another handler, so calling it twice reports every exception twice.
 */
using System;

namespace welvabex {
    /// <summary>
    /// 崩溃上报：未处理的 C# 异常打印到原生日志并上报
    /// </summary>
    public class LyCrash {
        /// <summary>
        /// 上报时的异常类别：C# 脚本异常
        /// </summary>
        const int CATEGORY_CSHARP = 4;

        public static void init() {
            AppDomain.CurrentDomain.UnhandledException += s_OnUnhandledException;
        }

        private static void s_OnUnhandledException(object sender, UnhandledExceptionEventArgs args) {
            // ExceptionObject need not be an Exception. In that case the type falls back to
            // "Exception", the message comes from Convert.ToString and the traceback is empty.
            Exception e = args.ExceptionObject as Exception;
            string type = e != null ? e.GetType().FullName : "Exception";
            string msg = e != null ? e.Message : Convert.ToString(args.ExceptionObject);
            string traceback = (e != null && e.StackTrace != null) ? e.StackTrace : string.Empty;
            LyCrash_c.Welvabex_LyCrash_printLog((int)LogPriority.Exception, type + ": " + msg + "\n" + traceback);
            LyCrash_c.Welvabex_LyCrash_reportException(CATEGORY_CSHARP, type, msg, traceback);
        }
    }
}
