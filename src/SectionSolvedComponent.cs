/*
 * Switches a section between unsolved and solved looks; Start reapplies the inspector's Solved
 * value, and SetSolved toggles rotators, audio, particle emission, material, icon, light and
 * crystal together.
 */
using UnityEngine;
using System.Collections.Generic;

public class SectionSolvedComponent : MonoBehaviour
{
	public Material UnsolvedMaterial;
	public Material SolvedMaterial;
	public SpriteRenderer SolvedIcon;
	public LensFlare SolvedLight;
	public bool Solved;
	
	MeshRenderer m_meshRenderer;
	
	[Header("Ceremony")]
	public List<Rotator> RotatorsToEnable;
	public List<AudioSource> AudioSourcesToEnable;
	public List<InteractableThing> InteractiveThings;
	public List<ParticleSystem> Particles;
	
	public DeskCrystal Crystal;
	
	// Use this for initialization
	void Start ()
	{
		m_meshRenderer = GetComponent<MeshRenderer>();
		SetSolved(Solved);
	}
	
	public void SetSolved(bool _solved)
	{
		// The chime plays only on an unsolved-to-solved change, so a section already marked solved
		// in the inspector starts silently.
		if (_solved && !Solved) {
			GetComponent<AudioSource>().Play();
		}
		
		foreach(var rotator in RotatorsToEnable)
		{
			rotator.enabled = _solved;
		}
		foreach(var audio in AudioSourcesToEnable)
		{
			audio.enabled = _solved;
		}
		foreach(var it in InteractiveThings) {
			// Interact runs on every solved call and is never undone when unsolving.
			if (_solved) it.Interact();
		}
		foreach (var particles in Particles) {
			var e = particles.emission;
			e.enabled = _solved;
		}
		
		// Solved is assigned only here, after the check above has compared against the previous
		// state.
		Solved = _solved;
		m_meshRenderer.material = Solved ? SolvedMaterial : UnsolvedMaterial;
		SolvedIcon.gameObject.SetActive(Solved);
		SolvedLight.enabled = Solved;
		Crystal.SetOn(Solved);
	}
}
