/*
 * A toggle button that adds its Voltage when switched on and removes it when switched off. It can
 * be used until the section is solved, but presses are ignored while the fuse is tripped.
 */
using UnityEngine;

public class PowerPuzzleButtonComponent : InteractableThing
{
    public PowerPuzzle Puzzle;
    public int Voltage;
    public Material ButtonOffMat;
    public Material ButtonOnMat;

    public bool ButtonOn;

    private MeshRenderer m_meshRenderer;

    // Use this for initialization
    private void Start ()
    {
        m_meshRenderer = GetComponent<MeshRenderer>();
    }

    public override bool CanInteract()
    {
        return Puzzle.Obelisk.Solved == false;
    }

    public override void Interact()
    {
        if(Puzzle.FuseTripped)
        {
            return;
        }

        if (ButtonOn)
        {
            // The button changes state before AddVoltage, so a press that trips the fuse is then
            // switched off again by Reset along with the rest.
            ButtonOn = false;
            m_meshRenderer.material = ButtonOffMat;
            Puzzle.AddVoltage(-Voltage);
        }
        else
        {
            ButtonOn = true;
            m_meshRenderer.material = ButtonOnMat;
            Puzzle.AddVoltage(Voltage);
        }
    }

    public void Reset()
    {
        ButtonOn = false;
        m_meshRenderer.material = ButtonOffMat;
    }
}
