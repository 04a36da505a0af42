/*
 * A monster block the ball can pass through: trigger messages switch it to a ghost material and
 * face, and leaving the trigger restores its normal look one second later.
 */
using UnityEngine;
[System.Serializable]
public class GhostMonsterBlock : MonsterBlock {
    public bool isGhostEnabled = true;
    public Material ghostMaterial;
    private Material prevMaterial;
    
    private bool isNormal = true;
    
    public override void Start() {
        // Turns off collisions between layers 14 and 13; EnableGhost moves this block to layer 13.
        Physics.IgnoreLayerCollision(14, 13, true);
        prevMaterial = renderer.material;
        base.Start();
    }
    
    public virtual void OnTriggerBallEnter() {
        if (isGhostEnabled) {
            if (isNavigationBlock) SendMessageUpwards("navHitByBall");
            if (isNormal) PullGhostFace(); 
            isNormal = false;
            renderer.material = ghostMaterial;
            // Cancels a pending restore, so the block stays ghosted while the ball is inside.
            CancelInvoke("ReturnToNormal");
        }
    }
    
    public virtual void OnTriggerBallExit() {
        Invoke("ReturnToNormal", 1);
    }
    
    public virtual void PullGhostFace() {
        CancelInvoke("updateFace");
        leftE = 10;
        rightE = 10 + eyeTotal;
        // The ghost face uses fixed frames offset by eyeTotal, e.g. eyeTotal 16 gives eyes 10 and
        // 26 and mouth 34.
        mouthE = eyeTotal + eyeTotal + 2;
        updateFaceSprites();
    }
    
    public virtual void ReturnToNormal() {
        isNormal = true;
        renderer.material = prevMaterial;
        Invoke("updateFace", Random.Range(1f, 3.0f));
        }
    
    public virtual void EnableGhost() {
        isGhostEnabled = true;
        gameObject.layer = 13;
    }
    
    public virtual void DisableGhost() {
        isGhostEnabled = false;
        gameObject.layer = 0;
    }
    
    public virtual void ToggleGhost() {}
}
