/*
 * Turns mouse input into a basketball shot. Pressing derives a launch angle and power from the
 * press point, and dragging adjusts both while a dotted aim line of instantiated points follows.
 * Releasing either fires the ball (power above 13) or resets. Once fired, FixedUpdate moves the
 * transform by launch velocity plus accumulated gravity until the first collision, after which the
 * Rigidbody2D alone moves it. Trigger contacts report clean shots, goals and letters through
 * MessageCenter. A wall or ground contact requests the next ball and destroys this one.
 * _isFreezing blocks all input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallCtrl : MonoBehaviour {

    public GameObject _preLine;
    public string HitAE;

    public int AddTimeIndex;//0:3秒,1:5,2:7

    Vector3 MoveSpeed;//飞行速度
    float dTime;
    Vector3 currentAngle = Vector3.zero;
    Vector2 _ballPoint;
    Vector3 _curMoveSpeed;
    bool _isShot, _isFreezing;
    //重力
    public float _power = 10f, Gravity = -10f;

    Vector3 GritySpeed = Vector3.zero; //重力速度
    List<GameObject> _lineList = new List<GameObject>();

    int _cleanShotCount;//空心球检测
    int _letterCount;//字母检测
    Collider2D[] _cols;
    Rigidbody2D _rd;

    private void Awake() {
        MessageCenter.AddMsgListener("FinishCurLevel", OnFinishCurLevel);
        MessageCenter.AddMsgListener("WVContinueBasketball", OnWVContinueBasketball);
    }

    private void OnDestroy() {
        MessageCenter.RemoveMsgListener("FinishCurLevel", OnFinishCurLevel);
        MessageCenter.RemoveMsgListener("WVContinueBasketball", OnWVContinueBasketball);
    }

    //看完视频继续游戏
    private void OnWVContinueBasketball(MessageEntity msgEntity) {
        _isFreezing = false;
    }

    //完成关卡冻结
    private void OnFinishCurLevel(MessageEntity msgEntity) {
        _isFreezing = true;
    }

    void Start() {
        // Must run before any CreateLine call, otherwise aim points get zero gravity; with the
        // default Gravity of -10 this gives -20.
        _lineGravity = 2f * Gravity;
        _cols = GetComponents<Collider2D>();
        // Launch origin for both the ball and every aim point; the scene needs an object with this
        // exact name.
        _ballPoint = GameObject.Find("BallPoint").transform.position;
        transform.position = _ballPoint;
        _rd = GetComponent<Rigidbody2D>();
    }


    Vector2 _startPoint;
    Vector2 _curPoint;
    void Update() {
        //结算界面不能操作
        if(_isFreezing) {
            return;
        }
        //防止点击到UI
        if(CheckClickUIObj.CheckIsClickUIObj()) {
            return;
        }
        //每次点击获取每个数带的力度
        if(Input.GetMouseButtonDown(0)) {
            _startPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Unsigned angle from +X to the press direction, 0 to 180 degrees.
            _clickAngle = CheckAngle(_startPoint);
            // A press below the ball is replaced by a point 4 units above it with a fixed 55
            // degree angle.
            if(_startPoint.y < _ballPoint.y) {
                _startPoint = new Vector2(_startPoint.x, _ballPoint.y + 4);
                _clickAngle = 55;
            }
            // Power accumulates from its current value; a press 2 units away adds 3, taking the
            // default 10 to 13.
            _power += Vector2.Distance(_startPoint, _ballPoint) * 1.5f;
            _clickAngle += 30;
            // Rotates +X by the angle and scales by power: angle 30 and power 13 give about
            // (11.26, 6.5).
            MoveSpeed = Quaternion.Euler(new Vector3(0, 0, _clickAngle)) * Vector3.right * _power;
            currentAngle = Vector3.zero;
            // Requests speed/0.3 points (13 gives 43), but CreateLine keeps only the rising part
            // of the arc.
            CreateLine(Mathf.FloorToInt(MoveSpeed.magnitude / 0.3f));
            MessageCenter.DispatchMessage("PlayerAnim", new MessageEntity("Ready"));
        }
        //接触期间一直获取坐标
        if(Input.GetMouseButton(0)) {
            _curPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Deltas are per frame because _startPoint is moved to _curPoint at the end of this
            // block: moving up 0.1 adds 0.2 power and 0.6 degrees, moving left 0.1 adds 0.7
            // degrees.
            _power += (_curPoint.y - _startPoint.y) * 2.0f;
            _clickAngle += (_curPoint.y - _startPoint.y) * 6f;
            _clickAngle += (_startPoint.x - _curPoint.x) * 7f;
            _clickAngle = _clickAngle < 25f ? 25f : _clickAngle;
            // _clickAngle itself can exceed 88 and keeps growing; only the velocity is capped, so
            // dragging back must undo the excess first.
            if(_clickAngle < 88) {
                MoveSpeed = Quaternion.Euler(new Vector3(0, 0, _clickAngle)) * Vector3.right * _power;
            }
            else {
                MoveSpeed = Quaternion.Euler(new Vector3(0, 0, 88)) * Vector3.right * _power;
            }
            if(_curMoveSpeed != MoveSpeed) {
                ChangeLine();
                _curMoveSpeed = MoveSpeed;
            }
            // _dis1 holds the distance at the last change, so each 0.5 units farther from the ball
            // adds a point and each 0.5 closer removes one.
            _dis2 = Vector2.Distance(_curPoint, _ballPoint);
            if(_dis2 - _dis1 > 0.5f) {
                CreateLine();
                _dis1 = _dis2;
            }
            if(_dis2 - _dis1 < -0.5f) {
                RemovePoint();
                _dis1 = _dis2;
            }
            _startPoint = _curPoint;
        }
        //点击结束处理
        if(Input.GetMouseButtonUp(0)) {
            // Releasing over UI returns with _isFreezing still false and the aim points left in
            // place.
            if(CheckClickUIObj.CheckIsClickUIObj()) {
                return;
            }
            // Stays frozen after a shot; only the weak-release branch or the continue message
            // clears it.
            _isFreezing = true;
            // Resets the step so the next aim line starts again at the ball point.
            _lineStep = 0;
            ClearLine();
            if(_power > 13) {
                SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(0.3f, () => {
                    _rd.gravityScale = 1.1f;//为弧线加弹跳,提前1帧生成为了更好效果
                    _rd.AddTorque(Random.Range(100, 150));//旋转
                    _isShot = true;
                    if(GetComponent<BallDropItem>() != null) {//飞起道具
                        GetComponent<BallDropItem>().StartDropItem(transform, 15);
                    }
                    GetComponent<SpriteRenderer>().enabled = true;
                });
                MessageCenter.DispatchMessage("PlayerAnim", new MessageEntity("Shot"));
            }
            else {
                _isFreezing = false;
                _power = 10f;
                MessageCenter.DispatchMessage("PlayerAnim", new MessageEntity("Idle"));
            }
        }
    }

    void FixedUpdate() {
        if(_isShot) {
            //计算时间与下落距离
            GritySpeed.y = Gravity * (dTime += Time.fixedDeltaTime);
            //重力与飞行速度应用
            transform.position += (MoveSpeed + GritySpeed) * Time.fixedDeltaTime;
        }
    }

    void OnCollisionEnter2D(Collision2D col) {
        // The first collision ends scripted flight for good; the push uses an integer factor of 3,
        // 4 or 5.
        _isShot = false;
        _rd.AddForce(Vector2.right * _power * Random.Range(3, 6));
    }

    bool _isDestroy;
    bool _isScore;
    bool _isGetLetter;
    string _curLetterName;
    private void OnTriggerEnter2D(Collider2D col) {

        if(col.tag == "Wall" || col.tag == "Ground") {
            // Guards NextBall and destruction to run once, though wall and ground triggers can
            // repeat; the ground sound plays on every contact.
            if(!_isDestroy) {
                _isDestroy = true;
                NextBall();
                StartCoroutine(DestroyBall());
            }
            if(col.tag=="Ground") {
                Singleton<AudioManager>.Instance.PlayEffect(HitAE);
            }
        }
        if(col.tag == "CleanShot") {
            _cleanShotCount++;
            //空心球加一，加入字母
            if(_cleanShotCount == 2) {
                Debug.Log("-----------空心球------------");
                Singleton<AudioManager>.Instance.PlayEffect("欢呼声");
                MessageCenter.DispatchMessage("CleanShot", new MessageEntity(null, AddTimeIndex));
            }
        }
        // Counts one goal per ball; the letter is reported only if it was picked up before the
        // goal.
        if(col.gameObject.name == "GoalCol" && !_isScore) {
            if(_isGetLetter) {
                MessageCenter.DispatchMessage("GetLetter", new MessageEntity(_curLetterName));
            }
            Debug.Log("--------进球了---------");
            _isScore = true;
            MessageCenter.DispatchMessage("Score", null);

        }
        //捡取字母
        if(col.tag == "Letter") {
            // Only the first letter is taken; later letters are neither recorded nor destroyed.
            if(!_isGetLetter) {
                _isGetLetter = true;
                _curLetterName = col.gameObject.name;
                Destroy(col.gameObject);
            }
        }
    }

    //2.5秒后销毁
    IEnumerator DestroyBall() {
        gameObject.layer = LayerMask.NameToLayer("PrevBall");
        yield return new WaitForSeconds(2.5f);
        // Guards against the object having been destroyed during the wait.
        if(gameObject != null) {
            Destroy(gameObject);
        }
    }

    void NextBall() {
        MessageCenter.DispatchMessage("NextBall", null);
    }

    #region 辅助线
    Transform _container;//装辅助点的节点
    public Transform Container {
        get {
            // Looked up on first use and cached.
            if(_container == null) {
                _container = GameObject.Find("PointContainer").transform;
            }
            return _container;
        }
    }

    GameObject _line, _prevLine;//_prevLine上一个辅助点,保持间隔距离
    Vector3 _lineGravitySpeed;//每个辅助点的重力速度
    Vector3 _lineAngle;//辅助点与篮球的夹角
    float _lineGravity;//辅助点的重力加速度
    public float _clickAngle;
    int _lineStep;//辅助点的长度变量用到重力速度

    //生成辅助线
    void CreateLine(int num = 1) {
        for (int i = 0; i < num; i++) {
            _line = Instantiate(_preLine, Container);
            _line.transform.position = _ballPoint;
            //如果是第一个辅助点,就用一个临时变量来代替上一个辅助点
            if(_prevLine == null) {
                // The first point compares against itself, so it is always kept.
                _prevLine = _line;
            }
            _lineGravitySpeed.y = _lineGravity * 0.05f * _lineStep;
            // At step s a point sits at ball + (MoveSpeed + (0, -s)) · 0.1s with the default
            // gravity. With vy 6.5 its height is 0.1s(6.5 - s), which rises until about s = 3.25.
            // A lower point is destroyed without advancing _lineStep, so every later iteration is
            // rejected too.
            _line.transform.position += (MoveSpeed + _lineGravitySpeed) * 0.1f * _lineStep;
            //如果辅助点低于上一个辅助点，销毁这个辅助点
            if(_line.transform.position.y < _prevLine.transform.position.y) {
                Destroy(_line);
            }
            else {
                _prevLine = _line;
                _lineList.Add(_line);
                _lineStep++;
            }
        }
    }

    //改变辅助点位置
    void ChangeLine() {
        for (int i = 0; i < _lineList.Count; ++i) {
            GameObject go = _lineList[i];
            go.transform.position = _ballPoint;
            // Uses the list index as the step and skips the descent check that CreateLine applies.
            _lineGravitySpeed.y = _lineGravity * 0.05f * i;
            _lineList[i].transform.position += (MoveSpeed + _lineGravitySpeed) * 0.1f * i;
        }
    }

    float _dis1;
    float _dis2;
    //检测角度
    float CheckAngle(Vector2 pos) {
        // The first vector is simply +X.
        return Vector3.Angle((_ballPoint + new Vector2(10, 0) - _ballPoint).normalized, (pos - _ballPoint).normalized);
    }

    //移除辅助点
    void RemovePoint() {
        // Never removes below four points.
        if(_lineList.Count < 5)
            return;
        _lineStep -= 1;
        GameObject go = _lineList[_lineList.Count - 1];
        _lineList.Remove(_lineList[_lineList.Count - 1]);
        Destroy(go);
    }

    void ClearLine() {
        if(Container.childCount <= 0)
            return;
        // Destroy is deferred to the end of the frame, so childCount does not shrink during the
        // loop and every child is reached.
        for (int i = 0; i < Container.childCount; ++i) {
            Destroy(Container.GetChild(i).gameObject);
        }
        _lineList.Clear();
    }
    #endregion
}
