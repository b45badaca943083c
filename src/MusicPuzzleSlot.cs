/*
 * Insert snaps the box to SlotPoint's position and rotation and links box and slot to each other;
 * Eject returns the box to its start and clears both links, so Box must be set before Eject is
 * called.
 */
using UnityEngine;

public class MusicPuzzleSlot : MonoBehaviour
{
    public Transform SlotPoint;
    public MusicPuzzleBox Box;

	// Use this for initialization
	private void Start ()
    {

	}

    public void Insert(MusicPuzzleBox _musicPuzzleBox)
    {
        _musicPuzzleBox.CurrentSlot = this;
        Box = _musicPuzzleBox;
        _musicPuzzleBox.transform.position = SlotPoint.position;
        _musicPuzzleBox.transform.rotation = SlotPoint.rotation;
    }

    public void Eject()
    {
        Box.ResetTransform();
        Box.CurrentSlot = null;
        Box = null;
    }
}
