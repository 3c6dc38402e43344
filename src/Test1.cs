/*
 * Moves a Rigidbody2D toward the targct object at 3 units per second along its forward axis, and
 * tilts that heading by an angle that shrinks as the distance closes. Clicking the object
 * dispatches a Click message that carries its name.
 */
using UnityEngine;

public class Test1 : MonoBehaviour
{
    Rigidbody2D rb;
    float targctStarDis;
    public GameObject targct;
    void OnMouseDown()
    {
        MessageCenter.DispatchMessage("Click", new MessageEntity("test1", new object[] { gameObject.name }));
    }

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        targctStarDis = Vector3.Distance(transform.position, targct.transform.position);
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(targct.transform.position);

        var currentDis = Vector3.Distance(transform.position, targct.transform.position);

        // At the starting distance the extra pitch is -75 degrees, at half that distance it is
        // -37.5, and on arrival it is 0.
        var xIndex = currentDis / targctStarDis * -75;

        transform.rotation *= Quaternion.Euler(xIndex, 0, 0);
        rb.MovePosition(transform.position + transform.forward * Time.deltaTime * 3);
    }
}
