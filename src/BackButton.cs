using UnityEngine;

public class BackButton : MonoBehaviour
{
    public string m_SceneToLoad;

    // Update is called once per frame
    void Update ()
    {
        // Reacts to button 2 on any joystick, and fires every frame it is held.
        if(Input.GetKey("joystick button 2"))
        {
            Application.LoadLevel(m_SceneToLoad);
        }
	}
}
