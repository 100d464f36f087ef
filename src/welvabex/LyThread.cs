/*
 * Lets worker threads hand work to Unity's main thread. init must run on the main thread first: it
 * records that thread and creates a hidden, persistent helper object whose coroutine waits until
 * the queue holds actions, then drains it. post runs an action at once when called on the recorded
 * main thread, and otherwise appends it to a mutex-guarded list. Until a main thread is recorded,
 * every post is queued, because no thread equals the null reference.
 */
using UnityEngine;
using System.Collections;
using System.Threading;
using System.Collections.Generic;
using System;

namespace welvabex {
    public class LyThread {

        #region MainThreadDispatcher

        /// <summary>
        /// 主线程回调
        /// </summary>
        internal static class MainThreadDispatcher{
			
			public static List<System.Action> msgQueue = new List<System.Action>();
			private static Mutex queueMutex = new Mutex();

			private static MainThreadDispatchHelper dispatchHelper = null;
			
			private static Thread mainThread = null;
			
			public static void init() {
                if (mainThread == null) {
                    Thread curThread = Thread.CurrentThread;
                    // The current thread is recorded only if it is not MTA, has managed id 1 and
                    // is not a pool thread; otherwise mainThread stays null and a later init call
                    // can still set it.
                    if (curThread.GetApartmentState() == ApartmentState.MTA || curThread.ManagedThreadId > 1 || curThread.IsThreadPoolThread) {
                        Debug.Log("Trying to Init a WorkerThread as the MainThread! ");
					} else {
                        mainThread = curThread;
                    }
                }
				// Unity's bool conversion treats a destroyed helper as false, so a repeated init
				// recreates it.
				if (!dispatchHelper) {
                    createHelperGameObject();
				}
			}
			
			private static void createHelperGameObject() {
				GameObject obj = new GameObject("MainThreadDispatchHelper");
				dispatchHelper = obj.AddComponent<MainThreadDispatchHelper>();
                obj.hideFlags = dispatchHelper.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector;
                GameObject.DontDestroyOnLoad(obj);
			}

            public static void dispatchMessage() {
                if (msgQueue != null && msgQueue.Count > 0) {
                    queueMutex.WaitOne();
                    // Swaps in a fresh list under the lock and runs the old one outside it, so an
                    // action that posts again lands in the new list and runs on a later pass
                    // instead of extending this loop.
                    List<System.Action> tempTodo = msgQueue;
                    msgQueue = new List<System.Action>();
                    queueMutex.ReleaseMutex();
                    foreach (System.Action item in tempTodo) {
                        item();
                    }
                }
            }

            public static bool allowDispatch(){
                bool canDispatch = false;
                queueMutex.WaitOne();
                if (msgQueue.Count > 0){
                    canDispatch = true;
                }
                queueMutex.ReleaseMutex();
                return canDispatch;
            }

            public static void sendMessage(System.Action action)
			{
				if ( Thread.CurrentThread == mainThread ) {
					action();
				}
				else {
					queueMutex.WaitOne();
					msgQueue.Add(action);
					queueMutex.ReleaseMutex();
				}
			}
			
		} // END MainThreadDispatcher

        #endregion

        #region MainThreadDispatchHelper

        /// <summary>
        /// 主线程回传
        /// </summary>
        internal class MainThreadDispatchHelper : MonoBehaviour {

            Coroutine coroutine;
            void Awake() {
                if (coroutine != null) {
                    StopCoroutine(coroutine);
                }
                coroutine = StartCoroutine(ThreadDispatch());
            }

            IEnumerator ThreadDispatch() {

                while (true) {
                    // WaitUntil checks allowDispatch once per frame, so queued actions run in
                    // per-frame batches on the main thread.
                    yield return new WaitUntil(MainThreadDispatcher.allowDispatch);
                    MainThreadDispatcher.dispatchMessage();
                }
            }

            void OnDestroy() {
                if (coroutine != null) {
                    StopCoroutine(coroutine);
                }
            }
        } // END MainThreadDispatchHelper

        #endregion

        /*** 初始化 ***/
        public static void init() {
            MainThreadDispatcher.init();
        }
		
		
		/*** 线程调用 ***/
		public static void post(System.Action action){
			MainThreadDispatcher.sendMessage(action);
		}
		

	}
}
