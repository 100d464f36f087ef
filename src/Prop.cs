/*
 * Drives one pooled pickup. Awake moves every original child under a created pivot, so the blink
 * scales only the visuals and not the collider-bearing root. Play picks a random drift direction
 * and, except for boxes, schedules Recycle_auto. Update drifts the prop, or pulls it toward the
 * player once the level is won. Border triggers bounce it. Every recycle path ends in
 * PropManager.Recycle, which returns it to the pool.
 */
using System.Collections;
using UnityEngine;

public class Prop : MonoBehaviour {
    public PropType type;
    private float _timeOfDuration = 10f; //道具存在时间
    private float _speed = 3f; //速度
    private Vector3 _direction = Vector3.down; //方向
    private float _directionX;  //方向X
    private float _directionY;  //方向Y
    private Transform animationP; //动画点（创建一个专门播放动画的点，用animationP点带动道具懂）
    private void Awake() {
        animationP = new GameObject("aniP").transform; //创建点
        animationP.transform.parent = transform; //将点的父亲设置为道具 
        animationP.transform.localPosition = Vector3.zero; //设置点的初始位置为零（这样他就为道具的中心位置）
        // The loop runs backwards because reparenting removes a child and shifts the later
        // indices; the new pivot, created last, is skipped.
        for (int i = transform.childCount - 1; i >= 0; --i) { //从最后一个子物体向前遍历
            if (transform.GetChild(i) != animationP)//如果遍历到的子物体不是动画点
                transform.GetChild(i).parent = animationP.transform; //将动画点作为遍历到的子物体的父物体
        }
    }
    private void OnEnable() {
       // A prop reused from the pool must not resume a blink left from its previous life.
       StopAllCoroutines(); //重新激活道具时清除掉所有的协程
    }
    public void Play() {
        _directionX = UnityEngine.Random.Range(-0.5f, 0.5f); //随机生成道具移动的x轴方向
        // The integer range gives 0 to 9, so values 5 to 9 move it down: an even chance.
        if (UnityEngine.Random.Range(0, 10) > 4) //随机生成一个数，大于4时朝下移动
        {
            _directionY = UnityEngine.Random.Range(-1f, -0.5f);//在-0.5到-1之间随机得到一个数作为道具移动的y轴方向（向下掉落）
        } else {
            _directionY = UnityEngine.Random.Range(0.5f, 1f);//在0.5到1之间随机得到一个数作为道具移动的y轴方向（向上掉落）
        }
        _direction = new Vector3(_directionX, _directionY, 0);//道具的移动方向
        if (type != PropType.Box)//如果道具不是Box
        {
            Invoke("Recycle_auto", _timeOfDuration);//道具产生_timeOfDuration秒后自动回收
        }
    }
    //回收
    public void Recycle_auto() { 
        // Cancelling the pending call means an early manual call does not start a second blink
        // later.
        if (IsInvoking("Recycle_auto")) {
            CancelInvoke("Recycle_auto");
        }
        if (this.gameObject.activeSelf) {//如果道具处于激活状态
            StartCoroutine(RecycleAnimation());//播放道具闪烁的协程动画，表示道具要消失了
        } else//如果道具已经不显示了，直接将道具放到对象池中
          PropManager.Instance.Recycle(this);
    }
    //回收
    public void Recycle() {
        if (IsInvoking("Recycle_auto")) {
            CancelInvoke("Recycle_auto");
        }
        StopAllCoroutines();//关闭相关协程
        // If it is recycled mid-blink, the scale could be zero, leaving the pooled prop invisible.
        animationP.localScale = Vector3.one;//闪烁中被回收时恢复显示
        PropManager.Instance.Recycle(this);//将道具放到对象池
    }
    //道具消失的协程
    IEnumerator RecycleAnimation() {
        // Twelve cycles of 0.1 s hidden plus 0.1 s shown blink for 2.4 s before pooling.
        for (int i = 0; i < 12; i++) {
            animationP.localScale = Vector3.zero;
            yield return new WaitForSeconds(0.1F);
            animationP.localScale = Vector3.one;
            yield return new WaitForSeconds(0.1F);
        }
        PropManager.Instance.Recycle(this);

    }
    void Update() {
        switch (LevelManager.Instance.levelSettle) {
            case SettleType.Win:
                // The step is proportional to the distance, so the prop slows as it nears the
                // player; 4 units away gives 4 × 3 × 3 = 36 units per second.
                transform.Translate((PlayerManager.Instance.player.transform.position - transform.position) * _speed * 3 * Time.deltaTime);  //当关卡通关时所有道具以玩家为目标点移动
                break;
            default:
                transform.Translate(_direction * _speed * Time.deltaTime); //道具正常移动
                break;
        }
    }
    private void OnTriggerEnter2D(Collider2D c) {
        if (c.name.Contains(God.Instance.BORDER_UP) || c.name.Contains(God.Instance.BORDER_DOWN))  //道具碰到了上边界或者下边界
        {
            // Only the axis that hit the border is flipped, so the prop stays inside the play
            // area.
            _direction.y = -_direction.y;  //道具反向，确保道具不会飘远移出碰撞框之外
        } else if (c.name.Contains(God.Instance.BORDER_LEFT) || c.name.Contains(God.Instance.BORDER_RIGHT)) {
            _direction.x = -_direction.x;
        }
    }
}
