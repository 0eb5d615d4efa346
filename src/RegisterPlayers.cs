/*
 * Runs the join and character-pick screen in three states. In N, button 0 on joystick 1–4 joins
 * that pad, and button 2 on any pad moves on once at least one pad has joined, passing the join
 * flags to RoundController. In R, after m_Wait seconds, each pad picks a character 1–4 with
 * buttons 0–3. Once every joined pad has a pick, the picks go to SetPlayerSprites, which starts
 * the spawn. C does nothing further in Update.
 */
using UnityEngine;

public class RegisterPlayers : MonoBehaviour
{
    private bool m_Player1Enabled;
    private bool m_Player2Enabled;
    private bool m_Player3Enabled;
    private bool m_Player4Enabled;

    private int m_Character1;
    private int m_Character2;
    private int m_Character3;
    private int m_Character4;

    public string m_MainMenuScene;

    public GameObject m_Chars;
    public GameObject m_Invites;

    public SpriteRenderer m_Invite1;
    public SpriteRenderer m_Invite2;
    public SpriteRenderer m_Invite3;
    public SpriteRenderer m_Invite4;

    public GameObject m_InviteP1A;
    public GameObject m_InviteP2A;
    public GameObject m_InviteP3A;
    public GameObject m_InviteP4A;

    public Sprite m_ActiveInvite;
    public Sprite m_InactiveInvite;

    enum STATE { N, R, C };
    private STATE m_CurState;
	
    void Start()
    {
        m_Chars.SetActive(false);
        m_Invites.SetActive(true);

        m_DasBoot.SetActive(false);
    }

	// Update is called once per frame
	void Update ()
    {
        if(m_CurState == STATE.N)
        {
            // Joining is one-way: nothing here clears a flag or brings the prompt back.
            if (Input.GetKey("joystick 1 button 0"))
            {
                m_Player1Enabled = true;
                m_InviteP1A.SetActive(false);
                m_Invite1.sprite = m_ActiveInvite;
                Debug.Log("1");
            }
            if (Input.GetKey("joystick 2 button 0"))
            {
                m_Player2Enabled = true;
                m_InviteP2A.SetActive(false);
                m_Invite2.sprite = m_ActiveInvite;
                Debug.Log("2");
            }
            if (Input.GetKey("joystick 3 button 0"))
            {
                m_Player3Enabled = true;
                m_InviteP3A.SetActive(false);
                m_Invite3.sprite = m_ActiveInvite;
                Debug.Log("3");
            }
            if (Input.GetKey("joystick 4 button 0"))
            {
                m_Player4Enabled = true;
                m_InviteP4A.SetActive(false);
                m_Invite4.sprite = m_ActiveInvite;
                Debug.Log("4");
            }
            // Any pad can confirm, joined or not; with nobody joined the press is ignored.
            if (Input.GetKey("joystick button 2"))
            {
                if (m_Player1Enabled || m_Player2Enabled || m_Player3Enabled || m_Player4Enabled)
                {
                    GameObject.FindObjectOfType<RoundController>().RegisterPlayers(m_Player1Enabled, m_Player2Enabled, m_Player3Enabled, m_Player4Enabled);
                    m_Invites.SetActive(false);
                    m_Chars.SetActive(true);
                    m_CurState = STATE.R;
                }


            }
        }
        else if (m_CurState == STATE.R)
        {
            // The wait keeps the button 2 press that confirmed joining, which GetKey still sees
            // while it is held, from also picking character 3 on that pad.
            m_Wait -= Time.deltaTime;

            if (m_Wait > 0.0f)
            {
                return;
            }

            // Buttons 0–3 give characters 1–4. The checks run in order, so if several are held the
            // highest button wins, and a pick can change until the screen moves on.
            if (Input.GetKey("joystick 1 button 0"))
            {
                m_Character1 = 1;
            }
            if (Input.GetKey("joystick 1 button 1"))
            {
                m_Character1 = 2;
            }
            if (Input.GetKey("joystick 1 button 2"))
            {
                m_Character1 = 3;
            }
            if (Input.GetKey("joystick 1 button 3"))
            {
                m_Character1 = 4;
            }

            if (Input.GetKey("joystick 2 button 0"))
            {
                m_Character2 = 1;
            }
            if (Input.GetKey("joystick 2 button 1"))
            {
                m_Character2 = 2;
            }
            if (Input.GetKey("joystick 2 button 2"))
            {
                m_Character2 = 3;
            }
            if (Input.GetKey("joystick 2 button 3"))
            {
                m_Character2 = 4;
            }

            if (Input.GetKey("joystick 3 button 0"))
            {
                m_Character3 = 1;
            }
            if (Input.GetKey("joystick 3 button 1"))
            {
                m_Character3 = 2;
            }
            if (Input.GetKey("joystick 3 button 2"))
            {
                m_Character3 = 3;
            }
            if (Input.GetKey("joystick 3 button 3"))
            {
                m_Character3 = 4;
            }

            if (Input.GetKey("joystick 4 button 0"))
            {
                m_Character4 = 1;
            }
            if (Input.GetKey("joystick 4 button 1"))
            {
                m_Character4 = 2;
            }
            if (Input.GetKey("joystick 4 button 2"))
            {
                m_Character4 = 3;
            }
            if (Input.GetKey("joystick 4 button 3"))
            {
                m_Character4 = 4;
            }

            // A pad that did not join needs no pick. For example, if pads 1 and 3 joined, the
            // screen moves on as soon as m_Character1 and m_Character3 are both non-zero. Picks
            // made on pads that did not join are still passed on.
            if ((!m_Player1Enabled || m_Character1 != 0) && 
                (!m_Player2Enabled || (m_Character2 != 0 ))&& 
                (!m_Player3Enabled || m_Character3 != 0) && 
                (!m_Player4Enabled || m_Character4 != 0))
            {
                // Runs once, since the state leaves R in the same step.
                GameObject.FindObjectOfType<RoundController>().SetPlayerSprites(m_Character1, m_Character2, m_Character3, m_Character4);
                m_CurState = STATE.C;
                m_DasBoot.SetActive(true);
                m_Chars.SetActive(false);
                FUCKINGMAGIC.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Delay in seconds before picks are read in R; it is counted down only there and never reset.
    /// </summary>
    public float m_Wait = 0.5f;

    /// <summary>
    /// Hidden in Start and shown, together with the object below, once all picks are done.
    /// </summary>
    public GameObject m_DasBoot;
    public GameObject FUCKINGMAGIC;
}
