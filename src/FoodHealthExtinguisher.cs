/*
 * Lets the player drag an extinguisher around the screen while its child particle system sprays,
 * with a looping effect sound from press to release. Until the first press, Update rocks the
 * object briefly about its z axis every 100 frames.
 */
using UnityEngine;

public class FoodHealthExtinguisher : MonoBehaviour
{
    /// <summary>
    /// Taken from the first child in Start, so the mouse handlers need that child to hold a
    /// ParticleSystem.
    /// </summary>
    private ParticleSystem spray;
    private float _angle;
    private float _time;
    public float _speed = 200;
    private bool _swaying = true;
    void Start()
    {
        spray = transform.GetChild(0).GetComponent<ParticleSystem>();
    }
    private void OnEnable()
    {
        
    }
    private void OnMouseDown()
    {
        // Nothing in this class sets this back to true, so the rocking stops for good after the
        // first press.
        _swaying = false;
        Debug.Log("开启灭火器");
        Singleton<AudioManager>.Instance.PlayEffect("灭火",true);
    }
    private void OnMouseDrag()
    {
        spray.Play();
        // A z of 30 places the object 30 world units in front of the camera.
        Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 30);
        transform.position =Camera.main.ScreenToWorldPoint(mousePosition);
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }
    private void OnMouseUp()
    {
        spray.Stop();
        Debug.Log("停止灭火器");
        Singleton<AudioManager>.Instance.StopEffect("灭火");
    }
    void Update()
    {
        if (_swaying)
        {
            // Counts frames, not seconds, so how long the rocking lasts depends on frame rate.
            _time ++;
            if (_time >= 70)
            {
                // The direction flips after the ±8 degree bound is crossed, so the angle can
                // overshoot by one step; at 200 degrees per second and 60 fps a step is about 3.3
                // degrees.
                if (_angle <= -8)
                {
                    _speed *= -1;
                }
                if (_angle >= 8)
                {
                    _speed *= -1;
                }
                _angle += Time.deltaTime * _speed;
                transform.rotation = Quaternion.Euler(new Vector3(0, 0, _angle));
                if (_time>=100)
                {
                    // Frames 70 to 99 rock the object, and then it snaps upright; _angle is not
                    // reset, so the next burst starts from where this one stopped.
                    _time = 0;
                    transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                }
            }
        }
    }
}
