/*
 * Plain block that adds nothing to BlockBase's behaviour.
 */
using UnityEngine;
[System.Serializable]
public class DefaultBlock : BlockBase {
}
