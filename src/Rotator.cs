using UnityEngine;

public class Rotator : MonoBehaviour
{
    public Vector3 RotationSpeed;

    private GuiCeremony m_master;

    // Use this for initialization
    private void Start ()
    {
        // One GuiCeremony must exist in the scene at start.
        m_master = FindObjectOfType<GuiCeremony>();
    }
	
	// Update is called once per frame
	private void Update ()
    {
		// Speeds are in degrees per second on each axis. The shared multiplier scales every
		// Rotator together.
		transform.Rotate(RotationSpeed.x * Time.deltaTime * m_master.RotatorMultiplier, RotationSpeed.y * Time.deltaTime * m_master.RotatorMultiplier, RotationSpeed.z * Time.deltaTime * m_master.RotatorMultiplier);
	}
}
