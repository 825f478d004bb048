/*
 * Flies a plane across the sky. Half the time it is mirrored, and its child is scaled 0.3 to 0.7
 * and moves linearly from local x -12 to 12 over 14 to 17 seconds. The object is destroyed when
 * the move completes.
 */
using DG.Tweening;
using UnityEngine;

public class SkyPlaneController : MonoBehaviour {

    void Start(){
        if(Random.Range(0, 2) == 1){
            gameObject.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
        }
        gameObject.transform.GetChild(0).DOScale(Random.Range(0.3f, 0.7f), 0.1f);
        gameObject.transform.GetChild(0).localPosition = new Vector3(-12.0f, 0, 0);
        gameObject.transform.GetChild(0).DOLocalMoveX(12.0f, Random.Range(14.0f, 17.0f)).SetEase(Ease.Linear).OnComplete(OnFinish);
    }

    public void OnFinish(){
        Destroy(gameObject);
    }
}
