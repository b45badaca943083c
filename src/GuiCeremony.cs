/*
 * Holds a single tunable float, RotatorMultiplier, which defaults to 1.
 */
using UnityEngine;

public class GuiCeremony : MonoBehaviour
{
    public float RotatorMultiplier = 1f;
}
