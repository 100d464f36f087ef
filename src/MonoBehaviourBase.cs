/*
 * Gives subclasses a helper that calls a named Java method on the current Android activity.
 */
using UnityEngine;

public class MonoBehaviourBase : MonoBehaviour {

	protected void CSharpToJava(string p_method, params object[] p_objs) {
		using var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		using (AndroidJavaObject ajc = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
			ajc.Call(p_method, p_objs);
		}
	}
}
