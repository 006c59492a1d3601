using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public GameObject crown;

    public Transform hole;
    public float speed;
    Transform m_Transform;
    Vector3 scale;
    public TextMesh nameText;

    string extraSmall = "ExtraSmall";
    string small = "Small";
    string medium = "Medium";
    string large = "Large";
    string extraLarge = "ExtraLarge";
    public ParticleSystem m_System;
    public int score;

    bool canEatMedium;
    bool canEatLarge;
    bool canEatExtraLarge;
    Vector3 scaleInc = new Vector3(0.2f, 0f, 0.2f);

    void Start()
    {
        m_System = GetComponentInChildren<ParticleSystem>();
        m_Transform = GetComponent<Transform>();
        scale = hole.localScale;
    }

    void Update()
    {
        Vector3 move = new Vector3(Input.GetAxis("Horizontal"), 0f, Input.GetAxis("Vertical"));
        m_Transform.position += move * speed * Time.deltaTime;
    }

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

    public void ScaleUp()
    {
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
        GameManager.instance.ScoreAdded();
    }
}
