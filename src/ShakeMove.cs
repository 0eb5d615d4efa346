using UnityEngine;

/// <summary>
/// Swings the object about its start rotation on the y axis; m_RotationDist is the peak angle in
/// degrees.
/// </summary>
public class ShakeMove : MonoBehaviour
{
    public float m_RotationDist;
    public float m_RotationFreq;

    private Vector3 m_BaseRotation;

    // Use this for initialization
    void Start()
    {
        m_BaseRotation = transform.localEulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        // Based on Time.time, so every instance with the same frequency swings in step.
        transform.localEulerAngles = m_BaseRotation + new Vector3(0.0f, Mathf.Sin(Time.time * m_RotationFreq) * m_RotationDist, 0.0f);
    }
}
