/*
 * A block that acts as a level-set door. Once it is unlocked and enabled, a ball hit marks it
 * activated and, after 0.3 s, selects the set targetDestination - 1 and loads the "LevelSelector"
 * scene. Lock state drives physics: unlocking makes the block's own rigidbody non-kinematic, or
 * every child rigidbody if it has none, and locking makes them kinematic. enable and disable act
 * only while unlocked, and they also allow or disable an attached BombBlock. On Start, each
 * MonsterBlock found on it or its children is flagged as belonging to a navigation block.
 */
using UnityEngine;
[System.Serializable]
public class NavigationBlock : MonoBehaviour {
    public int targetDestination = - 1;
    public bool activated;
    private bool isUnlocked = false;
    private bool isEnabled = false;
	public virtual void Start () {
		var monsters = this.GetComponentsInChildren(typeof(MonsterBlock)); 
		for (var i=0; i<monsters.Length; i++){
			var monster = monsters[i] as MonsterBlock;
			monster.setNavigationBlock(true);
		}
	}
    public virtual void navHitByBall() {
        if (isUnlocked && isEnabled && !activated) {
            // Setting activated before the delayed call makes further hits during the 0.3 s wait
            // ignored, so only one scene load is scheduled.
            activated = true;
            Invoke("hitObject", 0.3f);
        }
    }
    public virtual void hitObject() {
        // For example, a targetDestination of 3 stores set id 2.
        LevelManager.GetInstance().currentSetId = (targetDestination - 1);
        var scene = "LevelSelector";
        SceneNavigator.GetInstance().loadScene(scene, 0.3f);
    }
    public virtual void enable() {
        if (isUnlocked) {
            isEnabled = true;
            if (gameObject.GetComponent(typeof(BombBlock)) != null) {
                var myBomb = gameObject.GetComponent(typeof(BombBlock)) as BombBlock;
                myBomb.allowBomb();
            }
			// The block's own rigidbody takes priority; child rigidbodies are only switched when
			// it has none.
			if (rigidbody != null) {
				rigidbody.isKinematic = false;
			} 
			else {
				var rigidbodies = this.GetComponentsInChildren(typeof(Rigidbody));
				for (var i=0; i<rigidbodies.Length; i++){
					var childBody = rigidbodies[i] as Rigidbody;
					childBody.isKinematic = false;
				}
			}
        }
    }
    public virtual void disable() {
        if (isUnlocked) {
            isEnabled = false;
            if (gameObject.GetComponent(typeof(BombBlock)) != null) {
                var myBomb = gameObject.GetComponent(typeof(BombBlock)) as BombBlock;
                myBomb.disableBomb();
            }
			if (rigidbody != null) {
				rigidbody.isKinematic = true;
			} 
			else {
				var rigidbodies = this.GetComponentsInChildren(typeof(Rigidbody));
				for (var i=0; i<rigidbodies.Length; i++){
					var childBody = rigidbodies[i] as Rigidbody;
					childBody.isKinematic = true;
				}
			}
        }
    }
    public virtual void unLockNav(bool forceEnable) {
        // Unlocking must come first, because enable does nothing while isUnlocked is false.
        unLockNav();
        if (forceEnable) {
            enable();
        }
    }
    public virtual void unLockNav() {
        // This does not set isEnabled, so ball hits stay ignored until enable is called.
        isUnlocked = true;
		if (rigidbody != null) {
			rigidbody.isKinematic = false;
		} 
		else {
			var rigidbodies = this.GetComponentsInChildren(typeof(Rigidbody));
			for (var i=0; i<rigidbodies.Length; i++){
				var childBody = rigidbodies[i] as Rigidbody;
				childBody.isKinematic = false;
			}
		}
    }
    public virtual void lockNav() {
        if (gameObject.GetComponent(typeof(BombBlock)) != null) {
            var myBomb = gameObject.GetComponent(typeof(BombBlock)) as BombBlock;
            myBomb.disableBomb();
        }
        // isEnabled is left unchanged here, so after a later unLockNav the block reacts to hits
        // again without calling enable, though its bomb stays disabled.
        isUnlocked = false;
		if (rigidbody != null) {
			rigidbody.isKinematic = true;
		} 
		else {
			var rigidbodies = this.GetComponentsInChildren(typeof(Rigidbody));
			for (var i=0; i<rigidbodies.Length; i++){
				var childBody = rigidbodies[i] as Rigidbody;
				childBody.isKinematic = true;
			}
		}
    }
}
