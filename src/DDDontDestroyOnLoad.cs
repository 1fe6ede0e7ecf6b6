/*
 * Keeps the attached GameObject alive across scene loads from its Awake.
 */
using UnityEngine;

public class DDDontDestroyOnLoad : MonoBehaviour {
    void Awake() {
        Object.DontDestroyOnLoad(gameObject);
    }
}
