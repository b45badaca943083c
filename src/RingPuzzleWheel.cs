/*
 * A wheel that turns 90° with each use, easing over about a second, and moves each linked ring one
 * of its seven steps. Use is refused until the wheel is within 5° of its target, so the rings
 * cannot be stepped faster than the wheel settles.
 */
using System.Collections.Generic;
using UnityEngine;

public class RingPuzzleWheel : InteractableThing
{
    private CameraNode m_interactive;
    private float m_targetRotation;
    private float m_currentRotation;
    private float m_angleV;

    public List<RingPuzzleRing> AffectedRings;

    private AudioSource m_audio;

    // Use this for initialization
    private void Start ()
    {
        m_currentRotation = m_targetRotation = 0f;
        m_audio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    private void Update ()
    {
        m_currentRotation = Mathf.SmoothDampAngle(m_currentRotation, m_targetRotation, ref m_angleV, 1f);
        transform.localRotation = Quaternion.Euler(90f, 0f, m_currentRotation);
	}

    public override bool CanInteract()
    {
        return Mathf.Abs(Mathf.DeltaAngle(m_currentRotation, m_targetRotation)) < 5f;
    }

    public override void Interact()
    {
        m_targetRotation += 90f;
        // SmoothDampAngle takes the shortest path, so wrapping from 270 to 0 still turns the wheel
        // forward by 90°.
        m_targetRotation %= 360f;
        m_audio.Play();
        foreach(RingPuzzleRing ring in AffectedRings)
        {
            ring.Turn(1);
        }
    }
}
