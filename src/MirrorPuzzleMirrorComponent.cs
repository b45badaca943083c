/*
 * Each use flips Rotated, and Update eases the Mirror child's local yaw between 0 and 90 degrees.
 */
using UnityEngine;

public class MirrorPuzzleMirrorComponent : InteractableThing
{
    public Transform Mirror;
    public bool Rotated;

    private float m_rotationParam;

    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        if (Rotated && m_rotationParam < 1f)
        {
            // At 2 units per second a full swing takes half a second, and using it mid-swing
            // reverses the motion from the current angle.
            m_rotationParam += Time.deltaTime * 2f;
        }
        else if (Rotated == false && m_rotationParam > 0f)
        {
            m_rotationParam -= Time.deltaTime * 2f;
        }

        m_rotationParam = Mathf.Clamp01(m_rotationParam);

        Mirror.localRotation = Quaternion.Euler(0f, 90f * m_rotationParam, 0f);
    }

    public override bool CanInteract()
    {
        return true;
    }

    public override void Interact()
    {
        Rotated = !Rotated;
    }
}
