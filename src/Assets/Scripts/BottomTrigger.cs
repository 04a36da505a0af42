using UnityEngine;

[System.Serializable]
public class BottomTrigger : MonoBehaviour {
	
	// Update is called once per frame
	public virtual void Update()
	{
	}
}
