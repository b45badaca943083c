/*
 * A box that can be used only while it sits in no slot; using it asks the puzzle to put it in the
 * next free slot. ResetTransform restores the position and local rotation recorded at Start when
 * the box is ejected. Order is the slot index it must end up in.
 */
using UnityEngine;

public class MusicPuzzleBox : InteractableThing
{
    public MusicPuzzleSlot CurrentSlot;
    public MusicPuzzle Puzzle;
    public AudioClip ClipToPlay;
    public int Order;

    private Vector3 m_initialPos;
    private Quaternion m_initialRot;

    public MeshRenderer Gem;
    public Material GemOn;
    public Material GemOff;

    private void Start()
    {
        m_initialPos = transform.position;
        m_initialRot = transform.localRotation;
    }

    public override bool CanInteract()
    {
        return CurrentSlot == null;
    }

    public override void Interact()
    {
        Puzzle.InsertBoxIntoNextFreeSlot(this);
    }

    public void SetGemOn(bool _on)
    {
        Gem.material = _on ? GemOn : GemOff;
    }

    public void ResetTransform()
    {
        transform.position = m_initialPos;
        transform.localRotation = m_initialRot;
    }
}
