/*
 * Scrolls the child background sprites down, moving each one back to a fixed top position once it
 * passes a lower limit. Meanwhile ten chips loaded from Resources fall at twice the speed in world
 * space and respawn at random. Start must finish before Update and needs at least one
 * SpriteRenderer in the hierarchy.
 */
using UnityEngine;


public class BgManager : MonoBehaviour
{
    private static BgManager _instance;
    public static BgManager Instance
    {
        get { return _instance; }
    }

    public float _moveSpeed = 1;//背景滚动速度
    private float _bgDownPos;//背景下位置极限值
    private Transform _bgUpPos;//背景上位置
    private Transform[] _bgs;//背景数组
    private SpriteRenderer[] _bgSprites;//背景图片
    private int _tempI;
    private Transform[] _bgChips = new Transform[10];//碎片

    void Awake() { _instance = this; }

    void Start()
    {
        _bgSprites = transform.GetComponentsInChildren<SpriteRenderer>();
        _bgs = new Transform[_bgSprites.Length];
        for (int i = 0; i < _bgSprites.Length; i++)
        {
            _bgs[i] = _bgSprites[i].transform;
        }
        // Both bounds come from the sprite order GetComponentsInChildren returns: the limit is
        // 15.5 units below the first sprite, and the top is the last sprite's starting position.
        _bgDownPos = _bgs[0].position.y - 15.5f;
        _bgUpPos = new GameObject("UpPos").transform;
        _bgUpPos.position = _bgs[_bgs.Length - 1].position;

        for (int i = 0; i < _bgChips.Length; i++)
        {
            _bgChips[i] = Instantiate(Resources.Load("Prefabs/bgChip") as GameObject).GetComponent<Transform>();
            float scal = Random.Range(0.2f, 0.8f);
            _bgChips[i].localScale = new Vector3(scal, scal, scal);
            _bgChips[i].position = new Vector3(Random.Range(-5, 5), -12, 1);
        }
    }

    void Update()
    {
        for (_tempI = 0; _tempI < _bgs.Length; _tempI++)
        {
            if (_bgs[_tempI].position.y < _bgDownPos)
            {
                // Placing it one frame's step below the top keeps pace with the others; speed 1
                // over a 0.02 s frame puts it 0.02 under.
                _bgs[_tempI].SetPositionY(_bgUpPos.position.y - _moveSpeed * Time.deltaTime);
            }
            else
            {
                _bgs[_tempI].Translate(Vector3.down * _moveSpeed * Time.deltaTime);
            }
        }
        for (_tempI = 0; _tempI < _bgChips.Length; _tempI++)
        {
            if (_bgChips[_tempI].position.y < -12)
            {
                _bgChips[_tempI].SetPositionY(12);
                float scal = Random.Range(0.2f, 0.8f);
                _bgChips[_tempI].localScale = new Vector3(scal, scal, scal);
                // The full position set here gives an integer x from -5 to 4 and y from -12 to 11,
                // since integer Random.Range excludes its maximum.
                _bgChips[_tempI].position = new Vector3(Random.Range(-5, 5), Random.Range(-12, 12), 1);
            }
            else
            {
                _bgChips[_tempI].Translate(Vector3.down * _moveSpeed * 2 * Time.deltaTime, Space.World);
            }
        }
    }
}
