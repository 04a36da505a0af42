/*
 * Forwards ball enter and exit events from this child collider up the hierarchy as
 * OnTriggerBallEnter and OnTriggerBallExit messages.
 */
using UnityEngine;
[ System.Serializable]
public class GhostMonsterBlockTrigger : MonoBehaviour {
    public virtual void OnTriggerEnter(Collider other) {
        if (other.gameObject.CompareTag("Ball")) gameObject.SendMessageUpwards("OnTriggerBallEnter");
    }
    
    public virtual void OnTriggerExit(Collider other) {
        if (other.gameObject.CompareTag("Ball")) gameObject.SendMessageUpwards("OnTriggerBallExit");
    }
}
