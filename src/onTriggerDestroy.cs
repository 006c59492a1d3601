/*
 * Holds per-object settings: the player or enemy type and links to the controllers. negative and
 * inc are static counters shared by every instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class onTriggerDestroy : MonoBehaviour {
	public int asd;
	public Text target ;
	public static int negative = 0;
	public PlayerController playerController;
	public EnemyController enemyController;
	public enum PlayerType
	{
		player,enemy
	}
	public PlayerType type;

	string aboveGround = "aboveGround";
	string cars = "cars";

	string small = "Small";
	string medium = "Medium";
	string large = "Large";
	
	void Start () {
		
		}

	public static int inc = 1;
}
