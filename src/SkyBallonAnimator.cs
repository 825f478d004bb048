/*
 * Gives a balloon a random size from 0.6 to 1.0 and bobs it 0.2 units up and down endlessly.
 * OnFinish destroys it.
 */
using DG.Tweening;
using UnityEngine;

public class SkyBallonAnimator : MonoBehaviour {
    void Start(){
        gameObject.transform.GetChild(0).DOScale(Random.Range(0.6f, 1.0f), 0.1f);
        gameObject.transform.DOLocalMoveY(gameObject.transform.localPosition.y + 0.2f, 2.0f).SetLoops(-1, LoopType.Yoyo);
    }

    public void OnFinish(){
        Destroy(gameObject);
    }
}
