/*
 * Makes the camera trail the player: each LateUpdate it moves halfway toward the player's position
 * plus (0, 15, 15), because diff is subtracted.
 */
using UnityEngine;

public class CamController : MonoBehaviour
{
    public Transform player;    
    Transform m_Transform;
    [HideInInspector]
    public Vector3 diff;
    Vector3 targetPos;

    void Start()
    {
        m_Transform = GetComponent<Transform>();
        diff = new Vector3(0f, -15f, -15f);
    }

    void LateUpdate()
    {
        targetPos = player.position - diff;
        m_Transform.position = Vector3.Lerp(m_Transform.position, targetPos, 0.5f);
    }
}
