using UnityEngine;

public class crosspromostart : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// Shows the cross-promo ad once, when this object starts.
		crosspromo adme = new crosspromo();
		adme.DisplayAds();
	}
	
}
