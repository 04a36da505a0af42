/*
 * Component with no members; DropEngine holds a reference to it.
 */
using UnityEngine;

[System.Serializable]
public class DropObject : MonoBehaviour {
}
