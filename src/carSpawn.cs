/*
 * Every five seconds, spawns a copy of spawnObject at spawnPoint as a child of this object, until
 * number reaches noOfInstances. The cars find their waypoints as the first four children of this
 * transform, so those must come before any spawned copies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class carSpawn : MonoBehaviour
{
    public GameObject[] spawnPoints;
    public GameObject spawnObject;
	public  static int number;

	public Transform spawnPoint;
	public int noOfInstances;
    WaitForSeconds wait = new WaitForSeconds(5);

    // Use this for initialization
    void Start()
    {
		number = 0;
        StartCoroutine(SpawnAgain());
    }

    IEnumerator SpawnAgain()
    {
	
			if (number < noOfInstances)
			{
				GameObject g = Instantiate(spawnObject, spawnPoint.position, spawnPoint.rotation);
				g.transform.SetParent(transform);
				number++;
			}
		
		yield return wait;
        // Each pass starts a new coroutine instead of looping. The check repeats every five
        // seconds even after the limit is reached.
        StartCoroutine(SpawnAgain());
    }
}
