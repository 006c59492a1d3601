/*
 * Holds a shared eaten counter, which main resets to zero at scene start.
 */
using UnityEngine;
using UnityEngine.UI;

public class blackHoleGameplay : MonoBehaviour {
	public static int eaten=0;
}
