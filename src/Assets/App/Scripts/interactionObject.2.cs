/*
 * Empty component with only a constructor and an empty Main.
 */
using UnityEngine;
[System.Serializable]
 public class interactionObject : MonoBehaviour {
public interactionObject() {
}
public virtual void Main() {
}
}
