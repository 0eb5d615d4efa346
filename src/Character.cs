/*
 * Moves one character's body. Walk or Sprint, called each frame by a controller, turns a 2D stick
 * direction into a smoothed, capped velocity on the x–z plane. Update runs the death, busy,
 * stamina, facing and push-apart steps in that fixed order. Attack and Interact refuse to act
 * while the character is dead or the busy timer is positive, and on success they set that timer so
 * the character stands still for the action's length. Die only marks the character stabbed: it
 * stays alive until m_DeathTimer runs out, then is stopped, loses its collider and hides its
 * models.
 */
using UnityEngine;
using UnityEngine.UI;

public class Character : MonoBehaviour
{
    public Rigidbody m_Body;
    private Player m_Player;

    public GameObject m_DoggyChar;
    public GameObject m_KoalaChar;
    public GameObject m_PandaChar;
    public GameObject m_ScarletChar;

    [Header("Attached Components")]
    public Transform m_InteractPos;
    public Transform m_AttackPos;

    [Header("Layer Masks")]
    public LayerMask m_CharacterLayerMask;
    public LayerMask m_InteractLayerMask;

    [Header("Life")]
    public bool m_IsAlive = true;
    public bool m_IsInvulnerable = false;

    [Header("Movement")]
    public float m_WalkSpeed;
    public float m_SprintSpeed;
    public float m_MaxSprint;
    /// <summary>
    /// Remaining sprint seconds; filled in Start, drained by Sprint, refilled by CalculateSprint.
    /// </summary>
    private float m_CurSprint;
    public float m_SprintCD;
    /// <summary>
    /// Seconds before stamina starts refilling; every stamina-spending Sprint call resets it to
    /// m_SprintCD.
    /// </summary>
    private float m_CurSprintCD;
    public float m_SprintRegenRate;
    public float m_SteerMult;
    public float m_Friction;
    /// <summary>
    /// Smoothed movement in stick space, whose x and y become world x and z; bump force is added
    /// after its length-1 cap.
    /// </summary>
    private Vector2 m_Move = new Vector2(0.0f, 0.0f);
    private Vector2 m_BumpForce = new Vector2(0.0f, 0.0f);

    [Header("Collisions")]
    public float m_BumpStrength;

    [Header("Interact")]
    public float m_AttackLength;
    public float m_InteractLength;
    /// <summary>
    /// Positive while an attack or interaction runs; Walk and Sprint then feed zero input.
    /// </summary>
    private float m_BusyTimer;

    [Header("Death")]
    public float m_DeathTimer;
    private bool m_IsStabbed;

    // Use this for initialization
    void Start()
    {
        m_Body = GetComponent<Rigidbody>();
        m_Player = GetComponent<Player>();
        m_CurSprint = m_MaxSprint;
    }

    void Update()
    {
        HandleDeath();
        CalculateBusy(Time.deltaTime);
        CalculateSprint(Time.deltaTime);
        CalculateFacing();
        CalculateBumping();
    }

    // Public Functions
    public void Die()
    {
        if (!m_IsInvulnerable)
        {
            m_IsStabbed = true;
        }
    }

    public bool IsDead()
    {
        return !m_IsAlive;
    }

    public void Attack()
    {
        if (!m_IsAlive)
        {
            return;
        }

        if (CheckBusy())
        {
            return;
        }

        // Every character within 0.75 of m_AttackPos is marked to die, except this one.
        Collider[] results = Physics.OverlapSphere(m_AttackPos.position, 0.75f, m_CharacterLayerMask);

        for (int i = 0; i < results.Length; i++)
        {
            if (results[i].transform.GetComponent<Character>() != this)
            {
                results[i].transform.GetComponent<Character>().Die();
            }
        }

        m_BusyTimer = m_AttackLength;
    }

    public void Interact()
    {
        if (!m_IsAlive)
        {
            return;
        }

        if (CheckBusy())
        {
            return;
        }

        // Only the first collider found is tried; if its Interactable is in use it returns false
        // and no busy time is set.
        Collider[] results = Physics.OverlapSphere(m_InteractPos.position, 1.0f, m_InteractLayerMask);

        if (results.Length > 0)
        {
            if (results[0].GetComponent<Interactable>().Interact(this))
            {
                FaceTowards(results[0].transform.position);
                m_BusyTimer = m_InteractLength;
            }
        }
    }

    /// <summary>
    /// Values 1 to 4 each show one model; any other value, such as 0, hides all four.
    /// </summary>
    public void EnableCharacter(int _num)
    {
        if(_num == 1)
        {
            m_DoggyChar.SetActive(true);
        }
        else
        {
            m_DoggyChar.SetActive(false);
        }

        if(_num == 2)
        {
            m_KoalaChar.SetActive(true);
        }
        else
        {
            m_KoalaChar.SetActive(false);
        }

        if(_num == 3)
        {
            m_PandaChar.SetActive(true);
        }
        else
        {
            m_PandaChar.SetActive(false);
        }

        if(_num == 4)
        {
            m_ScarletChar.SetActive(true);
        }
        else
        {
            m_ScarletChar.SetActive(false);
        }
    }

    // Phys Functions
    public void Walk(Vector2 _dir, float _time)
    {
        if (!m_IsAlive)
        {
            _dir = new Vector2(0.0f, 0.0f);
        }

        if (CheckBusy())
        {
            _dir = new Vector2(0.0f, 0.0f);
        }

        // Dead or busy still runs CalculateMove with zero input, so old motion and bump force
        // decay by m_Friction instead of stopping at once.
        CalculateMove(_dir);
        // Setting velocity directly also zeroes vertical speed every call.
        m_Body.velocity = new Vector3(m_Move.x, 0.0f, m_Move.y) * m_WalkSpeed;
    }

    public void Sprint(Vector2 _dir, float _time)
    {
        if (!m_IsAlive)
        {
            _dir = new Vector2(0.0f, 0.0f);
        }

        if (CheckBusy())
        {
            _dir = new Vector2(0.0f, 0.0f);
        }

        // With no stamina left this is a plain Walk, so stamina is spent only on frames that
        // really sprint.
        if (m_CurSprint <= 0.0f)
        {
            Walk(_dir, _time);
            return;
        }

        // Stamina drains by the frame time even when the input was zeroed for being dead or busy.
        m_CurSprint -= _time;
        m_CurSprintCD = m_SprintCD;

        CalculateMove(_dir);
        m_Body.velocity = new Vector3(m_Move.x, 0.0f, m_Move.y) * m_SprintSpeed;

    }

    public void FaceTowards(Vector3 _pos)
    {
        Vector3 dir = _pos - transform.position;

        // Atan2(x, z) gives the yaw with 0 pointing along +z, Unity's forward axis.
        float rot = Mathf.Atan2(dir.x, dir.z);

        transform.localEulerAngles = new Vector3(0.0f, Mathf.Rad2Deg * rot, 0.0f);
    }

    public Player GetPlayer()
    {
        return m_Player;
    }

    // Private Functions
    private bool CheckBusy()
    {
        if (m_BusyTimer > 0.0f)
        {
            return true;
        }

        return false;
    }

    void CalculateMove(Vector2 _move)
    {
        // Friction is applied once per call. With friction 0.9, steer 0.5 and input (1, 0) from
        // rest, m_Move.x goes 0.5, then 0.45 + 0.5 = 0.95, then 0.855 + 0.5 = 1.355, which is
        // capped to 1.
        m_Move *= m_Friction;
        m_BumpForce *= m_Friction;

        if (_move.magnitude > 1.0f)
        {
            _move = _move.normalized * 1.0f;
        }

        m_Move += _move * m_SteerMult;

        if (m_Move.magnitude > 1.0f)
        {
            m_Move = m_Move.normalized * 1.0f;
        }

        // The bump force is added after the cap, so a strong push can move the character faster
        // than full stick input.
        m_Move += m_BumpForce;
    }

    void CalculateFacing()
    {
        // Below 0.35 the facing is left unchanged, keeping the turn set by Interact or by the last
        // movement.
        if (m_Body.velocity.magnitude < 0.35f)
        {
            return;
        }

        float rot = Mathf.Atan2(m_Body.velocity.x, m_Body.velocity.z);

        transform.localEulerAngles = new Vector3(0.0f, Mathf.Rad2Deg * rot, 0.0f);
    }

    void CalculateSprint(float _time)
    {
        // Stamina refills only once the cooldown reaches zero, then at m_SprintRegenRate per
        // second, up to m_MaxSprint.
        m_CurSprintCD -= Time.deltaTime;

        if (m_CurSprintCD <= 0.0f)
        {
            m_CurSprint += m_SprintRegenRate * Time.deltaTime;

            if (m_CurSprint > m_MaxSprint)
            {
                m_CurSprint = m_MaxSprint;
            }
        }
    }

    void CalculateBusy(float _time)
    {
        m_BusyTimer -= _time;
    }

    void HandleDeath()
    {
        if (m_IsStabbed)
        {
            m_DeathTimer -= Time.deltaTime;

            if (m_DeathTimer <= 0.0f)
            {
                m_IsAlive = false;
            }
        }

        // This runs every frame once the character is dead, so motion is zeroed again and
        // EnableCharacter(0) hides the models each frame.
        if (!m_IsAlive)
        {
            m_Move = new Vector2(0.0f, 0.0f);
            m_Body.velocity = new Vector3(0.0f, 0.0f, 0.0f);

            if (GetComponent<Collider>().enabled)
            {
                GetComponent<Collider>().enabled = false;
            }

            EnableCharacter(0);
        }
    }

    void CalculateBumping()
    {
        // The overlap includes this character's own collider, but its delta is zero, so its
        // direction is zero and it adds no force.
        Collider[] colliders = Physics.OverlapSphere(transform.position, 0.5f, m_CharacterLayerMask);

        foreach (Collider c in colliders)
        {
            // Check pos
            Vector3 delta = c.transform.position - transform.position;
            Vector3 normDelta = delta.normalized;
            Vector2 dir = new Vector2(normDelta.x, normDelta.z);

            // Pushes away from each neighbour by m_BumpStrength times 1.5 / distance, capped at
            // 500: at distance 0.3 the factor is 5, at 0.5 it is 3.
            m_BumpForce -= dir * m_BumpStrength * Mathf.Min((0.5f / delta.magnitude) * 3.0f, 500.0f);
        }
    }

}
