// Stand-in for the scene-manager asset's SMFadeTransition: the fade shown between screens, while one exists.
using UnityEngine;

/// <summary>A fade between screens; <see cref="Instance"/> is the one in the scene, or null when there is none.</summary>
public class SMFadeTransition : MonoBehaviour
{
    public static SMFadeTransition Instance => FindObjectOfType<SMFadeTransition>();
}
