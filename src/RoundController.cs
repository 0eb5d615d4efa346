/*
 * Holds the match state shared by the other scripts: the join flags from the pick screen, each
 * player's chosen character, and the four Player slots filled by PlayerController.
 * SetPlayerSprites stores the picks and spawns the AISpawner, which reads GetNumPlayers and then
 * takes numbers one by one with GetNextPlayer. While the state is IN, each Update checks whether
 * exactly one playing player is still alive. Any win state shows that player's panel, and after
 * m_WaitTime seconds, button 0 on any pad loads the MainMenu scene.
 */
using UnityEngine;

public class RoundController : MonoBehaviour
{
    public Player m_Player1;
    public Player m_Player2;
    public Player m_Player3;
    public Player m_Player4;

    /// <summary>
    /// Chosen character per player slot, 1–4, passed to Character.EnableCharacter; 0 until
    /// SetPlayerSprites runs.
    /// </summary>
    public int m_P1;
    public int m_P2;
    public int m_P3;
    public int m_P4;

    public GameObject m_AISpawnerPrefab;

    public GameObject m_P1Win;
    public GameObject m_P2Win;
    public GameObject m_P3Win;
    public GameObject m_P4Win;

    public float m_WaitTime = 1.0f;

    enum STATE { IN, P1WIN, P2WIN, P3WIN, P4WIN };
    private STATE m_CurState;

    /// <summary>
    /// Join flags for players 1–4. GetNextPlayer clears them as it hands out numbers, so they do
    /// not stay a record of who joined.
    /// </summary>
    public bool[] m_PlayerStates;

	// Use this for initialization
	void Start ()
    {
        m_CurState = STATE.IN;

        m_PlayerStates = new bool[4];

        for (int i = 0; i < 4; i++)
        {
            m_PlayerStates[i] = false;
        }

        m_P1Win.SetActive(false);
        m_P2Win.SetActive(false);
        m_P3Win.SetActive(false);
        m_P4Win.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The chosen model is shown again every frame for each assigned Player whose IsPlaying is
        // true.
        if (m_Player1 && m_Player1.IsPlaying())
        {
            m_Player1.GetComponent<Character>().EnableCharacter(m_P1);
        }
        if (m_Player2 && m_Player2.IsPlaying())
        {
            m_Player2.GetComponent<Character>().EnableCharacter(m_P2);
        }
        if (m_Player3 && m_Player3.IsPlaying())
        {
            m_Player3.GetComponent<Character>().EnableCharacter(m_P3);
        }
        if (m_Player4 && m_Player4.IsPlaying())
        {
            m_Player4.GetComponent<Character>().EnableCharacter(m_P4);
        }

        // m_WaitTime runs only after a win, so the win screen ignores button 0 for its first
        // m_WaitTime seconds.
        if(m_CurState != STATE.IN)
        {
            m_WaitTime -= Time.deltaTime;
        }

        if(m_CurState == STATE.IN)
        {
            CheckForDeathWin();
        }
        else if (m_CurState == STATE.P1WIN)
        {
            m_P1Win.SetActive(true);

            if(m_WaitTime <= 0.0f)
            {
                if (Input.GetKey("joystick button 0"))
                {
                    Application.LoadLevel("MainMenu");
                }
            }
        }
        else if (m_CurState == STATE.P2WIN)
        {
            m_P2Win.SetActive(true);

            if (m_WaitTime <= 0.0f)
            {
                if (Input.GetKey("joystick button 0"))
                {
                    Application.LoadLevel("MainMenu");
                }
            }
        }
        else if (m_CurState == STATE.P3WIN)
        {
            m_P3Win.SetActive(true);

            if (m_WaitTime <= 0.0f)
            {
                if (Input.GetKey("joystick button 0"))
                {
                    Application.LoadLevel("MainMenu");
                }
            }
        }
        else if (m_CurState == STATE.P4WIN)
        {
            m_P4Win.SetActive(true);

            if (m_WaitTime <= 0.0f)
            {
                if (Input.GetKey("joystick button 0"))
                {
                    Application.LoadLevel("MainMenu");
                }
            }
        }
	}

    public void DeclareWin(Player _player)
    {
        // Only the first win counts; later calls, and a Player that is in no slot, change nothing.
        if(m_CurState != STATE.IN)
        {
            return;
        }

        if(_player == m_Player1)
        {
            m_CurState = STATE.P1WIN;
        }
        else if(_player == m_Player2)
        {
            m_CurState = STATE.P2WIN;
        }
        else if (_player == m_Player3)
        {
            m_CurState = STATE.P3WIN;
        }
        else if (_player == m_Player4)
        {
            m_CurState = STATE.P4WIN;
        }
    }

    public void RegisterPlayers(bool _p1, bool _p2, bool _p3, bool _p4)
    {
        m_PlayerStates[0] = _p1;
        m_PlayerStates[1] = _p2;
        m_PlayerStates[2] = _p3;
        m_PlayerStates[3] = _p4;

        Debug.Log("1" + _p1);
        Debug.Log("2" + _p2);
        Debug.Log("3" + _p3);
        Debug.Log("4" + _p4);
    }

    public void SetPlayerSprites(int _p1, int _p2, int _p3, int _p4)
    {
        m_P1 = _p1;
        m_P2 = _p2;
        m_P3 = _p3;
        m_P4 = _p4;

        // Each call instantiates another AISpawner, which spawns a full set of characters.
        Instantiate(m_AISpawnerPrefab, this.transform.position, Quaternion.identity);
    }

    public int GetNumPlayers()
    {
        int count = 0;

        for(int i = 0; i < 4; i ++)
        {
            if (m_PlayerStates[i])
            {
                count++;
            }
        }

        return count;
    }

    /// <summary>
    /// Hands out the lowest joined number and clears its flag. For example, flags false, true,
    /// true, false give 2, then 3, then 0 once none are left. After that, GetNumPlayers counts only
    /// the numbers not yet handed out.
    /// </summary>
    public int GetNextPlayer()
    {
        if (m_PlayerStates[0])
        {
            m_PlayerStates[0] = false;
            return 1;
        }
        else if (m_PlayerStates[1])
        {
            m_PlayerStates[1] = false;
            return 2;
        }
        else if (m_PlayerStates[2])
        {
            m_PlayerStates[2] = false;
            return 3;
        }
        else if (m_PlayerStates[3])
        {
            m_PlayerStates[3] = false;
            return 4;
        }

        return 0;

    }

    void CheckForDeathWin()
    {
        bool p1 = false;
        if (m_Player1)
        {
            p1 = !m_Player1.GetComponent<Character>().IsDead() && m_Player1.IsPlaying();
        }

        bool p2 = false;
        if (m_Player2)
        {
            p2 = !m_Player2.GetComponent<Character>().IsDead() && m_Player2.IsPlaying();
        }

        bool p3 = false;
        if (m_Player3)
        {
            p3 = !m_Player3.GetComponent<Character>().IsDead() && m_Player3.IsPlaying();
        }

        bool p4 = false;
        if (m_Player4)
        {
            p4 = !m_Player4.GetComponent<Character>().IsDead() && m_Player4.IsPlaying();
        }


        // A win needs exactly one player who is both playing and alive; if none is left, the state
        // stays IN. Empty slots count as not alive, so a single joined player wins on the first
        // check where IsPlaying is true for it.
        if (p1 && !p2 && !p3 && !p4)
        {
            
            m_CurState = STATE.P1WIN;
        }

        else if (!p1 && p2 && !p3 && !p4)
        {
            
            m_CurState = STATE.P2WIN;
        }

        else if (!p1 && !p2 && p3 && !p4)
        {
            
            m_CurState = STATE.P3WIN;
        }

        else if (!p1 && !p2 && !p3 && p4)
        {            
            m_CurState = STATE.P4WIN;
        }
    }
}
