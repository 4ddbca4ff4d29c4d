using UnityEngine;

/// <summary>
/// Label that types its text out, speed characters a second; StopAndFinish ends the typing.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class UIPlayLabel : MonoBehaviour
{
    public UILabel label;

    public bool isPlaying { get { return m_playing; } }

    private bool m_playing = false;
    private string m_text = string.Empty;
    private float m_speed = 40f;
    private float m_shown = 0f;

    void Awake()
    {
        // The typed label sits on the same object unless one is set.
        if (label == null)
        {
            label = GetComponent<UILabel>();
        }
    }

    public void Play(string text, int speed)
    {
        m_text = text ?? string.Empty;
        m_speed = speed > 0 ? speed : 40f;
        m_shown = 0f;
        m_playing = m_text.Length > 0;
        label.text = string.Empty;
        if (!m_playing)
        {
            label.text = m_text;
        }
    }

    public void StopAndFinish()
    {
        m_playing = false;
        label.text = m_text;
    }

    void Update()
    {
        if (!m_playing)
        {
            return;
        }
        m_shown += m_speed * Time.deltaTime;
        int count = Mathf.Min((int)m_shown, m_text.Length);
        label.text = m_text.Substring(0, count);
        if (count >= m_text.Length)
        {
            m_playing = false;
        }
    }
}
