/*
 * A switch that toggles every linked door each time it is used, and on its first use marks an
 * optional section as solved.
 */
using System.Collections.Generic;
using UnityEngine;

public class MazePuzzleSwitch : InteractableThing
{
    public Material OnMat;
    public Material OffMat;

    public bool On;

    public List<MazePuzzleDoor> Doors;

    private AudioSource m_audioSource;
    private MeshRenderer m_meshRenderer;

    public SectionSolvedComponent ObeliskToSolve;

    private void Start()
    {
        m_audioSource = GetComponent<AudioSource>();
        m_meshRenderer = GetComponent<MeshRenderer>();
    }

    /// <summary>
    /// Draws red lines in the editor from the switch to each linked door while the switch is
    /// selected.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        foreach (MazePuzzleDoor d in Doors)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(transform.position, d.transform.position);
        }
    }

    public override bool CanInteract()
    {
        return true;
    }

    public override void Interact()
    {
        // The section is solved on the first use, whatever state the doors are in; a null
        // ObeliskToSolve skips this step.
        if(ObeliskToSolve != null && ObeliskToSolve.Solved == false)
        {
            ObeliskToSolve.SetSolved(true);
        }

        On = !On;
        foreach (MazePuzzleDoor d in Doors)
        {
            d.Toggle();

            // Sound and material are updated inside the loop, so with an empty Doors list On still
            // flips but the switch stays silent and keeps its old material.
            m_audioSource.Play();
            m_meshRenderer.material = On ? OnMat : OffMat;
        }
    }
}
