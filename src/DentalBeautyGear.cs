/*
 * Turns a gear by dragging: the gear rotates to face the pointer. Only turns that shrink the
 * absolute z component of its rotation quaternion add to a progress value. That value moves the
 * mask and scrubs the Rotate animation of the chosen upper and lower brace. The brace pair is
 * chosen by an OnOrthopaedic message that carries the brace's name. When progress reaches 0.95 it
 * snaps to 1, the effect and sound play, LevelManager.Levebool is cleared, and the game-over
 * animation is requested two seconds later.
 */
using DG.Tweening;
using UnityEngine;
using DragonBones;

public class DentalBeautyGear : Common_Item
{
    public float Rotationspeed = 10;
    [SerializeField]
    private GameObject[] _orthopaedic1;
    [SerializeField]
    private GameObject[] _orthopaedic2;
    [SerializeField]
    private GameObject[] _orthopaedic3;

    private UnityArmatureComponent _ortDBup, _ortDBdown;

    private float _schedule;

    [SerializeField]
    private ParticleSystem _texiao;

    // Start is called before the first frame update
    void Start()
    {
       
    }

    private void OnEnable()
    {
        MessageCenter.AddMsgListener("OnOrthopaedic", OnOrthopaedic);

        Tips_Touch.Instance.Show(transform.position, MoveType.rotateRight);
    }

    private void OnMouseDown()
    {
        Tips_Touch.Instance.Close();
    }

    private void OnOrthopaedic(MessageEntity msgEntity)
    {
        Debug.Log(msgEntity.Value[0]);
        // Names other than these three leave the previously chosen armatures unchanged.
        switch ((string)msgEntity.Value[0])
        {
            case "矫正器1":
                _ortDBup = _orthopaedic1[0].GetComponent<UnityArmatureComponent>();
                _ortDBdown = _orthopaedic1[1].GetComponent<UnityArmatureComponent>();
                break;
            case "矫正器2":
                _ortDBup = _orthopaedic2[0].GetComponent<UnityArmatureComponent>();
                _ortDBdown = _orthopaedic2[1].GetComponent<UnityArmatureComponent>();
                break;
            case "矫正器3":
                _ortDBup = _orthopaedic3[0].GetComponent<UnityArmatureComponent>();
                _ortDBdown = _orthopaedic3[1].GetComponent<UnityArmatureComponent>();
                break;
        }
    }


    private void OnMouseDrag()
    {
        Debug.Log("转动齿轮");
        // t is a quaternion component, not an angle. For a z-only rotation it equals sin(θ/2), so
        // |t| goes from 0 at 0° to 1 at 180°.
        float t = Mathf.Abs(transform.localRotation.z);
        Vector2 mouse_pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 dir = mouse_pos - (Vector2)transform.position;
        // Acos of x over length gives 0–180°, and the sign of y extends this to −180–180°, so the
        // gear points at the pointer.
        float a = Mathf.Acos(dir.x / dir.magnitude);
        float angle = a * 180 / Mathf.PI;
        angle = (dir.y < 0) ? -angle : angle;

        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));

        // temp is positive only when the new rotation is nearer 0° than the last one. For example,
        // going from 90° (|z|≈0.707) to 60° (|z|=0.5) gives temp≈0.207, which is then scaled by
        // deltaTime and Rotationspeed.
        float temp = t - Mathf.Abs(transform.localRotation.z);

        if (temp > 0 && _schedule <= 0.95f)
        {
            _schedule += temp * Time.deltaTime * Rotationspeed;

             MaskManager.Instance.MaskMove(_schedule);
            if (_schedule >= 0.95f)
            {
                // Snapping to 1 completes both animations and, through the ≤ 0.95 check, stops any
                // further progress.
                _schedule = 1;
                _texiao.Play();
                AudioManager.Instance.PlayEffect("闪亮2",false);
                Debug.Log("牙齿矫正成功");
                LevelManager.Levebool = false;
                SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(2f, () =>
                {
                    MessageCenter.DispatchMessage("PLAY_GAMEOVER_ANIM", new MessageEntity("美容游戏", new object[] { }));

                });
            }
                // Both armature fields are only assigned in OnOrthopaedic, so that message must
                // arrive before any progress is made here.
                _ortDBup.animation.GotoAndStopByProgress("Rotate", _schedule);
                _ortDBdown.animation.GotoAndStopByProgress("Rotate", _schedule);
        }
       
    }

    private void OnDestroy()
    {
        MessageCenter.RemoveMsgListener("OnOrthopaedic", OnOrthopaedic);
    }

}
