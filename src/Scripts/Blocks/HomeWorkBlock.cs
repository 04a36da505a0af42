/*
 * A homework-typed block that reports its death to the block manager once and, when the manager
 * forces it, counts as sleeping by speed alone.
 */
using UnityEngine;
[ System.Serializable]
public class HomeWorkBlock : BlockBase {
    private bool hasScored = false;
    public override void Awake() {
        // The default mass of 2.6 is set before base Awake unless the inspector overrides it.
        if (!overrideMass) rigidbody.mass = 2.6f;
        base.Awake();
        if (blockType == BLOCK.BLOCK) blockType = BLOCK.HOMEWORK;
    }
    
    public override bool isSleeping() {
        // Slight tweak to check harder for homework blocks
        if (rigidbody == null) {
            return false;
        } else {
            var sleeping = false;
            if (!blockManager.forceCheckSleepMovement) sleeping = base.isSleeping();
            if ((!sleeping) && blockManager.forceCheckSleepMovement) {
                var my_speed = rigidbody.velocity.magnitude;
                // Below 0.05 units per second the block counts as settled.
                if (my_speed < 0.05f) {
                    sleeping = true;
                }
            }
            return (sleeping);
        }
    }
    public override void renderDead() {
        if (!hasScored) {
            blockManager.homeWorkDied(transform.position);
            base.renderDead();
            hasScored = true;
        }
    }
}
