using DG.Tweening;
using UnityEngine;

public class MaskManager : Singleton<MaskManager>
{
    Tweener _tweener;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void MaskMove(float v)
    {
        // Values of 10 or more are ignored.
        if (v < 10)
        {
            Vector2 masklocalPos = transform.localPosition;

            // Mask x is three times the progress, e.g. 0.95 gives 2.85, which tweens over 0.6 s;
            // values up to about 0.27 give x ≤ 0.8 and are set at once.
            masklocalPos.x = v * 3;

            if (masklocalPos.x <= 0.8f)
            {
                transform.localPosition = masklocalPos;
            }
            else
                _tweener = transform.DOLocalMove(masklocalPos, 0.6f);
        }
    }

    public void Destroy()
    {
        Destroy(transform.parent.gameObject);
    }
}
