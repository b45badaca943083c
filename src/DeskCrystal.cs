using UnityEngine;

public class DeskCrystal : MonoBehaviour
{
    public Material OnMat;
    public Material OffMat;
    public bool On;

    private MeshRenderer m_meshRenderer;

    // Awake, not Start: SectionSolvedComponent.Start may call SetOn before this crystal's Start has run
    private void Awake()
    {
        m_meshRenderer = GetComponent<MeshRenderer>();
    }

    public void SetOn(bool _on)
    {
        On = _on;
        m_meshRenderer.material = On ? OnMat : OffMat;
    }
}
