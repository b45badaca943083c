/*
 * Holds a node's type, its linked nodes and an optional InteractableThing. Notify plays the
 * object's AudioSource, which Start looks up.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraNode : MonoBehaviour
{
    public enum NodeType
    {
        Move,
        Interactive
    }

    public NodeType Nodetype;
    public List<CameraNode> ConnectedNodes = new List<CameraNode>();
    public bool Active = true;
    public float Radius = .5f;
    public bool UseCustomUpVector;
    public InteractableThing InteractableComponent;

    private AudioSource m_audioSource;

    // Use this for initialization
    private void Start()
    {
        m_audioSource = GetComponent<AudioSource>();
    }

    public void Notify()
    {
        // This is null before Start has run or when the object has no AudioSource, and Notify then
        // does nothing.
        if (m_audioSource != null)
        {
            m_audioSource.Play();
        }
    }
}
