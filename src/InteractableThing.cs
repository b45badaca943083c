/*
 * Base class whose subclasses define CanInteract and Interact.
 */
using UnityEngine;

public abstract class InteractableThing : MonoBehaviour
{
    public abstract bool CanInteract();

    public abstract void Interact();
}
