/*
 * A gem that flips its own on/off state when used, and also flips one other gem hit within 2 units
 * along each of its right, left, up and down axes. Each flip swaps the material and starts a shake
 * that fades out around the gem's starting position. The gem that was used shakes at amplitude 1
 * and its neighbours at 0.75.
 */
using System.Collections.Generic;
using UnityEngine;

public class LightsoutGemComponent : InteractableThing
{
    public bool On;
    public Material OnMat;
    public Material OffMat;

    private MeshRenderer m_meshRenderer;

    private Vector3 m_right;
    private Vector3 m_up;

    private float m_wobbleTimer;
    private float m_wobbleAmplitude;

    private Vector3 m_rootPos;
    public List<AudioClip> GemHits;
    private AudioSource m_audioSource;
    
    private void Awake()
    {
        // The axes and rest position are stored once, so the ray directions stay fixed and the
        // shake always centres on the original spot.
        m_right = transform.right;
        m_up = transform.up;
        m_rootPos = transform.position;
        m_audioSource = GetComponent<AudioSource>();
    }

    // Use this for initialization
    private void Start ()
    {
        m_meshRenderer = GetComponent<MeshRenderer>();
        UpdateSelf();
    }
	
	// Update is called once per frame
	private void Update ()
    {
		if(m_wobbleTimer >= 0f)
        {
            // The timer starts at 2π and falls by 10 times the amplitude each second, so at
            // amplitude 1 the shake lasts about 0.63 s.
            m_wobbleTimer -= Time.deltaTime * 10f * m_wobbleAmplitude;
            m_wobbleTimer = Mathf.Clamp(m_wobbleTimer, 0f, 2f * Mathf.PI);

            // Each axis gets a random offset of up to 0.1 times the amplitude, scaled down
            // linearly as the timer runs out.
            Vector3 random = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * m_wobbleAmplitude * m_wobbleTimer / (2f * Mathf.PI) * .1f;
            transform.position = m_rootPos + random;
        }
	}

    public override bool CanInteract()
    {
        return true;
    }

    public override void Interact()
    {
        m_audioSource.PlayOneShot(GemHits[Random.Range(0,GemHits.Count)]);
        Toggle(1f);
        EmitRays();
    }

    private void EmitRays()
    {
        EmitRay(m_right);
        EmitRay(-m_right);
        EmitRay(m_up);
        EmitRay(-m_up);
    }

    private void EmitRay(Vector3 _forward)
    {
        RaycastHit[] hits = Physics.RaycastAll(transform.position, _forward, 2f);
        if(hits.Length >0)
        {
            foreach (RaycastHit hit in hits)
            {
                // The gem's own collider is skipped, and only the first other gem in the returned
                // hits is toggled.
                if (hit.collider.gameObject == gameObject)
                {
                    continue;
                }

                LightsoutGemComponent gem = hit.collider.GetComponent<LightsoutGemComponent>();
                if (gem != null)
                {
                    // Neighbours are flipped through Toggle rather than Interact, so a flip never
                    // spreads past the adjacent gems.
                    gem.Toggle(0.75f);
                    break;
                }
            }
        }
    }

    private void Toggle(float _wobbleAmp)
    {
        m_wobbleAmplitude = _wobbleAmp;
        m_wobbleTimer = 2f * Mathf.PI;

        On = !On;
        UpdateSelf();
    }

    private void UpdateSelf()
    {
        m_meshRenderer.material = On ? OnMat : OffMat;
    }
}
