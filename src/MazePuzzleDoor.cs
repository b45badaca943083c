/*
 * Shows or hides the door's mesh and turns its collider on or off together, so a door that is off
 * is both invisible and passable; Start applies the On value set in the inspector.
 */
using UnityEngine;

public class MazePuzzleDoor : MonoBehaviour
{
    public bool On = true;
    private MeshRenderer m_meshRenderer;

    private AudioSource m_audioSource;

    private Collider m_collider;

    public void Toggle()
    {
        On = !On;
        m_audioSource.Play();
        UpdateState();
    }

    // Use this for initialization
    private void Start ()
    {
        m_meshRenderer = GetComponent<MeshRenderer>();
        m_audioSource = GetComponent<AudioSource>();
        m_collider = GetComponent<Collider>();

        UpdateState();
    }

    private void UpdateState()
    {
        m_meshRenderer.enabled = On;
        m_collider.enabled = On;
    }
}
