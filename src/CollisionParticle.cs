/*
 * Hides a sprite until a Brush-tagged object first hits it, then shows it, pushes it away, fades
 * it and destroys it, counting one damage hit.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class CollisionParticle : MonoBehaviour
{

    Rigidbody2D body;
    SpriteRenderer sprite;

    private void Start()
    {
        sprite = this.GetComponent<SpriteRenderer>();
        body = GetComponent<Rigidbody2D>();
        sprite.enabled = false;
    }
    

    private void OnCollisionEnter2D(Collision2D coll)
    {
        // Checking sprite.enabled makes each particle count only once.
        if(coll.gameObject.tag=="Brush" && !sprite.enabled)
        {
            sprite.enabled = true;
            body.AddForce(coll.contacts[0].normal*UnityEngine.Random.Range(2f,4f));
            sprite.DOFade(0, 1f).OnComplete(Kill).SetDelay(2);
            ParticlePool.damageCount++;
            
        }
    }

    void Kill()
    {
        Destroy(gameObject);
    }
}
