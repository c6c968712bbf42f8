/*
 * Attaches a component whose Awake does nothing when loaded.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
    private void Awake() {
        
    }
}
