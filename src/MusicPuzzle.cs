/*
 * A sequencing puzzle in which each box that is used goes into the next empty slot. When the last
 * slot fills, each slot's clip plays 2.6 seconds apart while that box's gem lights up. The boxes'
 * Order values are then checked to run 0, 1, 2 and so on along the slots. A match solves the
 * section; otherwise every box is ejected back to its start, a sound plays and loading begins
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicPuzzle : MonoBehaviour
{
    public enum State
    {
        Loading,
        Playing,
        Resolving,
        Solved
    }

    public List<MusicPuzzleSlot> Slots;
    public State CurrentState;
    public AudioSource Source;

    private int m_nextFreeSlotIndex;
    private int m_currentPlaySlot;
    private float m_timeToNextPlaySlot;

    public SectionSolvedComponent Obelisk;

    private AudioSource m_audioSource;

    // Use this for initialization
    private void Start ()
    {
        CurrentState = State.Loading;
        m_nextFreeSlotIndex = 0;
        m_audioSource = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	private void Update ()
    {
		if(CurrentState == State.Playing)
        {
            // The timer is set to 0 when playback starts, so the first clip plays one frame later.
            if(m_timeToNextPlaySlot >= 0f)
            {
                m_timeToNextPlaySlot -= Time.deltaTime;
                return;
            }

            // For example, with 3 slots the clips play at counts 0, 1 and 2, which leaves the
            // count at 3; after the last 2.6 s wait it rises to 4, and the next frame moves to
            // Resolving.
            if(m_currentPlaySlot == Slots.Count + 1)
            {
                CurrentState = State.Resolving;
                return;
            }

            if(m_currentPlaySlot < Slots.Count)
            {
                Source.PlayOneShot(Slots[m_currentPlaySlot].Box.ClipToPlay);
            
                m_timeToNextPlaySlot = 2.6f;
                m_currentPlaySlot++;

                // This runs after the increment, so index+1 == m_currentPlaySlot lights the box
                // whose clip just started.
                UpdateGems(false);
            }
            else
            {
                m_currentPlaySlot++;
            }
        }
        else if(CurrentState == State.Resolving)
        {
            UpdateGems(true);

            bool solved = true;

            int order = 0;

            foreach(MusicPuzzleSlot s in Slots)
            {
                int boxOrder = s.Box.Order;

                // Each box's Order must equal its slot's position in Slots.
                if(boxOrder != order)
                {
                    solved = false;
                    break;
                }

                ++order;
            }

            if(solved == true)
            {
                Obelisk.SetSolved(true);
                CurrentState = State.Solved;
            }
            else
            {
                m_nextFreeSlotIndex = 0;
                foreach (MusicPuzzleSlot s in Slots)
                {
                    s.Eject();
                }

                m_audioSource.Play();

                CurrentState = State.Loading;
            }
        }
	}

    private void UpdateGems(bool _allOff)
    {
        int index = 0;
        foreach (MusicPuzzleSlot s in Slots)
        {
            if(_allOff == true)
            {
                s.Box.SetGemOn(false);
            }
            else
            {
                s.Box.SetGemOn(index + 1 == m_currentPlaySlot);
                ++index;
            }
        }
    }

    /// <summary>
    /// Fills slots strictly in order; once the final slot fills, playback begins from slot 0.
    /// </summary>
    public void InsertBoxIntoNextFreeSlot(MusicPuzzleBox _musicPuzzleBox)
    {
        m_audioSource.Play();
        MusicPuzzleSlot nextFreeSlot = Slots[m_nextFreeSlotIndex];
        nextFreeSlot.Insert(_musicPuzzleBox);
        ++m_nextFreeSlotIndex;

        if (m_nextFreeSlotIndex == Slots.Count)
        {
            CurrentState = State.Playing;
            m_timeToNextPlaySlot = 0f;
            m_currentPlaySlot = 0;
        }
    }
}
