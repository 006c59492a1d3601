/*
 * Runs the gameplay scene's state and UI. Start resets counters, restores the saved color and best
 * score, and starts play immediately when the menu panel is hidden or after a retry. Update ends
 * the round when no aboveGround objects remain or percent reaches 100. play switches panels,
 * pauses and reloads scenes by string code. change saves and applies a color choice.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class main : MonoBehaviour {

	public main again;
	public GameObject pauseBtn;
	public GameObject pausePanel;
	public GameObject controlPanel;
	public GameObject controller;
	
	public GameObject changePanel;
	public Text changeTxt;	
	public Material playerColor;
	public Color[] player;
	public GameObject[] Check;
	public Text highScore;
	
	public GameObject mainPanel;
	public bool once;
	public static bool isPaused;
	public onTriggerDestroy on;
	public Text target ;
	public Text percentage;
	public int percent;
	public int totalTarget;

	public Image fillArea;
	public float fill;
	public static bool startPlay = false;
	static bool retry;
	
	// Use this for initialization
	void Start () {
		blackHoleGameplay.eaten = 0;
		isPaused = false;
		once = false;
		// When the main panel is already hidden, or the scene was reloaded by retry, play starts
		// at once without waiting for the button.
		if (!mainPanel.active || retry) {
			retry = false;
			Debug.Log("playing");
			play ("play");
		} else
			startPlay = false;
			
		disall ();

		// One saved index picks both the checkmark and the color, so it must be valid in both
		// Check and player. An unset key gives 0.
		Check [PlayerPrefs.GetInt ("characterColor")].SetActive (true);
		playerColor.color = player [PlayerPrefs.GetInt ("characterColor")];
		
		highScore.text = "Best "+PlayerPrefs.GetFloat("highScore").ToString();
		GameObject[] aboveGround = GameObject.FindGameObjectsWithTag ("aboveGround");
		// totalTarget is counted once here, while Update re-queries every frame to detect when
		// none remain.
		totalTarget = aboveGround.Length;

	}
	
	// Update is called once per frame
	void Update () {
		GameObject[] aboveGround = GameObject.FindGameObjectsWithTag ("aboveGround");
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
		// Once this holds, every frame clears startPlay and sets timer.over.
		if (aboveGround.Length == 0 || percent>=100) {
			startPlay = false;
			timer.over = true;
		}
		
	}
	
	public void play(string f)
	{
		switch(f){
			
			  case "play":
			   	startPlay=true;
				mainPanel.SetActive(false);
				pauseBtn.SetActive(true);
				
			   	break;
			   case "menu":
			   	controlPanel.SetActive(true);
				SceneManager.LoadScene("mainGamePlay",LoadSceneMode.Single);
			   	break;
			   case "retry":
			   	// LoadScene completes on a later frame, so again.play runs on the object that
			   	// exists before the reload; retry makes the reloaded scene's Start play.
			   	retry = true;
			   	SceneManager.LoadScene("mainGamePlay",LoadSceneMode.Single);
					
					again.play("play");
				break;
				// once records whether the color panel is open. The button reads Ok while the
				// panel is open and Change Color once it closes.
				case "change":
					if(!once)
					{
					 	changePanel.SetActive(true);
						changeTxt.text = "Ok";
						once = true;
					}
					else
					{ 
					 	changePanel.SetActive(false);
						changeTxt.text = "Change Color";
						once = false;
					}
			   	break;
				case "pause":
			   	pausePanel.SetActive(true);
				pauseBtn.SetActive(false);
				controller.SetActive(true);
				// isPaused is static, and Start sets it back to false on every scene load.
				isPaused = true;
			   	break;
				case "cancel":
			   	pausePanel.SetActive(false);
				pauseBtn.SetActive(true);
				controller.SetActive(false);
				isPaused = false;
			   	break;
			   default:
			   	break;
			}
		}

		public void change(int i)
		{
		// Cases 0 to 7 do the same thing with their own index. Any other value leaves the choice
		// unchanged.
		switch(i){
			  case 0:
				disall();
				Check[i].SetActive(true);
				PlayerPrefs.SetInt("characterColor",i);
			   	playerColor.color = player[i];
			   break;
			   case 1:
			   	disall();
				Check[i].SetActive(true);
				PlayerPrefs.SetInt("characterColor",i);
				playerColor.color = player[i];
			   	break;
				case 2:
			   	disall();
				Check[i].SetActive(true);
				PlayerPrefs.SetInt("characterColor",i);
				playerColor.color = player[i];
			   	break;
				case 3:
			   	disall();
				Check[i].SetActive(true);
				PlayerPrefs.SetInt("characterColor",i);
				playerColor.color = player[i];
			   	break;
				case 4:
			   	disall();
				Check[i].SetActive(true);
				PlayerPrefs.SetInt("characterColor",i);
				playerColor.color = player[i];
			   	break;
				
				case 5:
			   	disall();
				Check[i].SetActive(true);
				PlayerPrefs.SetInt("characterColor",i);
				playerColor.color = player[i];
			   	break;
				
				case 6:
			   	disall();
				Check[i].SetActive(true);
				PlayerPrefs.SetInt("characterColor",i);
				playerColor.color = player[i];
			   	break;
				
				case 7:
			   	disall();
				Check[i].SetActive(true);
				PlayerPrefs.SetInt("characterColor",i);
				playerColor.color = player[i];
			   	break;
			   default:
			   	break;
			}
		}
		
		public void disall()
		{
			// Clears every checkmark so that only the one set next remains visible.
			foreach(GameObject g in Check)
			{
				g.SetActive(false);
			}
		}
}
