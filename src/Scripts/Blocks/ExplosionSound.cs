using UnityEngine;
[System.Serializable]
public class ExplosionSound : MonoBehaviour {
    // Public variables
    public float t = 3.00f;
    public virtual void Awake() {
        // Play the source
        var source = gameObject.GetComponent(typeof(AudioSource)) as AudioSource;
        if ((source != null) && SoundControlButton.soundEnabled) {
            source.Play();
        }
        // Remove at the end
        Invoke("RemoveMe", t);
    }
    public virtual void RemoveMe() {
        // Remove self
        Destroy(gameObject, 1);
    }
}
