/*
 * Drives one computer opponent that wanders between random child points of randPoints using a
 * NavMeshAgent. Two eye transforms sweep back and forth, and their forward rays pick edible tagged
 * objects to steer toward. Objects that stay inside its trigger are sunk, destroyed and counted.
 * Each one counted grows the hole, raises the score, unlocks larger tags at score thresholds and
 * tells GameManager to re-rank the leaderboard.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class EnemyController : MonoBehaviour
{
    /// <summary>
    /// Both eye rays reach 20 units.
    /// </summary>
    float raycastLength = 20f;
    Rigidbody rb;

    public GameObject crown;

    NavMeshAgent agent;
    public Transform hole;
    public Transform randPoints;
    Transform m_Transform;
    /// <summary>
    /// One cached instance is reused by every yield in RotateEyes, so each one-degree eye step
    /// takes 0.1 s.
    /// </summary>
    private WaitForSeconds wait = new WaitForSeconds(0.1f);
    Vector3 scale;
    /// <summary>
    /// Set false by Hit and back to true three seconds later by EnableRayCast, so the agent keeps
    /// heading for a chosen target instead of retargeting every frame.
    /// </summary>
    bool canRayCast = true;
    Quaternion quaternion;
    Transform nameTransform;
    public TextMesh nameText;

    string extraSmall = "ExtraSmall";
    string small = "Small";
    string medium = "Medium";
    string large = "Large";
    string extraLarge = "ExtraLarge";
    string tree = "Tree";
    public ParticleSystem m_System;
    public int score;
    public Transform eyeLeft;
    public Transform eyeRight;

    Vector3 agentPos;
    bool once = true;
    bool canEatMedium;
    bool canEatLarge;
    bool canEatExtraLarge;
    /// <summary>
    /// Each counted object widens the hole by 0.2 in x and z and leaves its height unchanged.
    /// </summary>
    Vector3 scaleInc = new Vector3(0.2f, 0f, 0.2f);
    Vector3 holePos;

    void Start()
    {
        m_System = GetComponentInChildren<ParticleSystem>();
        rb = GetComponent<Rigidbody>();
        m_Transform = GetComponent<Transform>();
        // Holds a copy of the hole's scale, which ScaleUp increases and writes back.
        scale = hole.localScale;
        agent = GetComponent<NavMeshAgent>();
        nameTransform = nameText.GetComponent<Transform>();
        // The integer Random.Range excludes its upper bound, so any child index from 0 to
        // childCount - 1 can be picked.
        agentPos = randPoints.GetChild(Random.Range(0, randPoints.childCount)).position;
        StartCoroutine(RotateEyes());
    }

    /// <summary>
    /// Turns the eyes 20 degrees in opposite directions over about 2 s, turns them back over
    /// another 2 s, then starts a new run of itself so the sweep repeats.
    /// </summary>
    IEnumerator RotateEyes()
    {
        for (int i = 0; i < 20; i++)
        {
            eyeLeft.Rotate(0, 1, 0);
            eyeRight.Rotate(0, -1, 0);
            yield return wait;
        }
        for (int i = 0; i < 20; i++)
        {
            eyeLeft.Rotate(0, -1, 0);
            eyeRight.Rotate(0, 1, 0);
            yield return wait;
        }
        StartCoroutine(RotateEyes());
    }

    void Update()
    {
        // The destination is reapplied every frame, and a new random wander point is chosen once
        // the agent is within 1 unit of the current one.
        agent.SetDestination(agentPos);
        if (agent.remainingDistance < 1f)
        {
            agentPos = randPoints.GetChild(Random.Range(0, randPoints.childCount)).position;
        }
        if (canRayCast)
        {
            // The left eye is tested first, and the right eye is cast only when the left ray hits
            // nothing. The right eye reacts only to Small, Medium and Large, while the left eye
            // also takes Tree and ExtraLarge. A hit on a tag that is not yet unlocked leaves
            // canRayCast true, so casting goes on next frame.
            if (Physics.Raycast(eyeLeft.position, eyeLeft.forward, out RaycastHit hit, raycastLength))
            {
                if (hit.collider.CompareTag(tree))
                {
                    Hit(hit);
                }
                else if (hit.collider.CompareTag(small))
                {
                    Hit(hit);
                }
                else if (hit.collider.CompareTag(medium))
                {
                    if (canEatMedium)
                    {
                        Hit(hit);
                    }
                }
                else if (hit.collider.CompareTag(large))
                {
                    if (canEatLarge)
                    {
                        Hit(hit);
                    }
                }
                else if (hit.collider.CompareTag(extraLarge))
                {
                    if (canEatExtraLarge)
                    {
                        Hit(hit);
                    }
                }
            }
            else if (Physics.Raycast(eyeRight.position, eyeRight.forward, out hit, raycastLength))
            {
                if (hit.collider.CompareTag(small))
                {
                    Hit(hit);
                }
                else if (hit.collider.CompareTag(medium))
                {
                    if (canEatMedium)
                    {
                        Hit(hit);
                    }
                }
                else if (hit.collider.CompareTag(large))
                {
                    if (canEatLarge)
                    {
                        Hit(hit);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Redirects the agent to the hit object's current position and pauses raycasting. Update keeps
    /// that destination until the agent is within 1 unit of it or a later ray picks something else.
    /// </summary>
    void Hit(RaycastHit hit)
    {
        canRayCast = false;
        agentPos = hit.collider.transform.position;
        // Invoke finds the method by its name string, so renaming EnableRayCast breaks the
        // three-second re-enable.
        Invoke("EnableRayCast", 3f);
    }

    void EnableRayCast()
    {
        canRayCast = true;
    }

    /// <summary>
    /// Runs on every physics step while a collider stays in the trigger. ExtraSmall and Small
    /// objects always sink, while Medium, Large and ExtraLarge objects sink only after ScaleUp has
    /// unlocked them. Tree is not sunk here.
    /// </summary>
    void OnTriggerStay(Collider col)
    {
        if (col.CompareTag(small))
        {
            MoveDown(col.transform, 110f);
        }
        else if (col.CompareTag(extraSmall))
        {
            MoveDown(col.transform, 110f);
        }
        else if (col.CompareTag(medium))
        {
            if (canEatMedium)
            {
                MoveDown(col.transform, 110f);
            }
        }
        else if (col.CompareTag(large))
        {
            if (canEatLarge)
            {
                MoveDown(col.transform, 110f);
            }
        }
        else if (col.CompareTag(extraLarge))
        {
            if (canEatExtraLarge)
            {
                MoveDown(col.transform, 110f);
            }
        }
    }

    /// <summary>
    /// Lowers the object by 0.1 per call and destroys it once its y falls below target. For
    /// example, from y 110.25 with target 110 the object goes to 110.15, then 110.05, and is
    /// destroyed and counted on the third call at about 109.95.
    /// </summary>
    void MoveDown(Transform trans, float target)
    {
        Vector3 pos = trans.position;
        pos.y -= 0.1f;
        trans.position = pos;
        if (pos.y < target)
        {
            Destroy(trans.gameObject);
            ScaleUp();
        }
    }

    /// <summary>
    /// The thresholds are separate ifs, not else-ifs. At score 86, all three blocks run in order
    /// and the particle size ends at 20. The unlock flags are only ever set true.
    /// </summary>
    public void ScaleUp()
    {
        once = true;
        scale += scaleInc;
        hole.localScale = scale;
        score++;
        if (score > 35)
        {
            canEatMedium = true;
            var main = m_System.main;
            main.startSizeMultiplier = 10f;
        }
        if (score > 55)
        {
            canEatLarge = true;
            var main = m_System.main;
            main.startSizeMultiplier = 15f;
        }
        if (score > 85)
        {
            canEatExtraLarge = true;
            var main = m_System.main;
            main.startSizeMultiplier = 20f;
        }
        // This relies on GameManager.Start having set the static instance beforehand.
        GameManager.instance.ScoreAdded();
    }
}
