/*
 * A fire effect put out by particles from an object named "雾". On every collision frame the main
 * system's start alpha fades at 0.5 per second, so a full alpha of 1 needs about 2 seconds of
 * contact. Once alpha reaches zero the child system shrinks, and below size 0.5 it reports to
 * FoodHealthMouseManager two parents up and disables itself.
 */
using UnityEngine;

public class FoodHealthFire : MonoBehaviour
{
    ParticleSystem fire;
    ParticleSystem fire1;
    private void Start()
    {
        fire = GetComponent<ParticleSystem>();
        fire1 = transform.GetChild(0).GetComponent<ParticleSystem>();
    }

    private void OnParticleCollision(GameObject other)
    {
        if (other.name == "雾")
        {
            Color nowcolor = fire.startColor;
            nowcolor.a -= 0.5f * Time.deltaTime;
            fire.startColor = nowcolor;
            if (nowcolor.a <= 0)
            {
                fire1.startSize -= 1 * Time.deltaTime;
                if (fire1.startSize < 0.5f)
                {
                    transform.parent.parent.GetComponent<FoodHealthMouseManager>().AddFire();
                    this.gameObject.SetActive(false);
                }
            }
            // While alpha is not yet negative, hits grow the child system by 3 per second. Update
            // shrinks anything above size 1 at 1 per second, so the smoke puffs up during spraying
            // and settles once spraying stops.
            if (nowcolor.a >= 0)
            {
                Debug.Log("冒烟");
                fire1.startSize += 3 * Time.deltaTime;
            }
        }
    }
    private void Update()
    {
        if (fire1.startSize > 1)
        {
            fire1.startSize -= 1 * Time.deltaTime;
        }
    }
}
