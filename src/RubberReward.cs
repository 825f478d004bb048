/*
 * Keeps emission off on two particle systems until Init, which turns it on and punch-scales the
 * reward view, but only while this object is active; disabling it stops emission again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class RubberReward : MonoBehaviour
{
    public ParticleSystem part_1;
    public ParticleSystem part_2;
    public GameObject rewardView;

    private void Awake()
    {
        ParticleSystem.EmissionModule em_1 = part_1.emission;
        em_1.enabled = false;

        ParticleSystem.EmissionModule em_2 = part_2.emission;
        em_2.enabled = false;
    }

    public void Init()
    {
        // Unity will not start a coroutine on an inactive object, so Init does nothing then.
        if(gameObject.activeInHierarchy)
        StartCoroutine(PlayRewardEffects());
    }

    IEnumerator PlayRewardEffects()
    {
        // Particle settings changing
        ParticleSystem.EmissionModule em_1 = part_1.emission;
        em_1.enabled = true;
        ParticleSystem.EmissionModule em_2 = part_2.emission;
        em_2.enabled = true;
        // Punch of 200 on each axis over 1 second, vibrato 2, elasticity 0.2.
        rewardView.transform.DOPunchScale(Vector3.one * 200, 1, 2, .2f);
        yield break;
    }

    private void OnDisable()
    {
        
        ParticleSystem.EmissionModule em_1 = part_1.emission;
        ParticleSystem.EmissionModule em_2 = part_2.emission;
        em_1.enabled = false;
        em_2.enabled = false;

    }
}
