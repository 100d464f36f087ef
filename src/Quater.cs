using UnityEngine;

public class Sound : MonoBehaviour {
    AudioSource _source;
    public void Init(AudioSource p_source) {
        _source = p_source;
        Play();
    }
    public void Play() {
        if (!_source) {
            return;
        }
        _source.Play();
        // Schedules the return to the pool for when the clip ends; a missing source plays nothing
        // and never schedules it.
        Invoke("Recycle", _source.clip.length);
    }
    public void Recycle() {
        // Cancels any pending timed recycle so a manual call does not return this object twice.
        if (IsInvoking("Recycle")) {
            CancelInvoke("Recycle");
        }
        AudioManager.Instance.Recycle(this);
    }
}
public class UIMananger : MonoBehaviour {
    static UIMananger _instance;
    public GameObject view_main, view_game, view_over, view_geWuQi, view_set, view_revive, view_timeLevel, view_gameBlack, view_teach, view_teach_bt, view_prompt, view_loginReward, view_lottery, view_money, view_yaMaXun,view_rate,view_share,view_box_hexin;


    public static UIMananger Instance {
        get {
            return UIMananger._instance;
        }
    }

    void Start() {
        // Instance stays null until Start runs.
        _instance = this;
        view_geWuQi.gameObject.SetActive(true);
        view_teach.SetActive(true);
        view_teach_bt.SetActive(true);
        view_prompt.SetActive(true);
        view_money.SetActive(true);
        view_yaMaXun.SetActive(true);
        // Shows the reward when it is unclaimed or the last login was on an earlier local date.
        if (!GameDataManager.Instance.gameData.DAY_GETED || GameDataManager.Instance.gameData.TIME_DAY_LOGIN.Date != System.DateTime.Now.Date) {
            Instance.view_loginReward.SetActive(true);
        }
    }
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            ironSourceMgr.Instance.Quit();
        }
    }
}
public class MonoBehaviourBase : MonoBehaviour {

	protected void CSharpToJava(string p_method, params object[] p_objs) {
		using var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		using (AndroidJavaObject ajc = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
			ajc.Call(p_method, p_objs);
		}
	}
}
public class RadiusReset : MonoBehaviour {
    CircleCollider2D _circleCollider2D;
    public float radius;
    void OnEnable() {
        if (_circleCollider2D == null) {
            _circleCollider2D = this.transform.GetComponent<CircleCollider2D>();
        }
        // Reapplies the radius on every enable and needs a CircleCollider2D on this object.
        _circleCollider2D.radius = radius;
    }
    // Update is called once per frame
    void Update() {

    }
}
