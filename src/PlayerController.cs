/*
 * Reads the joystick chosen by m_JoystickNumber and drives its Character each frame. The stick
 * moves it through Walk or Sprint, button 0 tries Interact and button 2 tries Attack. Start places
 * this object's Player in RoundController's slot matching the joystick number, and numbers outside
 * 1–4 fill no slot.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [Header("Attached Components")]
    public Character m_Character;
    public int m_JoystickNumber;

    private Vector2 m_Direction;
    private float m_Strength;

	// Use this for initialization
	void Start ()
    {
        if(m_JoystickNumber == 1)
        {
            FindObjectOfType<RoundController>().m_Player1 = GetComponent<Player>();
        }

        if (m_JoystickNumber == 2)
        {
            FindObjectOfType<RoundController>().m_Player2 = GetComponent<Player>();
        }

        if (m_JoystickNumber == 3)
        {
            FindObjectOfType<RoundController>().m_Player3 = GetComponent<Player>();
        }

        if (m_JoystickNumber == 4)
        {
            FindObjectOfType<RoundController>().m_Player4 = GetComponent<Player>();
        }

        string[] controllers = Input.GetJoystickNames();
        foreach(string s in controllers)
        {
            Debug.Log(s);
        }
	}

    // Update is called once per frame
    void Update()
    {
        string PlayerInput = "joystick " + m_JoystickNumber.ToString() + " ";

        // Axis 2 is negated so pushing the stick up gives positive y, which Character maps to +z.
        // The 0.1 scale keeps each frame's input small, so Character's steer multiplier and
        // friction set how fast speed builds.
        m_Direction = new Vector2(Input.GetAxis(PlayerInput + "axis 1"), -Input.GetAxis(PlayerInput + "axis 2"));
        m_Direction *= 0.1f;

        // Sprint needs Left Shift, or both of these axes held past 0.1 at once.
        if(Input.GetKey(KeyCode.LeftShift) || (Input.GetAxis(PlayerInput + "axis 9") > 0.1f && Input.GetAxis(PlayerInput + "axis 10") > 0.1f))
        {
            m_Character.Sprint(m_Direction, Time.deltaTime);
        }
        else
        {
            m_Character.Walk(m_Direction, Time.deltaTime);
        }

        // Held buttons call every frame; Character's busy timer keeps a held action from repeating
        // until its length has passed.
        if (Input.GetKey(PlayerInput + "button 0"))
        {
            m_Character.Interact();
        }

        if (Input.GetKey(PlayerInput + "button 2"))
        {
            m_Character.Attack();
        }
    }
}
