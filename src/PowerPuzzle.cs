/*
 * Adds up the voltage from toggle buttons. Reaching TargetVoltage exactly solves the section;
 * going over it trips the fuse, sets the voltage to zero and switches every button off. While the
 * fuse is tripped all changes are ignored until ResetFuse. Update drives the orb's colour,
 * emission and hum from a smoothed ratio of current to target voltage.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerPuzzle : MonoBehaviour
{
    public int TargetVoltage = 59;
    public SectionSolvedComponent Obelisk;

    public int CurrentVoltage;

    [Header("The ORRRRBBB!")]
    public MeshRenderer Orb;
    public AudioSource OrbAudio;
    public Gradient DiffuseColour;
    public Gradient EmissionColour;
    public float VolumeLow;
    public float VolumeHigh;
    public float PitchLow;
    public float PitchHigh;

    [Header("FUSE!")]
    public bool FuseTripped = false;
    public List<PowerPuzzleButtonComponent> Buttons;
    public PowerPuzzleFuseButton FuseButton;

    private float m_lerpedParam;
    private float m_lerpVelocity;

    // Use this for initialization
    private void Start ()
    {

    }
	
	// Update is called once per frame
	private void Update ()
    {
        // For example, 30 of 59 gives about 0.51; SmoothDamp with 0.2 s lets the orb ease toward
        // that value, and fade back down after a trip.
        float param = Mathf.Clamp01((float)CurrentVoltage / TargetVoltage);
        m_lerpedParam = Mathf.SmoothDamp(m_lerpedParam, param, ref m_lerpVelocity, 0.2f);

        OrbAudio.enabled = m_lerpedParam > 0f;

        Color diffColour = DiffuseColour.Evaluate(m_lerpedParam);
        Color emisColour = EmissionColour.Evaluate(m_lerpedParam);

        float vol = Mathf.Lerp(VolumeLow, VolumeHigh, m_lerpedParam);
        float pitch = Mathf.Lerp(PitchLow, PitchHigh, m_lerpedParam);

        Orb.material.color = diffColour;
        Orb.material.SetColor("_EmissionColor", emisColour);

        OrbAudio.volume = vol;
        OrbAudio.pitch = pitch;
    }

    public void AddVoltage(int _v)
    {
        if(FuseTripped)
        {
            return;
        }

        CurrentVoltage += _v;

        CheckForWin();
    }

    private void CheckForWin()
    {
        // Solving does not lock the voltage, so going over the target later still trips the fuse.
        if (Obelisk.Solved == false && CurrentVoltage == TargetVoltage)
        {
            Obelisk.SetSolved(true);
        }

        if(CurrentVoltage > TargetVoltage)
        {
            FuseTripped = true;
            FuseButton.SetTripped(FuseTripped);

            // The voltage is set to zero here because every button is switched off just below,
            // which keeps the total equal to the sum of lit buttons.
            CurrentVoltage = 0;

            foreach(PowerPuzzleButtonComponent b in Buttons)
            {
                b.Reset();
            }
        }
    }

    public void ResetFuse()
    {
        FuseTripped = false;
        FuseButton.SetTripped(FuseTripped);
    }
}
