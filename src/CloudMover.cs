using UnityEngine;
using DG.Tweening;

public class CloudMover : MonoBehaviour {

    public BoxCollider start;

	void Start () {
        ResetPosition();
	}

    /// <summary>
    /// Places the cloud at a random point inside the start box, drifts it 40 units right over 60 to
    /// 80 seconds, then repeats.
    /// </summary>
    private void ResetPosition()
    {
        float posX = start.transform.position.x;
        float posY = start.transform.position.y;
        float offsetY = start.bounds.size.y / 2;
        float offsetX = start.bounds.size.x / 2;

        posX = Random.Range(posX - offsetX, posX + offsetX);
        posY = Random.Range(posY - offsetY, posY + offsetY);

        transform.position = new Vector3(posX, posY, 0);
        // The int overload of Random.Range is used here, so the duration is a whole number of
        // seconds from 60 to 79.
        Tweener t = transform.DOMoveX(posX + 40, Random.Range(60, 80));
        t.OnComplete(ResetPosition);
        t.SetEase(Ease.Linear);
    }
}
