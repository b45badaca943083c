/*
 * Shows the On material while the fuse is tripped and can be used only then, and only before
 * solving; use calls ResetFuse, which switches the material back through SetTripped.
 */
using UnityEngine;

public class PowerPuzzleFuseButton : InteractableThing
{
    public PowerPuzzle Puzzle;

    public Material Off;
    public Material On;

    private MeshRenderer m_meshRenderer;

    private void Start()
    {
        m_meshRenderer = GetComponent<MeshRenderer>();
        // Matches the material to the puzzle's fuse state at load.
        SetTripped(Puzzle.FuseTripped);
    }

    public void SetTripped(bool _fuseTripped)
    {
        m_meshRenderer.material = _fuseTripped ? On : Off;
    }

    public override bool CanInteract()
    {
        return Puzzle.Obelisk.Solved == false && Puzzle.FuseTripped == true;
    }

    public override void Interact()
    {
        Puzzle.ResetFuse();
    }
}
