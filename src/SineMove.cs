using UnityEngine;

/// <summary>
/// Bobs the object up and down around its start point; m_Distance is the peak offset.
/// </summary>
public class SineMove : MonoBehaviour
{
    public float m_Distance;
    public float m_Frequency;

    private Vector3 m_BasePos;

    // Use this for initialization
    void Start()
    {
        m_BasePos = transform.position;

    }

    // Update is called once per frame
    void Update()
    {
        // The start point is fixed in Start, so moving the object elsewhere is overwritten each
        // frame.
        transform.position = m_BasePos + new Vector3(0.0f, Mathf.Sin(Time.time * m_Frequency) * m_Distance, 0.0f);
    }
}
