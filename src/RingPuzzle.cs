/*
 * Each frame until solved, checks every ring's GemActive; once all are lit, it solves the section
 * and sets Active to false on each listed camera node.
 */
using System.Collections.Generic;
using UnityEngine;

public class RingPuzzle : MonoBehaviour
{
    public SectionSolvedComponent Obelisk;
    public List<RingPuzzleRing> Rings;

    public List<CameraNode> NodesToHaltWhenSolved;
    
    // Use this for initialization
    private void Start ()
    {
		
	}
	
	// Update is called once per frame
	private void Update ()
    {
		if(Obelisk.Solved == false)
        {
            foreach(RingPuzzleRing ring in Rings)
            {
                // An empty Rings list passes this check, so the section would be solved on the
                // first frame.
                if(ring.GemActive == false)
                {
                    return;
                }
            }

            Obelisk.SetSolved(true);
            foreach (CameraNode n in NodesToHaltWhenSolved)
            {
                n.Active = false;
            }
        }
	}
}
