/*
 * Polls the Android activity every frame for a reward flag and a music setting and applies them to
 * the game. Update skips the poll off Android and whenever ironSourceMgr's _videoHuawei flag is
 * set. Otherwise it calls the activity's isReward method and reads the returned JSON. From it,
 * Update grants a reward through ironSourceMgr and switches AudioManager's music volume. Start
 * must run first, since it publishes the instance that Update reads back through Instance.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// android便签的消息
/// </summary>
public class AndroidCallUnity : MonoBehaviourBase
{
    bool[] Lock = new bool[2];//为确保每个方法只执行一次,记录执行情况

    static AndroidCallUnity _instance;

    bool musicLock = true;

    public double detecteTime;

    bool detecteLock;

    public static AndroidCallUnity Instance
    {
        get
        {
            return _instance;
        }
    }

    public void AndroidSdkResult(string id)
    { 
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {

            if (ironSourceMgr.Instance._videoHuawei)//华为视频广告
            {
                return;
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    Lock[0] = false;
                    string json = jo.Call<string>("isReward");
                    JsonData jd = JsonMapper.ToObject(json);

                    // Both casts expect the JSON to hold isReward and openMusic as booleans.
                    Lock[0] = (bool)jd["isReward"];
                    if (Lock[0])
                    {
                        Instance.detecteTime = 5;
                        ironSourceMgr.Instance.RewardVideoFinish("发放奖励");
                    }

                    Lock[1] = (bool)jd["openMusic"];
                    // musicLock keeps the last applied setting, so the volume is written only when
                    // openMusic changes: 0.8 when on, 0 when off.
                    if (Lock[1] != Instance.musicLock)       //是否开启音乐
                    {
                        if (Lock[1]) AudioManager.Instance._mSource.volume = 0.8f;
                        else AudioManager.Instance._mSource.volume = 0f;
                        Instance.musicLock = Lock[1];
                    }
                }
            }
        }
    }

    void Start()
    {
        _instance = this;
        Lock[0] = false;
        Lock[1] = Instance.musicLock;//获取初始音乐设置值
    }
}
