using UnityEngine;
public partial class BlobController : MonoBehaviour {
    // joins two balls of the blob: a hinge on bodyA holding bodyA's rigidbody to bodyB's
    public virtual void connectBodys(GameObject bodyA, GameObject bodyB)
    {
        aJoint = (HingeJoint)bodyA.AddComponent(typeof(HingeJoint));
        links++;
        if (aJoint)
        {
            Rigidbody rb = bodyB.rigidbody;
            if (rb)
                aJoint.connectedBody = rb;
        }
        else
            print("failed joint");
    }
}
