/*
 * Holds audio clips and keeps this component alive across scene loads.
 */
using UnityEngine;
[System.Serializable]
public class SoundImports : MonoBehaviour {
    public AudioClip[] sounds;
    public virtual void Start() {
        DontDestroyOnLoad(this);
    }
}
