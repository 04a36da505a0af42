/*
 * A monster block that explodes when the ball hits it while enabled: it marks itself dead, spawns
 * bomb and explosion effects, and asks the block manager to apply an explosion of explosionRadius.
 */
using UnityEngine;
[System.Serializable]
public class BombBlock : MonsterBlock {
    public float explosionRadius = 6.00f;
    public GameObject bomb;
    public GameObject explosion;
    private bool bombEnabled = true;
    public virtual void disableBomb() {
        bombEnabled = false;
    }
    public virtual void allowBomb() {
        bombEnabled = true;
    }
    public override void hitByBall(ContactPoint contact) {
        if (bombEnabled) {
            dead = true;
            if (bomb != null) {
                var bombInstance = Instantiate(bomb, transform.position, transform.rotation) as GameObject;
                var explo = Instantiate(explosion, transform.position, transform.rotation) as GameObject;
                // The effect is scaled from the radius; the default 6 gives 1.5 by 0.15 by 1.5.
                explo.transform.localScale = new Vector3(explosionRadius / 4, explosionRadius / 40, explosionRadius / 4);
            }
            deactivateBody();
            blockManager.createExplosion(explosionRadius, transform.position);
            base.hitByBall(contact);
        }
    }
}
