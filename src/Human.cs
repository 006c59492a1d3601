/*
 * Moves the object around a loop of waypoints: the first four children of its parent. Each frame
 * it faces the current target and advances speed units per second.
 */
using UnityEngine;

public class Human : MonoBehaviour {

public float speed;
	Transform m_Transform;
	Transform parent;
	int noOfPoints;
	int i=1;
	
    // Use this for initialization
    void Start()
    {
		i = 1;
        m_Transform = GetComponent<Transform>();
		parent = transform.parent;
		noOfPoints = 4;
	}
	
    // Update is called once per frame
    void Update()
    {
		// Exact equality works because MoveTowards lands on the target once it is within one step.
		// The parent needs at least four children, and child 0 is reached only after the wrap,
		// since i starts at 1.
		if(m_Transform.position == parent.GetChild(i).position)
			i++;
		if(i>=noOfPoints)
			i=0;
		
		m_Transform.LookAt(parent.GetChild(i));
			
		float step = speed * Time.deltaTime;    
			m_Transform.position = Vector3.MoveTowards(m_Transform.position,parent.GetChild(i).position, step);
			
	}
    
}
