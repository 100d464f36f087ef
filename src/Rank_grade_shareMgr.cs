/// <summary>
/// 分享截图：交给宿主 Activity 截屏并调起系统分享。由场景放置，Awake 时设置 Instance
/// </summary>
public class Rank_grade_shareMgr : MonoBehaviourBase
{
    private static Rank_grade_shareMgr _instance;
    public static Rank_grade_shareMgr Instance { get { return _instance; } }

    /// <summary>
    /// Instance stays null until an object with this component has woken.
    /// </summary>
    private void Awake()
    {
        _instance = this;
    }

    public void Share()
    {
        // Sends no arguments; the activity must expose a matching shareScreenshot method.
        CSharpToJava("shareScreenshot");
    }
}
