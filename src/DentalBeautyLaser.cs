/*
 * Lets the player pick up and drag a laser tool. The first press sends its parent container down
 * to y −10 and moves the laser up one level so it stays on screen. Each press swaps the box
 * collider for the circle collider, loops the laser sound and plays the Shoot animation until
 * release restores Static and the box collider.
 */
using DG.Tweening;
using UnityEngine;
using DragonBones;

public class DentalBeautyLaser : MonoBehaviour
{
    UnityArmatureComponent DB;
    CircleCollider2D collider2d;
    BoxCollider2D boxcollider2d;
    bool _parentbool = true;



    // Start is called before the first frame update
    void Start()
    {
        DB = GetComponent<UnityArmatureComponent>();
        collider2d = GetComponent<CircleCollider2D>();
        boxcollider2d = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {

    }


    private void OnEnable()
    {
        Tips_Touch.Instance.ShowChildObjectClick(this.gameObject, 1.5f);
    }

    private void OnMouseDown()
    {
        if (_parentbool)
        {
            _parentbool = false;
            // The parent tween is started before reparenting, so it moves the old container and
            // not the laser.
            transform.parent.transform.DOMoveY(-10, 0.5f);
            transform.parent = transform.parent.parent.transform;
        }
        Debug.Log("拿起激光器");
        AudioManager.Instance.PlayEffect("激光", true);
        if (transform.Find("提示") != null)
        {
            Destroy(transform.Find("提示").gameObject);
        }
        boxcollider2d.enabled = false;
        // The circle collider is enabled only while the laser is held.
        collider2d.enabled = true;
        DB.animation.Play("Shoot", 0);

    }

    private void OnMouseDrag()
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0;
        transform.position = mousePos;   
    }

    private void OnMouseUp()
    {
        AudioManager.Instance.StopEffect("激光");
        Debug.Log("放开激光器");
        collider2d.enabled = false;
        DB.animation.Play("Static", 0);
        boxcollider2d.enabled = true;
    }

}
