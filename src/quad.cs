/*
 * Each frame sets _Cutoff to level time modulo 10, divided by 10.1. At 25 seconds this gives
 * 5/10.1, about 0.495.
 */
using UnityEngine;

public class quad : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
		float cutoff = Time.timeSinceLevelLoad % 10f / 10.1f;
		gameObject.GetComponent<Renderer>().material.SetFloat("_Cutoff", cutoff);
	}
}
