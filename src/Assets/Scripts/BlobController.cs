using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public partial class BlobController : MonoBehaviour {
    public float meshScale = 1f;
    MeshFilter filter;
    public GameObject ballObject;
    Array ballList;
    Array groups = new Array();
    bool found;
    string done;
    HingeJoint aJoint;
    GameObject go;
    ConstantForce[] constantForces;
    public GameObject noJoin;//just to see it on the hier
    public Transform sideguard;
    int links;
    
    private Matrix4x4 calibrationMatrix;
    
    // Use this for initialization
    public virtual void Start()
    {
        links = 0;
        ballList = new Array();
        forceBallSize();//brings the mesh and the ball to the same size
        mergeVertices();//removes any undesired verticles.from the mesh which are close enough to join.  
        filter = (MeshFilter)gameObject.GetComponent(typeof(MeshFilter));//refetch after the merges
        var mesh = filter.mesh;
        int[] trabob;//retreve existing triangles to pass to new mesh
        trabob = mesh.triangles;
        Vector3[] vertices;
        vertices = mesh.vertices;
        Quaternion quat = Quaternion.AngleAxis(90, new Vector3(1,0.0f,0.0f));//rotation
        var count = 0;//for checing
        var vertexSlot = 0;
        for (var index = 0; index < vertices.Length; index++)//this section add a ball in the centre of each vertice ignoring for now duplicates
        {
            Vector3 i = quat * vertices[index];//rotate vertice by 90 degrees here, each vert must be rotated first or the verticies wont match the ball pos.
            vertices[vertexSlot] = i;
            vertexSlot++;
            bool hasBall = false;
            foreach (GameObject v in ballList)
            {
                if (Vector3.Distance(transform.TransformPoint(i), v.transform.position) < 0.1f)//this works as long as the vertice is rotated the same as the ball is...
                {//the vertice already has a ball so dont add another
                    hasBall = true;//bugging 3 in one loc
                    ballList.Add(v);
                    break;
                }
            }
            if (!hasBall)
            {
                //there is nothingin this location so add the ball.
                count++;
                GameObject tempObj = (GameObject)(Instantiate(ballObject, transform.TransformPoint(i), Quaternion.identity));//make a ball wheer the tri is
                ballList.Add(tempObj);
                noJoin = tempObj;
            }
        }
        mesh.vertices = vertices;//this is used but triangles is used to create links

        for (var triStart = 0; triStart < trabob.Length; triStart += 3)
        {
            var tri1 = trabob[triStart];//first tri
            var tri2 = trabob[triStart + 1];
            var tri3 = trabob[triStart + 2];
            done = "" + tri1 + "_" + tri2;// set up check
            // link them up 1    
            foreach (object entry in groups)//used to avoid double joints between the same 2 bodies
            {
                if ((entry as string) == done || (entry as string) == "" + tri2 + "_" + tri1)//if we have done it 
                {
                    found = true;//dont bother again
                }
            }
            if (!found)
            {
                connectBodys((GameObject)ballList[tri1], (GameObject)ballList[tri2]);//make the 2 tris attach together
                groups.Add(done);//add to verycity check array
            }
            found = false;//reset
            done = "" + tri2 + "_" + tri3;
            foreach (object entry in groups)
            {
                if ((entry as string) == done || (entry as string) == "" + tri3 + "_" + tri2)
                {
                    found = true;
                }
            }
            if (!found)
            {
                connectBodys((GameObject)ballList[tri2], (GameObject)ballList[tri3]);
                groups.Add(done);
            }
            found = false;
            done = "" + tri3 + "_" + tri1;
            foreach (object entry in groups)
            {
                if ((entry as string) == done || (entry as string) == "" + tri1 + "_" + tri3)
                {
                    found = true;
                }
            }
            if (!found)
            {
                connectBodys((GameObject)ballList[tri3], (GameObject)ballList[tri1]);
                groups.Add(done);
            }
            found = false;
        }
        //this connects up the triangles together to form the mesh in script.
        print("softbody.Start : vert length " + vertices.Length + " tris :" + mesh.triangles.Length + " balllist :" + count + " links maade:" + links);
    }
	
    public virtual void FixedUpdate()
    {
		
        var mesh = filter.mesh;
        Vector3[] vertices;
        vertices = mesh.vertices;
        GameObject rb = null;
        Vector3 pos = new Vector3(0,0,0);
        int dex = 0;
        int mytotal = 0;
        var accel = new Vector3(0,0,0);
        print(accel.x + " " + accel.y + " " + accel.z);
        var x = accel.x;
        var y = accel.y;
        var z = accel.z;
        float lim = 0.5f;
        x = x <= lim ? x : lim;
        x = x >= -lim ? x : -lim;
        y = y <= lim ? y : lim;
        y = y >= -lim ? y : -lim;
		

		
        for (dex = 0; dex < vertices.Length; dex++)
        {
            if (ballList.length > dex)
            {//check there is a ball there first
                rb = (GameObject)ballList[dex];
                if (rb.rigidbody.IsSleeping())//try to wake up any sleeping objects
                {
                    rb.rigidbody.WakeUp();
                }
                ConstantForce con = (ConstantForce)rb.GetComponent(typeof(ConstantForce));
                con.force = new Vector3(y * 100 * rb.rigidbody.mass, -30, 0);//to off set the restoreing force diff to just over 1
                pos += rb.rigidbody.position;//trying to get the average pos
                mytotal++;
            }
        }
        var newPosX = pos.x / mytotal;
        Vector3 guardPosition = sideguard.position;
        guardPosition.x = newPosX;
        sideguard.position = guardPosition;
        var newPosy = pos.y / mytotal;
        guardPosition = sideguard.position;
        guardPosition.y = newPosy;
        sideguard.position = guardPosition;
    }
	
    public virtual void LateUpdate()
    {
        var mesh = filter.mesh;
        Vector3[] vertices;
        vertices = mesh.vertices;
        GameObject rb = null;
        var center = sideguard.position;
        transform.position = center;//mesh should center round the halo 
        int dex = 0;
        for (dex = 0; dex < vertices.Length; dex++)
        {
            //When the axiom is dependent on ball positions or objects along the mesh
            //we should do that in late update otherswise we get bouncing around the mesh
            if (ballList.length > dex)
            {
                rb = (GameObject)ballList[dex];
                vertices[dex] = -center + rb.rigidbody.position;//move our verticices to the mesh or move the mesh
            }
        }
        mesh.vertices = vertices;
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
		
		
    }
    public virtual void forceBallSize()
    {
        filter = (MeshFilter)GetComponent(typeof(MeshFilter));
        var mesh = filter.mesh;
        Vector3[] vertices;
        vertices = mesh.vertices;
		
        for (var i = 0; i < vertices.Length; i++)
        {
            vertices[i] = vertices[i] * meshScale;
        }
        mesh.vertices = vertices;
    }
    public virtual void mergeVertices()
    {
        filter = (MeshFilter)GetComponent(typeof(MeshFilter));
        var mesh = filter.mesh;
        Vector3[] vertices;
        vertices = mesh.vertices;
        var branches = new Array();
        var branchesFrom = new Array();
        for (var i = 0; i < vertices.Length; i++)
        {
            for (var j = 0; j < vertices.Length; j++)
            {
                if ((i != j) && (Vector3.Distance(vertices[i], vertices[j]) < 0.1f) && (j != i))
                {
                    branches.Add(j);
                    branchesFrom.Add(i);
                }
            }
        }
        var triangles = mesh.triangles;//size of 342
        for (var tri = 0; tri < triangles.Length; tri++)
        {
            for (var merge = 0; merge < branches.length; merge++)
            {
                if (triangles[tri] == (int)branches[merge])
                {
                    triangles[tri] = (int)branchesFrom[merge];//replace with its near neighbour
                }
            }
        }
        mesh.triangles = triangles;

    }

}
