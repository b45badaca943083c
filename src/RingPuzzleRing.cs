/*
 * A ring with seven positions that eases toward the angle of its target position and lights its
 * gem when close to 180°. Start replaces any TargetRotation set in the inspector with
 * InitialRotation.
 */
using UnityEngine;

public class RingPuzzleRing : MonoBehaviour
{
    public int InitialRotation;
    public int TargetRotation;

    private float m_currentRotation;
    private float m_targetRotation;
    private float m_angleV;

    private Quaternion m_rotation;


    [Header("Gem")]
    public MeshRenderer Gem;
    public Material GemOn;
    public Material GemOff;
    public bool GemActive;

    // Use this for initialization
    private void Start ()
    {
        m_rotation = transform.localRotation;
        TargetRotation = InitialRotation;
        UpdateRotation();
    }

    private void UpdateRotation()
    {
        // 51.429 is about 360/7; for example, position 3 gives about 334.3°, far from 180°, while
        // only position 0 gives 180° and lights the gem.
        m_targetRotation = 180f + 51.429f * TargetRotation;
        // m_currentRotation starts at 0, so after load the ring turns over about a second into its
        // start position.
        m_currentRotation = Mathf.SmoothDampAngle(m_currentRotation, m_targetRotation, ref m_angleV, 1f);

        transform.localRotation = Quaternion.Euler(m_rotation.eulerAngles.x, m_rotation.eulerAngles.y, m_currentRotation);

        GemActive = Mathf.Abs(Mathf.DeltaAngle(m_currentRotation, 180f)) < 5f;
        Gem.material = GemActive ? GemOn : GemOff;
    }
	
	// Update is called once per frame
	private void Update ()
    {
        UpdateRotation();
    }

    public void Turn(int _rotations)
    {
        TargetRotation += _rotations;
        // The modulo keeps positive turns within 0–6.
        TargetRotation %= 7;
    }
}
