/*
 * Every five seconds, spawns spawnObject as a child of the first spawn point until ten exist.
 * number is static, so every carSpawn2 shares the count and each Start resets it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class carSpawn2 : MonoBehaviour
{
    public GameObject[] spawnPoints;
    public GameObject spawnObject;
	public  static int number;
    WaitForSeconds wait = new WaitForSeconds(5);

    // Use this for initialization
    void Start()
    {
		number = 0;
        StartCoroutine(SpawnAgain());
    }

    IEnumerator SpawnAgain()
    {
		if (number < 10)
		{
			Instantiate(spawnObject, spawnPoints[0].transform);
			number++;
		}
		
		yield return wait;
        StartCoroutine(SpawnAgain());
    }
}
