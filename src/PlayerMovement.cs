using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

public class PlayerMovement : MonoBehaviour
{
    private float m_speed = 1.0f;

    public MouseLook Mouselook;

    [Header("Camera")]
    public Transform CameraGuy;
    public Transform GimbleGuy;

    [Header("Mouse Cursor")]
    public Image Cursor;

    public Sprite IdleCursor;
    public Sprite MoveCursor;
    public Sprite UseCursor;

    [Header("Movement")]
    public CameraNode CurrentNode;
    public CameraNode NextNode;
    private bool m_moving;
    private float m_movementParam;

    private Vector3 m_previousUp;
    private bool m_enabled;

    [Header("Audio")]
    public List<AudioClip> Footsteps;
    private float m_distanceMeasurer;
    public float FootstepDistance = .8f;
    private AudioSource m_audioSource;

    private void Start()
    {
        m_audioSource = GetComponent<AudioSource>();
        Mouselook.Init(transform, CameraGuy);
        transform.position = CurrentNode.transform.position;
        m_previousUp = transform.up;
    }

    private void Update()
    {
        // While disabled, only the cursor lock is kept up. Looking, moving and footsteps all
        // pause.
        if (!m_enabled)
        {
            Mouselook.UpdateCursorLock();
            return;
        }

        if (m_moving == false)
        {
            UpdateLooking();
        }
        else
        {
            Mouselook.LookRotation(transform, CameraGuy);

            Cursor.sprite = IdleCursor;

            // Clicking during a move sets the parameter to 1, which jumps to the destination this
            // frame.
            if (Input.GetMouseButtonDown(0))
            {
                m_movementParam = 1f;
            }

            // m_speed is 4 / distance, clamped to 0.5 to 3. An 8-unit move takes 2 s, a 2-unit
            // move 0.5 s, and anything under about 1.33 units is capped at 3.
            m_movementParam += Time.deltaTime * m_speed;

            float lerpParam = Mathf.SmoothStep(0f, 1f, m_movementParam);
            Vector3 forward = (NextNode.transform.position - CurrentNode.transform.position).normalized;
            Vector3 newPos = Vector3.Lerp (CurrentNode.transform.position, NextNode.transform.position, lerpParam);
            Vector3 prevPos = transform.position;
            transform.position = newPos;

            // Distance is only counted for moves shorter than 30 units, so longer moves play no
            // footsteps.
            if (Vector3.Distance(CurrentNode.transform.position, NextNode.transform.position) < 30f)
            {
                m_distanceMeasurer += (newPos - prevPos).magnitude;
            }

            Vector3 currentUp = CurrentNode.UseCustomUpVector ? CurrentNode.transform.up : Vector3.up;

            // SmoothStep clamps to 1, so arrival happens once the parameter reaches 1.
            if (lerpParam >= 1f)
            {
                CurrentNode = NextNode;
                m_previousUp = currentUp;
                m_moving = false;
            }
        }

        // Subtracting keeps the leftover distance for the next step. At most one step plays per
        // frame.
        if(m_distanceMeasurer >= FootstepDistance)
        {
            m_distanceMeasurer -= FootstepDistance;

            AudioClip clip = Footsteps[Random.Range(0, Footsteps.Count)];
            m_audioSource.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// This locks the cursor whenever input is enabled.
    /// </summary>
    public void SetEnabled(bool _enabled)
    {
        Mouselook.SetCursorLock(_enabled);
        m_enabled = _enabled;
    }

    private void UpdateLooking()
    {
        Mouselook.LookRotation(transform, CameraGuy);

        // The ray comes from the screen centre, and each node is tested as a sphere of
        // node.Radius.
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(.5f, .5f, 0));
        Debug.DrawRay(ray.origin, ray.direction);

        var nodesInView = CurrentNode.ConnectedNodes.Where(_x => _x.Active).ToList();

        CameraNode hitNode = null;

        foreach(CameraNode node in nodesInView)
        {
            Vector3 nodeToCentreVec = node.transform.position - ray.origin;

            // The direction is normalized, so dot is the distance along the ray to the closest
            // approach. Nodes behind the camera are skipped.
            float dot = Vector3.Dot(nodeToCentreVec, ray.direction);

            if (dot <= 0)
            {
                continue;
            }

            Vector3 p = ray.origin + ray.direction * dot;

            float dist = (p - node.transform.position).magnitude;

            if(dist <= node.Radius)
            {
                float distanceToNode = (node.transform.position - ray.origin).magnitude;
                // Only the "InteractionBlockers" layer can block a node. The first unblocked node
                // in ConnectedNodes order wins, not the nearest.
                if (Physics.Raycast(ray, distanceToNode, LayerMask.GetMask("InteractionBlockers")) == false)
                {
                    hitNode = node;
                    break;
                }
            }
        }

        if(hitNode != null)
        {
            // Every non-Move node needs an InteractableComponent, because CanInteract is called on
            // it here.
            Cursor.sprite = hitNode.Nodetype == CameraNode.NodeType.Move ? MoveCursor : (hitNode.InteractableComponent.CanInteract() ? UseCursor : IdleCursor);

            if (Input.GetMouseButtonDown (0))
            {
                if (hitNode.Nodetype == CameraNode.NodeType.Move)
                {
                    m_moving = true;
                    NextNode = hitNode;
                    m_movementParam = 0f;
                    m_speed = Mathf.Clamp(2f / ((hitNode.transform.position - transform.position).magnitude * 0.5f), 0.5f, 3f);
                }
                else if(hitNode.Nodetype == CameraNode.NodeType.Interactive)
                {
                    // CanInteract is checked again at click time, before Notify and Interact run.
                    if (hitNode.InteractableComponent.CanInteract())
                    {
                        hitNode.Notify();
                        hitNode.InteractableComponent.Interact();
                    }
                }
            }
        }
        else
        {
            Cursor.sprite = IdleCursor;
        }
    }
}
