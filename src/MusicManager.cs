/*
 * Fades its AudioSource toward the volume it had at Start while ShouldBePlayingMainTheme is true,
 * and toward silence otherwise.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public bool ShouldBePlayingMainTheme;
    private float m_volume;

    private AudioSource m_audioSource;
    private float m_maxVolume;

    // Use this for initialization
    private void Start ()
    {
        m_audioSource = GetComponent<AudioSource>();
        m_volume = m_audioSource.volume;
        m_maxVolume = m_volume;
	}
	
	// Update is called once per frame
	private void Update ()
    {
		if(ShouldBePlayingMainTheme && m_volume < m_maxVolume)
        {
            // Fading in runs at 0.5 per second and fading out at 0.2 per second, so the music
            // comes back faster than it leaves.
            m_volume += Time.deltaTime * 0.5f;
        }
        else if(ShouldBePlayingMainTheme == false && m_volume > 0f)
        {
            m_volume -= Time.deltaTime * 0.2f;
        }

        m_volume = Mathf.Clamp(m_volume, 0f, m_maxVolume);

        m_audioSource.volume = m_volume;
	}
}
