using UnityEngine;

public class timer : MonoBehaviour
{
    /// <summary>
    /// Set by main when the round ends.
    /// </summary>
    public static bool over;
}
