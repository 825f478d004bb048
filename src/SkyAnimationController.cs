/*
 * Spawns random sky decorations above the camera. A coroutine checks once a second whether the
 * next spawn time has passed. If it has, it instantiates one prefab from spawnObjects, avoiding an
 * immediate repeat, as a child above the camera's view, then schedules the next spawn 15 to 30
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkyAnimationController : MonoBehaviour {

    Camera mainCam;

    float _nextSpawnTimeslot;
    public List<GameObject> spawnObjects = new List<GameObject>();
    int _lastRandom = -1;
    // Use this for initialization
    void Start () {
        mainCam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        _nextSpawnTimeslot = GetNextTimeslot();
        StartCoroutine(Loop());
    }

    IEnumerator Loop()
    {
        WaitForSeconds loopInterval = new WaitForSeconds(1.0f);
        while (true)
        {
            if(Time.time >= _nextSpawnTimeslot){
                var camY = mainCam.transform.position.y;
                // determine which
                var randomIndex = NextIndex();
                if(randomIndex >= 0 && randomIndex < spawnObjects.Count){
                    var go = Instantiate(spawnObjects[randomIndex]);
                    go.transform.SetParent(transform);
                    // Example: a camera at y 20 with orthographicSize 5 and a roll of 3 gives
                    // local y 28. The integer Random.Range(1,5) yields 1 to 4.
                    go.transform.localPosition = new Vector3(0, camY + (mainCam.orthographicSize + Random.Range(1,5)), 0);
                }

                _nextSpawnTimeslot = GetNextTimeslot();
            }

            yield return loopInterval;
        }
    }

    int NextIndex(){
        var nextRandom = 0;
        do {
            nextRandom = Random.Range(0, spawnObjects.Count);
        } while(nextRandom == _lastRandom && spawnObjects.Count > 1);
        _lastRandom = nextRandom;

        return nextRandom;
    }

    float GetNextTimeslot(){
        return Time.time + Random.Range(15.0f, 30.0f);
    }
}
