/*
 * Drives the car through carSpawn1's spawnPoints in order, wrapping to index 0 after the last. The
 * spawner is taken from GameManager on start.
 */
using UnityEngine;

public class car1 : MonoBehaviour {

public carSpawn1 sp;
public float speed;
	Transform m_Transform;
	int i=1;
	
    // Use this for initialization
    void Start()
    {
		m_Transform = GetComponent<Transform>();
		i = 1;
		sp = GameManager.instance.sp1;
		
    }
	
    // Update is called once per frame
    void Update()
    {
		if(m_Transform.position == sp.spawnPoints[i].transform.position)
			i++;
		// Needs at least two spawn points, because i starts at 1 and the line above reads it
		// before this wrap.
		if(i>=sp.spawnPoints.Length)
			i=0;
		
		m_Transform.LookAt(sp.spawnPoints[i].transform);
			
		float step = speed * Time.deltaTime;   
			m_Transform.position = Vector3.MoveTowards(m_Transform.position,sp.spawnPoints[i].transform.position, step);
	}

}
