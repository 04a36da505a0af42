/*
 * Hides the object by moving it 100 units above the Y recorded at Start, and shows it by returning
 * it to that Y.
 */
using UnityEngine;
[System.Serializable]
public class PadLockController : MonoBehaviour {
	public float origionalY = 5.0F;
	public virtual void Start () {
		// Replaces the default of 5, so hideMe or showMe called before Start work from 5.
		origionalY = transform.position.y;
	}
	public virtual void hideMe () {
		var rb = transform.position;
		rb.y = (origionalY + 100);
		transform.position = rb;
	}
	public virtual void showMe () {
		var rb = transform.position;
		rb.y = (origionalY);
		transform.position = rb;
	}
	// Update is called once per frame
	public virtual void Update () {
	}
}
