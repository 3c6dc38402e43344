/*
 * Turns the gear to point at the pointer while it is dragged. Each clockwise step slides both
 * replacement teeth diagonally toward their local origin. When a tooth gets close enough, it snaps
 * to the origin and sends one progress message. The mask follows each tooth's distance from the
 * origin.
 */
using UnityEngine;

public class DentalGamesGear : Common_Item
{
    [SerializeField]
    private GameObject[] niceteeth;
    void OnEnable()
    {
        Tips_Touch.Instance.Show(transform.position, MoveType.rotateRight);

    }
    void OnMouseDown()
    {
        Debug.Log("转动齿轮");
        Tips_Touch.Instance.Close();
    }
    void OnMouseDrag()
    {
        float _rotateRightBefore = transform.localRotation.z;

        Vector2 _mousePostion = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 _dir = _mousePostion - (Vector2)transform.position;
        float _dot = _dir.x / _dir.magnitude;
        // Acos gives 0 to 180 degrees, and the sign of y extends that to -180 to 180. A pointer
        // straight below gives dir (0, -1), dot 0, 90 degrees, and then -90.
        float _theat = Mathf.Acos(_dot);
        float _theat2 = _theat * 180 / Mathf.PI;
        _theat2 = _dir.y < 0 ? -_theat2 : _theat2;
        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, _theat2));
        // This compares quaternion z parts, which range from -1 to 1, not angles. Crossing from
        // 179 to -179 degrees changes z by about -2, so the -1.8 bound keeps that wrap-around jump
        // from counting as a turn.
        float _rotateRight = transform.localRotation.z - _rotateRightBefore;

        //负顺转，正逆转
        if (_rotateRight < 0 && _rotateRight > -1.8f)//换牙齿
        {
            _rotateRight = Mathf.Abs(_rotateRight);
            
            // A tooth that has snapped to x 0 is skipped, and steps of 0.5 or more are ignored.
            if (niceteeth[0].transform.localPosition.x != 0 && _rotateRight < 0.5f)
            {
                niceteeth[0].transform.localPosition -= new Vector3(_rotateRight, _rotateRight, 0) * Time.deltaTime;
                ///遮罩在牙齿前层
                Singleton<MaskManager>.Instance.MaskMove(1 - niceteeth[0].transform.localPosition.x*3+0.15f);
                // Snapping to zero makes the != 0 check skip this tooth afterwards, so it reports
                // only once.
                if (niceteeth[0].transform.localPosition.x <= 0.05f)
                {
                    MessageCenter.DispatchMessage("OnAddToothFill", null);
                    niceteeth[0].transform.localPosition = Vector3.zero;
                }

            }
            if (niceteeth[1].transform.localPosition.x != 0 && _rotateRight < 0.5f)
            {
                niceteeth[1].transform.localPosition -= new Vector3(_rotateRight, _rotateRight, 0) * Time.deltaTime;
                ///遮罩在牙齿前层
                Singleton<MaskManager>.Instance.MaskMove(1 - niceteeth[1].transform.localPosition.x * 3 + 0.15f);
                if (niceteeth[1].transform.localPosition.x <= 0.05f)
                {
                    MessageCenter.DispatchMessage("OnAddToothFill", null);
                    niceteeth[1].transform.localPosition = Vector3.zero;
                }

            }
        }

    }
}
