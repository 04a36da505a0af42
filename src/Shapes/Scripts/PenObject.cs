/*
 * Component with an empty init hook and no state or behaviour of its own.
 */
using UnityEngine;
[System.Serializable]
 public class PenObject : MonoBehaviour {
public virtual void init(){} 
public PenObject() {
}
public virtual void Main() {
}
}
