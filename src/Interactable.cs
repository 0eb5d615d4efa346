/*
 * Models a usable object. Interact locks it to one character for m_TimeToUse seconds; when that
 * timer runs out in Update, the object's objective is completed for that character's Player, if it
 * has one. While the special timer set by SetSpecial is positive, the special button is shown, and
 * a Player who starts using the object reports its number to MagicChairsController.
 */
using UnityEngine;

public class Interactable : MonoBehaviour
{
    private bool m_InUse;
    public float m_TimeToUse;
    private float m_UseTimer;

    private Character m_LockedCharacter;

    public Player.OBJECTIVE m_ObjectiveType;

    public TextMesh m_DebugDisplay;

    private float m_SpecialTime;
    public GameObject m_SpecialButton;

    public bool Interact(Character _char)
    {
        // Returning false while locked makes Character.Interact skip facing and busy time.
        if (m_InUse)
        {
            return false;
        }

        m_LockedCharacter = _char;
        m_InUse = true;
        m_UseTimer = m_TimeToUse;

        if(_char.GetComponent<Player>() && m_SpecialTime > 0.0f)
        {
            FindObjectOfType<MagicChairsController>().AcceptFinish(_char.GetComponent<Player>().m_PlayerNum);
        }

        return true;
    }

    // Use this for initialization
    void Start ()
    {
        
	}

    public void SetSpecial(float _time)
    {
        m_SpecialTime = _time;
    }
	
    // Update is called once per frame
    void Update ()
    {
        m_SpecialTime -= Time.deltaTime;

        if(m_SpecialTime > 0.0f)
        {
            m_SpecialButton.SetActive(true);
        }
        else
        {
            m_SpecialButton.SetActive(false);
        }

        if(m_InUse)
        {
            m_DebugDisplay.text = "Y";
        }
        else
        {
            m_DebugDisplay.text = "N";
        }

        m_UseTimer -= Time.deltaTime;

		if(m_InUse && m_UseTimer <= 0.0f)
        {
            Player player = m_LockedCharacter.GetPlayer();

            // Characters without a Player finish the use but complete nothing.
            if (player)
            {
                player.CompleteObjective(m_ObjectiveType);
            }

            m_LockedCharacter = null;
            m_InUse = false;
        }
	}
}
