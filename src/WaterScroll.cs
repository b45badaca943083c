using UnityEngine;

public class WaterScroll : MonoBehaviour
{
	
	MeshRenderer m_renderer;
	float m_scrollin;
	public float Speed;
	
	// Use this for initialization
	void Start ()
	{
		m_renderer = GetComponent<MeshRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_scrollin += Time.deltaTime * Speed;
		// Wraps the offset back by one, e.g. 1.03 becomes 0.03, keeping it near 0..1.
		if (m_scrollin > 1f) m_scrollin--;
		
		m_renderer.material.mainTextureOffset = new Vector2(0, m_scrollin);
	}
}
