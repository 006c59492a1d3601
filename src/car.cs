/*
 * Follows the same four-waypoint loop under its parent as Human. On start it also takes the
 * carSpawn reference from GameManager.
 */
using UnityEngine;

public class car : MonoBehaviour {

public carSpawn sp;
public float speed;
	Transform m_Transform;
	int noOfPoints;
	Transform parent;
	int i=1;
	
    // Use this for initialization
    void Start()
    {
		i = 1;
		sp = GameManager.instance.sp;
        m_Transform = GetComponent<Transform>();
		parent = transform.parent;
		noOfPoints = 4;
	}
	
    // Update is called once per frame
    void Update()
    {
		// Equality holds because MoveTowards returns the target exactly once it is within one
		// step. At least four children are required under the parent.
		if(m_Transform.position == parent.GetChild(i).position)
			i++;
		if(i>=noOfPoints)
			i=0;
		
		m_Transform.LookAt(parent.GetChild(i));
			
		float step = speed * Time.deltaTime;    
			m_Transform.position = Vector3.MoveTowards(m_Transform.position,parent.GetChild(i).position, step);
			
	}

}
