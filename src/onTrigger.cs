/*
 * Pushes rigidbody g upward each physics step. Objects tagged aboveGround or cars receive a
 * Rigidbody while inside its trigger and lose it on exit. envNumber tracks how many aboveGround
 * objects exist each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class onTrigger : MonoBehaviour {
	public Rigidbody g;
	public int envNumber;

	public float gr = 0.099f;

	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
		GameObject[] aboveGround = GameObject.FindGameObjectsWithTag ("aboveGround");
		envNumber = aboveGround.Length;

		}
	void FixedUpdate ()
 	{	
       		// Runs in FixedUpdate, so gr is added once per physics step regardless of frame rate.
       		g.AddForce (0, gr, 0);
  	}	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "aboveGround" || other.tag == "cars")
		{
			if(other.GetComponent<Rigidbody>() == null)
				other.gameObject.AddComponent(typeof(Rigidbody));
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.tag == "aboveGround" || other.tag == "cars")
		{
	  		if(other.GetComponent<Rigidbody>() != null)
				Destroy(other.GetComponent<Rigidbody>());
		}
	}
}
