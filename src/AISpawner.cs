/*
 * Spawns every character for the round once, in a row of slots at x = 25 + 2 per slot, y 1, z 11.
 * It places GetNumPlayers player characters and m_CharactersToSpawn AI characters, with the
 * players mixed in at random. Each player character takes the next joined number from
 * RoundController as both its player and its joystick number.
 */
using UnityEngine;

public class AISpawner : MonoBehaviour
{
    [Header("Prefabs")]
    public GameObject m_AICharacterPrefab;
    public GameObject m_PlayerCharacterPrefab;

    [Header("Spawn")]
    public Transform m_MinSpawn;
    public Transform m_MaxSpawn;

    [Header("Layer Masks")]
    public LayerMask m_SpawnableLayerMask;

    public int m_CharactersToSpawn;
    private int m_TotalPlayers;

    // Use this for initialization
    void Start()
    {
        int numPlayers = FindObjectOfType<RoundController>().GetNumPlayers();
        m_TotalPlayers = numPlayers;

        // A slot becomes a player with a chance of about 1/maxChances, and each AI spawn lowers
        // maxChances. Once all AI are placed, the roll is 0 and the remaining slots go to players.
        // With 10 AI and 2 players, the first slot is a player about one time in ten.
        int maxChances = m_CharactersToSpawn;

        Debug.Log(numPlayers);

        for (int i = 0; i < m_CharactersToSpawn + m_TotalPlayers; i++)
        {
            if (numPlayers > 0 && Random.Range(0.0f, maxChances) < 1.0f)
            {
                GameObject go = Instantiate(m_PlayerCharacterPrefab, new Vector3(25.0f + (i * 2), 1, 11), Quaternion.identity) as GameObject;
                int curPlayer = FindObjectOfType<RoundController>().GetNextPlayer();
                go.GetComponent<Player>().m_PlayerNum = curPlayer;
                go.GetComponent<PlayerController>().m_JoystickNumber = curPlayer;
                Debug.Log("spawned " + go);
                numPlayers--;
            }
            else
            {
                GameObject go = Instantiate(m_AICharacterPrefab, new Vector3(25.0f + (i * 2), 1, 11), Quaternion.identity) as GameObject;

                // Ceil of a roll from 0 to 4 picks model 1–4; only an exact 0 roll gives 0, which
                // hides all models.
                go.GetComponent<Character>().EnableCharacter((int)Mathf.Ceil(Random.Range(0, 4.0f)));

                maxChances--;
            }
        }
    }
}
