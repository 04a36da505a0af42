/*
 * A physics block component that, on Start, registers itself with the BlockManager on the
 * "_GameEngine" object. It also clones that manager's hit-sound prefab as a child and caches the
 * prefab's AudioSources for collision and ball-hit sounds. isDead reports true once the block
 * falls below y = -10 or the dead flag is set. deactivateBody strips the rigidbody and colliders
 * and hides the renderers. Floating blocks stay kinematic until their first collision.
 */
using UnityEngine;
[System.Serializable]
public class BlockBase : MonoBehaviour {
    public bool useUpdateRoutine;
    public BLOCK blockType = BLOCK.BLOCK;
    protected BlockManager blockManager;
    protected bool dead = false;
    protected Transform blockTransform;
    protected AudioSource[] hitSoundGroup;
    public bool overrideMass;
    public bool isFloating = false;
    public virtual void Awake() {
        blockTransform = gameObject.transform;
        // Floating blocks are held in place here; OnCollisionEnter clears isKinematic on first
        // contact so they start falling.
        if (isFloating) rigidbody.isKinematic = true;
    }
    public virtual bool isSleeping() {
        if (rigidbody == null) {
            return false;
        } else {
            return rigidbody.IsSleeping();
        }
    }
    public virtual void wakeUp() {
        if (rigidbody != null) {
            if (rigidbody.IsSleeping()) {
                rigidbody.WakeUp();
            }
        }
    }
    public virtual void Start() {
        var gm = GameObject.Find("_GameEngine");
        blockManager = gm.GetComponent(typeof(BlockManager)) as BlockManager;
        blockManager.collectBlock(this);
        var source = Instantiate(blockManager.hitSounds, gameObject.transform.position, gameObject.transform.rotation) as GameObject;
        source.transform.parent = gameObject.transform;
        // Passing true also collects AudioSources on inactive children of the cloned prefab.
        var sounds = source.GetComponentsInChildren(typeof(AudioSource), true);
        hitSoundGroup = new AudioSource[sounds.Length];
        var i = 0;
        foreach (var s in sounds) {
            hitSoundGroup[i] = s as AudioSource;
            ++i;
        }
    }
    public virtual void deactivateBody() {
        if (rigidbody != null) {
            rigidbody.detectCollisions = false;
            // Destroy is deferred to the end of the frame, so collision detection is switched off
            // first to stop contacts right away.
            Destroy(rigidbody);
            var renderers = gameObject.GetComponentsInChildren(typeof(Renderer), true);
            foreach (Renderer r in renderers) {
                // Hide and disable renderers
                r.enabled = false;
            }
            // Colliders are only removed when a rigidbody was present.
            var cols = gameObject.GetComponentsInChildren(typeof(Collider), true);
            foreach (Collider c in cols) {
                // Disable colliders
                Destroy(c);
            }
        }
    }
    public virtual void newExplosion(float rad, Vector3 pos) {
        var forceVal = 5000;
        if (rigidbody != null) {
            rigidbody.AddExplosionForce(forceVal, pos, rad);
        }
    }
    public virtual void OnCollisionEnter(Collision collision) {
        if (isFloating) rigidbody.isKinematic = false;
        if (collision.relativeVelocity.magnitude > 2) {
            // Randomize Sound initialization
            var randomVal = Random.Range(0, hitSoundGroup.Length);
            var mySource = hitSoundGroup[randomVal];
            // This reduces to speed / 16. For example, a relative speed of 8 gives 1 - 8/16 = 0.5.
            // Speeds of 16 or more are clamped to 1, and the check above keeps the volume over
            // 2/16.
            var myVol = 1 - ((16.0f - collision.relativeVelocity.magnitude) / 16);
            if (myVol > 1) myVol = 1;
            if (SoundControlButton.soundEnabled) {
                mySource.volume = myVol;
                mySource.pitch = Random.Range(0.8f, 1.2f);
                mySource.Play();
            }
        }
    }
    public virtual bool isDead() {
        // Falling below y = -10 counts as dead regardless of the dead flag.
        var res = blockTransform.position.y < -10;
        if (!res) {
            res = dead;
        }
        return res;
    }
    public virtual void updateBlock() {}
    public virtual void renderDead() {
        // The object is destroyed after a one-second delay.
        Destroy(gameObject, 1);
    }
    public virtual void hitByBall(ContactPoint contact) {
        var randomVal = Random.Range(0, hitSoundGroup.Length);
        if (SoundControlButton.soundEnabled) hitSoundGroup[randomVal].Play();
    }
    public virtual void fallToDoom() {}
}
