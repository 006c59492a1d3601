/*
 * Loops the car through carSpawn2's spawn points, stepping speed units per second and wrapping
 * past the last point to index 0. The spawner comes from GameManager, and startYPos records the
 * starting height.
 */
using UnityEngine;

public class car2 : MonoBehaviour {

Transform m_Transform;
public carSpawn2 sp;
public float speed;
	float startYPos;
	int i=1;
	
    // Use this for initialization
    void Start()
    {
		m_Transform = GetComponent<Transform>();
		i = 1;
		startYPos = transform.position.y;
		sp = GameManager.instance.sp2;
		
    }
	
    // Update is called once per frame
    void Update()
    {
		// Equality holds because MoveTowards returns the target exactly once it is within one
		// step.
		if(m_Transform.position == sp.spawnPoints[i].transform.position)
			i++;
		if(i>=sp.spawnPoints.Length)
			i=0;
		
		m_Transform.LookAt(sp.spawnPoints[i].transform);
			
		float step = speed * Time.deltaTime;   
			m_Transform.position = Vector3.MoveTowards(m_Transform.position,sp.spawnPoints[i].transform.position, step);
			
	}
	
}
