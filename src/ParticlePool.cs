/*
 * Spawns 125 clones at random points around this object, then polls the static damage count that
 * CollisionParticle hits raise, calling OnPoolEmpty once more than three quarters are hit. Init
 * resets the count before spawning, and CleanUp stops polling and destroys every child.
 */
using UnityEngine;
using System.Collections;

public class ParticlePool : MonoBehaviour
{

    public GameObject clone;
    const int PARTICLE_COUNT = 125;
    public System.Action OnPoolEmpty;
    public static int damageCount=0;

    private void Start()
    {
        
    }

    public void Init()
    {
        damageCount = 0;
        for(int i=0;i<PARTICLE_COUNT;i++)
        {
            GameObject p_clone = Instantiate(clone);
            p_clone.transform.SetParent(transform);
            p_clone.transform.localScale *= UnityEngine.Random.Range(1f, 2f);
            Vector2 random = UnityEngine.Random.insideUnitCircle;
            p_clone.transform.localPosition = new Vector3(random.x * 290, random.y * 290, 0f);
        }

        StartCoroutine(CheckForCompletion());

    }

    public void CleanUp()
    {
        StopAllCoroutines();
        foreach(Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }

    private IEnumerator CheckForCompletion()
    {
        var delay = new WaitForSeconds(.5f);
        while (true)
        {
            // With 125 particles, the ratio first passes 0.75 at the 94th hit (94/125 = 0.752),
            // because 93/125 = 0.744.
            if ((damageCount/(float)PARTICLE_COUNT)>0.75f)
            {
                OnPoolEmpty();
                yield break;
            }
            yield return delay;
        }
    }

}
