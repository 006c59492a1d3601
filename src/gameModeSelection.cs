/*
 * Drives the mode and level selection menu. Start hides the lock overlays of levels already
 * unlocked. slect receives a string code from a button, records progress under the "unlock"
 * PlayerPrefs key, and then either switches panels or loads the scene named by the level number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class gameModeSelection : MonoBehaviour {
	public GameObject selectionPanel;
	public GameObject freerunMainPanel;
	public GameObject lvlSlecPanel;
	public GameObject freerunBtn;
	public GameObject lvlSlecBtn;
	public GameObject[] unlock;
	public GameObject playBtn;
	public GameObject changeBtn;
	
	public static int unlockNum;
	bool toggle;

	private static Dictionary<string,int> av; 

	// Use this for initialization
	void Start () {
		// With a stored unlock of 3, overlays 0 and 1 are hidden. An unset key reads 0, so nothing
		// is hidden. unlock must hold at least stored minus one entries.
		for (int i = 0; i < PlayerPrefs.GetInt("unlock")-1; i++) {
			unlock[i].SetActive(false);
			
		}		
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	public void slect(string mode)
	{
		// Only level codes below 100 that exceed the stored value raise it, so codes 100 and 101
		// never count. For example, stored 2 and mode "5" store 5 and set unlockNum to 6. Convert
		// throws on a non-numeric mode.
		if (PlayerPrefs.GetInt("unlock") < Convert.ToInt32(mode) && Convert.ToInt32(mode) < 100) {
			unlockNum = Convert.ToInt32(mode) + 1;
			
			PlayerPrefs.SetInt("unlock",Convert.ToInt32(mode));
		}
		
		switch (mode) {
			  case "100":
			    selectionPanel.SetActive(false);
				freerunMainPanel.SetActive(true);
				playBtn.SetActive(true);
				changeBtn.SetActive(true);
			   	break;
			   case "101":
				freerunBtn.transform.localPosition = new Vector3(0, 414, 0);
				lvlSlecBtn.transform.localPosition = new Vector3(0, 271, 0);
				lvlSlecPanel.SetActive(true);
			   	break;
			   case "1":
			   	SceneManager.LoadScene("1",LoadSceneMode.Single);
			   	break;
				case "2":
			   	SceneManager.LoadScene("2",LoadSceneMode.Single);
			   	break;case "3":
			   	SceneManager.LoadScene("3",LoadSceneMode.Single);
			   	break;case "4":
			   	SceneManager.LoadScene("4",LoadSceneMode.Single);
			   	break;case "5":
			   	SceneManager.LoadScene("5",LoadSceneMode.Single);
			   	break;case "6":
			   	SceneManager.LoadScene("6",LoadSceneMode.Single);
			   	break;
				case "7":
			   	SceneManager.LoadScene("7",LoadSceneMode.Single);
			   	break;case "8":
			   	SceneManager.LoadScene("8",LoadSceneMode.Single);
			   	break;case "9":
			   	SceneManager.LoadScene("9",LoadSceneMode.Single);
			   	break;case "10":
			   	SceneManager.LoadScene("10",LoadSceneMode.Single);
			   	break;
			   default:
			   	break;
			}
	}
}
