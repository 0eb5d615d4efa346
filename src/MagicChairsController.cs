/*
 * Runs rounds of a special objective on a countdown shown with two decimals. The first expiry,
 * after 10 seconds, only picks a random Interactable and marks it special for m_ObjectiveTimer
 * seconds. Each later expiry first lights the spotlight of every player slot that did not report
 * through AcceptFinish, then picks the next objective. Slots 0–3 follow RoundController's
 * m_Player1 to m_Player4.
 */
using UnityEngine;

public class MagicChairsController : MonoBehaviour
{
    public float m_ObjectiveTimer;
    private float m_CurTimer;

    public TextMesh m_Timer;

    private Light[] m_PlayerSpotlight;
    private bool[] m_PlayerDone;

    private bool m_Started;

    // Use this for initialization
    void Start()
    {
        m_PlayerDone = new bool[4];
        m_PlayerSpotlight = new Light[4];
        m_CurTimer = 10.0f;

        ConnectLights();

        for(int i = 0; i < 4; i ++)
        {
            if (m_PlayerSpotlight[i])
            {
                // Only lights linked by now are switched off; nothing in this class switches a
                // spotlight off after FinishObjective lights it.
                m_PlayerSpotlight[i].enabled = false;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Relinked every frame so the lights of players who register with RoundController later
        // are picked up.
        ConnectLights();

        m_Timer.text = m_CurTimer.ToString("F2");

        m_CurTimer -= Time.deltaTime;

        if (m_CurTimer <= 0.0f)
        {
            if (m_Started)
            {
                FinishObjective();
            }
            ChooseNextObjective();
            m_Started = true;
        }
    }

    void ChooseNextObjective()
    {
        Interactable[] interacts = FindObjectsOfType<Interactable>();

        Interactable objective = interacts[Random.Range(0, interacts.Length)];
        Debug.Log(objective);

        objective.SetSpecial(m_ObjectiveTimer);

        for (int i = 0; i < 4; i ++)
        {
            // Done flags reset with each new objective, so only reports for the current one count.
            m_PlayerDone[i] = false;
        }

        m_CurTimer = m_ObjectiveTimer;
    }

    void FinishObjective()
    {
        for(int i = 0; i < 4; i++)
        {
            if(!m_PlayerDone[i] && m_PlayerSpotlight[i])
            {
                m_PlayerSpotlight[i].enabled = true;
            }
        }
    }

    void ConnectLights()
    {
        if (FindObjectOfType<RoundController>().m_Player1)
        {
            m_PlayerSpotlight[0] = FindObjectOfType<RoundController>().m_Player1.m_Light;
        }

        if (FindObjectOfType<RoundController>().m_Player2)
        {
            m_PlayerSpotlight[1] = FindObjectOfType<RoundController>().m_Player2.m_Light;
        }

        if (FindObjectOfType<RoundController>().m_Player3)
        {
            m_PlayerSpotlight[2] = FindObjectOfType<RoundController>().m_Player3.m_Light;
        }

        if (FindObjectOfType<RoundController>().m_Player4)
        {
            m_PlayerSpotlight[3] = FindObjectOfType<RoundController>().m_Player4.m_Light;
        }
    }

    public void AcceptFinish(int _num)
    {
        // _num is a player number 1–4, stored at index _num - 1.
        m_PlayerDone[_num - 1] = true;
    }
}
