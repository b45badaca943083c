/*
 * Traces a laser from this object along its forward axis whenever it is used. The beam bounces off
 * any collider whose GameObject is named "Shiny" and ends at the first other hit, or where nothing
 * is hit within 20 units. A hit on an object named "Target" solves the puzzle, tells the linked
 * section component and swaps the gem to its solved material. The traced points are drawn by the
 * line renderer and the beam's sound plays for three seconds, which Update counts down. Use is
 * refused while the beam is showing and after solving.
 */
using System.Collections.Generic;
using UnityEngine;

public class LaserPuzzleComponent : InteractableThing
{
    public LineRenderer Laser;
    public MeshRenderer TargetGemRenderer;
    public Material TargetGemOffMat;
    public Material TargetGemSolvedMat;
    public SectionSolvedComponent SolvedObelisk;

    /// <summary>
    /// Holds the start point, then each mirror hit point, then the end point; it is rebuilt from
    /// scratch on every use.
    /// </summary>
    private List<Vector3> m_laserPoints;
    private bool Solved;

    private float m_laserOnTime;
    private AudioSource m_audioSource;

	// Use this for initialization
	private void Start ()
    {
        m_audioSource = GetComponent<AudioSource>();
        m_laserPoints = new List<Vector3>();
        TargetGemRenderer.material = TargetGemOffMat;
    }

    // Update is called once per frame
    private void Update()
    {
		// The countdown only runs while unsolved, so a beam that reached the target is never
		// hidden.
		if(m_laserOnTime > 0f && Solved == false)
        {
            m_laserOnTime -= Time.deltaTime;
            if (m_laserOnTime <= 0f)
            {
                HideLaser();
            }
        }
	}

    public override bool CanInteract()
    {
        return Solved == false && m_laserOnTime <= 0f;
    }

    public override void Interact()
    {
        RecalculateLaserPath();
        ShowLaser();
    }

    private void ShowLaser()
    {
        m_audioSource.Play();
        // Sets the vertex count first so the renderer holds exactly as many points as SetPositions
        // supplies.
        Laser.SetVertexCount(m_laserPoints.Count);
        Laser.SetPositions(m_laserPoints.ToArray());
        m_laserOnTime = 3f;
    }

    private void HideLaser()
    {
        m_audioSource.Stop();
        Laser.SetVertexCount(0);
    }

    private void RecalculateLaserPath()
    {
        m_laserPoints.Clear();

        Vector3 pos = transform.position;
        Vector3 forward = transform.forward;

        bool done = false;

        int protect = 0;

        m_laserPoints.Add(pos);

        // protect caps the trace at 1000 raycasts, so two mirrors facing each other cannot loop
        // forever; the drawn path then ends at the last mirror point.
        while (done == false && protect < 1000)
        {
            RaycastHit hit;

            bool hasBeenHit = Physics.Raycast(pos, forward, out hit, 20f);

            if(hasBeenHit)
            {
                // Matching is by the exact GameObject name, so a renamed mirror or target acts as
                // a plain blocker.
                if(hit.collider.gameObject.name == "Shiny")
                {
                    pos = hit.point;
                    m_laserPoints.Add(pos);
                    // The next ray starts on the mirror surface at the hit point, heading along
                    // the reflected direction.
                    forward = Vector3.Reflect(forward, hit.normal);
                }
                else if(hit.collider.gameObject.name == "Target")
                {
                    Solved = true;
                    SolvedObelisk.SetSolved(true);
                    TargetGemRenderer.material = TargetGemSolvedMat;
                    m_laserPoints.Add(hit.point);
                    done = true;
                }
                else
                {
                    m_laserPoints.Add(hit.point);
                    done = true;
                }
            }
            else
            {
                done = true;
            }

            ++protect;
        }
    }
}
