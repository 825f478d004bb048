/*
 * Mirrors a UFO half the time and drops it 4 units in 0.1 s on start. OnFinish destroys it.
 */
using DG.Tweening;
using UnityEngine;

public class SkyUfoAnimator : MonoBehaviour {
	
	void Start(){
		if(Random.Range(0, 2) == 1){
            gameObject.transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
        }
		gameObject.transform.DOLocalMoveY(gameObject.transform.localPosition.y - 4.0f, 0.1f);
	}

	public void OnFinish(){
        Destroy(gameObject);
    }
}
