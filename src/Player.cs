using UnityEngine;
using UnityEngine.UI;


public class Player : MonoBehaviour
{
	//Objective colors to complete
	public enum OBJECTIVE
	{
		RED = 0,
		BLUE,
		GREEN,
		YELLOW,
	}

	//Player Stats
	public int m_PlayerNum;
	OBJECTIVE m_CurrentObjective;
	public Light m_Light;
	public bool m_Playing;
	TextMesh m_ScoreDisplay;
	public float m_TasksTotal = 10; //How many tasks that need to be done
	float m_TasksLeft; //How many tasks are left
	public float m_AIDrivenTimer; //The time until the player gets back control
	
	void Start()
	{
        m_Light.enabled = false;
        // Needs an object named like "P1 Score Display" for player 1, or Find returns null and
        // this throws.
        m_ScoreDisplay = GameObject.Find("P" + m_PlayerNum.ToString() + " Score Display").GetComponent<TextMesh>();
		m_TasksLeft = m_TasksTotal;
		//Set to play on start
		m_Playing = true;
		//Only enable player if needed
		if (IsPlaying() == false)
		{
			// m_Playing was just set true, so this branch never runs here; SetStartState is what
			// marks a player as not playing.
			GetComponent<Character>().m_IsAlive =false;
        }
        // Every player starts computer-driven until m_AIDrivenTimer reaches zero.
        GetComponent<PlayerController>().enabled = false;
        GetComponent<AI>().enabled = true;
	}
	void Update()
	{
		m_AIDrivenTimer =m_AIDrivenTimer - Time.deltaTime;
		//If the player is a CPU player and it is time to take back control
		if (m_AIDrivenTimer <=0)
		{
			GetComponent<PlayerController>().enabled = true;
			// Destroying the AI means this branch finds no AI on later frames; the timer keeps
			// falling below zero, so PlayerController is re-enabled every frame.
			Destroy(GetComponent<AI>());
		} 
		//Player is alive
		if (GetComponent<Character>().m_IsAlive == true && IsPlaying() == true)
		{
			m_ScoreDisplay.text = "";
		}
		//Player is dead
		else if (GetComponent<Character>().m_IsAlive == false && IsPlaying() == true)
		{
			m_ScoreDisplay.text = "DEAD";
		}
		//Player is not playing
		else if (IsPlaying() == false)
		{
			m_ScoreDisplay.text = "";
		}
	}

	public bool IsPlaying()
	{
		return m_Playing;
	}

	//Set the player start info
	public void SetStartState(bool _enabled)
    {
        m_Playing = _enabled;
        GetComponent<Character>().m_IsAlive = _enabled;
    }

	//Mark objective complete to count down the tasks left
	public void CompleteObjective(OBJECTIVE _obj)
	{
		//First we see if its the objective we need done
		if (_obj == m_CurrentObjective)
		{
			//Only count tasks once the player has control
			if (m_TasksLeft > 0 && m_AIDrivenTimer <=0)
			{
				// Only counts while control is human and stays at or above zero; a non-matching
				// colour never counts.
				m_TasksLeft--;
			}
		}
	}
}
