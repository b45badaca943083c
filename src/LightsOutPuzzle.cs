/*
 * Each frame until the section is solved, compares every gem's On flag with a fixed pattern and
 * marks the section solved once all of them match.
 */
using System.Collections.Generic;
using UnityEngine;

public class LightsOutPuzzle : MonoBehaviour
{
    public List<LightsoutGemComponent> Gems;
    private List<bool> m_solution;

    public SectionSolvedComponent Obelisk;

    // Use this for initialization
    private void Start ()
    {
        // The pattern is indexed like Gems, so entries 5, 6, 9 and 10 must be on and the rest off;
        // Gems must hold no more than these 16 entries.
        m_solution = new List<bool>
        {
            false,
            false,
            false,
            false,
            false,
            true,
            true,
            false,
            false,
            true,
            true,
            false,
            false,
            false,
            false,
            false
        };
	}
	
	// Update is called once per frame
	private void Update ()
    {
		if(Obelisk.Solved == false)
        {
            ValidateGemsComplete();
        }
	}

    private void ValidateGemsComplete()
    {
        for(int i = 0; i != Gems.Count; ++i)
        {
            if(m_solution[i] != Gems[i].On)
            {
                return;
            }
        }

        Obelisk.SetSolved(true);
    }
}
