using UnityEngine;

/// <summary>
/// Drives the Character on this object the way a pad would, from random choices, so computer-driven
/// characters cannot be told apart from players. It never stabs.
/// </summary>
public class AI : MonoBehaviour
{
    [Header("Wandering")]
    public float m_MinHoldTime = 0.5f;
    public float m_MaxHoldTime = 2.0f;
    public float m_StandStillChance = 0.3f;

    [Header("Interact")]
    public float m_InteractChance = 0.2f;

    private Character m_Character;
    private Vector2 m_Direction;
    private float m_HoldTimer;

    // Use this for initialization
    void Start()
    {
        m_Character = GetComponent<Character>();
    }

    // Update is called once per frame
    void Update()
    {
        m_HoldTimer -= Time.deltaTime;

        if (m_HoldTimer <= 0.0f)
        {
            // A stick pushed anywhere in its square; CalculateMove caps it at full strength.
            m_Direction = new Vector2(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f));

            if (Random.Range(0.0f, 1.0f) < m_StandStillChance)
            {
                m_Direction = new Vector2(0.0f, 0.0f);
            }

            m_HoldTimer = Random.Range(m_MinHoldTime, m_MaxHoldTime);

            // Tried once a choice rather than every frame, so uses come about as often as a
            // player's.
            if (Random.Range(0.0f, 1.0f) < m_InteractChance)
            {
                m_Character.Interact();
            }
        }

        // The same steering scale as PlayerController gives the stick.
        m_Character.Walk(m_Direction * 0.1f, Time.deltaTime);
    }
}
