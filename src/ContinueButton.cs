using UnityEngine;

public class ContinueButton : MonoBehaviour
{
    public string m_SceneToLoad;

    // Update is called once per frame
    void Update()
    {
        // Reacts to button 0 on any joystick, and fires every frame it is held.
        if (Input.GetKey("joystick button 0"))
        {
            Application.LoadLevel(m_SceneToLoad);
        }
    }
}
