/*
 * Keeps the object it is attached to alive across scene loads.
 */
using UnityEngine;

public class DontDestroyEffect : MonoBehaviour {

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
