/*
 * Counts stains wiped by a brush. Each trigger with a Stain-tagged object hides that object and
 * decrements stainCount. At zero, the sprite's material fades in from transparent; it is then
 * hidden if hiddenOnOver is set, and a FINISH_STEP message is sent.
 */
using UnityEngine;

public class HandlerCollider : MonoBehaviour
{
    public int stainCount;
    public SpriteRenderer sr;
    bool brushOver;

    public string postFinished = string.Empty;


    public bool hiddenOnOver = true;

    // Start is called before the first frame update
    void Start()
    {
        sr.material.color = new Color(1, 1, 1, 0);
        Tips_Touch.Instance.ShowClick(transform.position + Vector3.up);
    }

    // Update is called once per frame
    void Update()
    {
        if (brushOver)
        {
            Color c = sr.material.color;
            // Alpha rises by deltaTime, so going from 0 to fully opaque takes about one second.
            c.a += Time.deltaTime;
            sr.material.color = c;
            if (c.a >= 1)
            {
                brushOver = false;
                if (hiddenOnOver)
                    sr.gameObject.SetActive(false);
                MessageCenter.DispatchMessage("FINISH_STEP", new MessageEntity("Lv3TuNiuYou"));
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Stain")
        {
            stainCount--;
            collision.gameObject.SetActive(false);
            Tips_Touch.Instance.Close();
            // Using ≤ 0 means a stainCount starting at 0 finishes on the first stain touched.
            if (stainCount <= 0)
            {
                brushOver = true;
            }
        }
    }

}
