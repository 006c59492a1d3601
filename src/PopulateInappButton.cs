using UnityEngine;
using UnityEngine.UI;

public class PopulateInappButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Needs an object tagged "Purchaser" that handles showButton.
		GameObject.FindWithTag ("Purchaser").SendMessage ("showButton");
	}
}
