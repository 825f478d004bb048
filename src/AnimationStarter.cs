/*
 * Restarts a DOTween animation forever, waiting a random delay between delayFrom and delayTo
 * seconds before each restart, and stops once the animation reference is missing.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class AnimationStarter : MonoBehaviour
{
	public DOTweenAnimation doAnimation;
	public float delayFrom = 0;
	public float delayTo = 1f;
	private float random = 0;

	private void Start()
	{
		StartCoroutine(Trigger());
	}

	IEnumerator Trigger()
	{
		while (true)
		{
			if (doAnimation)
			{
				random = Random.Range(delayFrom, delayTo);

				yield return new WaitForSeconds(random);

				doAnimation.DORestart();
			}
			else break;
		}
	}
}
