/*
 * Monster block that scales itself up by 1.3 over ten seconds on each ball collision.
 */
using UnityEngine;
[ System.Serializable]
public class GrowingBlock : MonsterBlock {
    public override void OnCollisionEnter(Collision col) {
        Debug.Log("OnCollisionEnter");
        if (col.collider.gameObject.CompareTag("Ball")) iTween.ScaleTo(gameObject, gameObject.transform.localScale * 1.3f, 10f);
    }
}
