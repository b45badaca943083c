/*
 * The petals start hidden at zero scale; the first use reveals them, and Update grows them to
 * their original scale over about two seconds with an elastic ease-out.
 */
using System;
using UnityEngine;

public class MirrorPuzzlePetals : InteractableThing
{
    private Vector3 m_fullScale;
    public bool On;
    private float m_scaleAnim;
    private MeshRenderer m_meshRenderer;

    // Use this for initialization
    private void Start()
    {
        m_meshRenderer = GetComponent<MeshRenderer>();
        m_fullScale = transform.localScale;
        m_meshRenderer.enabled = false;
        transform.localScale = Vector3.zero;
    }

    // Update is called once per frame
    private void Update()
    {
        if (On && m_scaleAnim <= 1f)
        {
            m_scaleAnim += Time.deltaTime * .5f;
            // Clamping cuts off the elastic curve's overshoot above 1, so the petals never grow
            // past their full scale.
            float elasticEase = Mathf.Clamp01((float)ElasticEaseOut(m_scaleAnim, 0, 1, 1));
            transform.localScale = Vector3.Lerp(Vector3.zero, m_fullScale, elasticEase);
        }
    }

    /// <summary>
    /// Elastic ease-out from start b by change c over duration d, with a period of 0.3·d; at t=0
    /// the sine term is sin(-π/2), which gives exactly b, and at t=d it returns b+c.
    /// </summary>
    public static double ElasticEaseOut(double t, double b, double c, double d)
    {
        if ((t = t / d) == 1) return b + c;

        double p = d * .3;
        double s = p / 4;

        return (c * Math.Pow(2, -10 * t) * Math.Sin((t * d - s) * (2 * Math.PI) / p) + c + b);
    }

    public override bool CanInteract()
    {
        return true;
    }

    public override void Interact()
    {
        m_meshRenderer.enabled = true;
        On = true;
    }
}
