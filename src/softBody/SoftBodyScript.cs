/*
 * Turns the attached mesh into a soft body. Start scales and welds its vertices, spawns a small
 * rigidbody sphere per distinct vertex position and links spheres along each triangle edge with
 * hinge joints. Update copies the spheres' positions back into the mesh. forceBallSize and
 * mergeVertices rewrite the mesh, so they run before Start reads it. ballList holds one entry per
 * vertex index, and Update and the edge loop rely on entry i belonging to vertex i.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class SoftBodyScript : MonoBehaviour
{
	public float meshScale = 1;
	private MeshFilter filter;
	public GameObject ballObject;
	private UnityScript.Lang.Array ballList;
	private UnityScript.Lang.Array groups = new UnityScript.Lang.Array();
	private bool found = false;
	private string done;
	private HingeJoint aJoint;
	private GameObject go ;
	private int links;

	public virtual void  Start ()
	{
		links = 0;
		// Template sphere with radius 0.02 and a Rigidbody, copied for each distinct vertex.
		ballObject = new GameObject("ballObject");
		ballObject.AddComponent(typeof(SphereCollider));
		SphereCollider c =  ((SphereCollider)ballObject.GetComponent(typeof(SphereCollider)));
		c.radius = .02f;
		ballObject.AddComponent(typeof(Rigidbody));
		ballList = new UnityScript.Lang.Array();
		forceBallSize();
		mergeVertices();
		filter = ((MeshFilter)gameObject.GetComponent(typeof(MeshFilter)));
		Mesh mesh = filter.mesh;
		int[] tris = mesh.triangles;
		Vector3[] verts = mesh.vertices;
		trace("verts " + verts.Length + " " + tris.Length);
		int count = 0;
		
		// A vertex within 0.1 in world space of an existing ball reuses it, so ballList still gets
		// one entry per vertex; count tallies only new balls.
		foreach(Vector3 vert in verts)
		{
			bool used = false;
			foreach (object o in ballList)
			{
				GameObject go = (GameObject) o;
				if (Vector3.Distance(transform.TransformPoint(vert), go.transform.position) < .1f)
				{
					used = true;
					ballList.Add(go);
					break;
				}
			}
			if (!used)
			{
				count ++;
				GameObject ball = (GameObject) UnityEngine.Object.Instantiate(ballObject, transform.TransformPoint(vert), Quaternion.identity);
				ballList.Add(ball);
			}
		}			
		
		// Each triangle yields edges node2-node3, node3-node4 and node4-node2, each keyed 'a_b'
		// and checked in both orders against groups; edge 3_7 is skipped if 7_3 was already
		// joined.
		for (int x = 0; x < tris.Length; x+=3)
		{
			int node1 = tris[x];
			int node2 = tris[x];
			int node3 = tris[x+1];
			int node4 = tris[x+2];
			
			done = node2 + "_"  + node3;
			foreach (object o in groups)
			{	
				if (object.Equals(o, done) || object.Equals(o, node3 + "_" + node2)) found=true ;
			}
			if (!found)
			{
				connectBodys((GameObject)ballList[node2], (GameObject) ballList[node3]);
				groups.Add(done);
			}
			// found is a field, so it is reset after each edge check, or the next edge would be
			// skipped too.
			found = false;
			done = node3 + "_"  + node4;
			foreach (object o in groups)
			{	
				if (object.Equals(o, done) || object.Equals(o, node4 + "_" + node3)) found=true ;
			}
			if (!found)
			{
				connectBodys( (GameObject) ballList[node3], (GameObject) ballList[node4]);
				groups.Add(done);
			}
			found = false;
			done = node4 + "_"  + node2;
			foreach (object o in groups)
			{	
				if (object.Equals(o, done) || object.Equals(o, node2 + "_" + node4)) found=true ;
			}
			if (!found)
			{
				connectBodys( (GameObject)ballList[node4], (GameObject)ballList[node2]);
				groups.Add(done);
			}
			found = false;		
		}
		print("softbody.Start : vert length " + verts.Length + " tris :" + mesh.triangles.Length + " balllist :" + count + " links maade:" + links); 
	}

	public virtual void  connectBodys ( GameObject bodyA ,   GameObject bodyB )
	{
		// Adds a new joint each call, so a ball on many edges carries several; links feeds the
		// Start log.
		HingeJoint aJoint = (HingeJoint)bodyA.AddComponent(typeof(HingeJoint));
		links ++;
		
		if (aJoint)
		{
			Rigidbody rb = bodyB.rigidbody;
			
			if (rb)
				aJoint.connectedBody = rb;
		}
		else
			trace("failed joint");
	}

	public virtual void  Update ()
	{
		Mesh mesh = filter.mesh;
		Vector3[] vertices = mesh.vertices;
		// The transform moves to ball 1 and each vertex becomes its ball's offset from there;
		// vertices past ballList's length keep their old values.
		GameObject go = (GameObject)ballList[1];
		Vector3 zero = go.rigidbody.position;
		this.transform.position = zero;
		for (int i = 0; i < vertices.Length; i++)
		{
			if (ballList.length > i)
			{
				 go = (GameObject) ballList[i];
				Vector3 tmp = - zero + go.rigidbody.position;
				vertices[i]  = tmp ;
			}
		}
		mesh.vertices = vertices;
		// Bounds and normals are rebuilt because the vertices moved.
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();
	}

	/// <summary>
	/// Scales every vertex about the mesh origin; with meshScale 2, (0.5,0,0) becomes (1,0,0).
	/// </summary>
	public virtual void  forceBallSize ()
	{
		filter = ((MeshFilter) this.GetComponent(typeof(MeshFilter)));
		Mesh mesh = filter.mesh;
		Vector3[] vertices = mesh.vertices;
		for (int i = 0; i < vertices.Length; i++)
		{
			vertices[i]  = vertices[i] * meshScale;
		}
		mesh.vertices = vertices;
	}

	/// <summary>
	/// Gathers every ordered pair of distinct vertices closer than 0.1 in local space, then
	/// rewrites each triangle index equal to a pair's j into its i. Later pairs see indices already
	/// rewritten, so the order matters: if vertices 0 and 1 coincide, both indices end up as 1.
	/// Vertices themselves are not removed.
	/// </summary>
	public virtual void  mergeVertices ()
	{
		filter = ((MeshFilter) this.GetComponent(typeof(MeshFilter)));
		Mesh mesh = filter.mesh;
		Vector3[] verts = mesh.vertices;
		UnityScript.Lang.Array possibleVertex = new UnityScript.Lang.Array();
		UnityScript.Lang.Array matchingVertex = new UnityScript.Lang.Array();
		
		for (int i=0; i < verts.Length ; i++)
		{
			int j =  0;
			while (j < verts.Length  )
			{
				bool condition = false;
				if (i != j)
				{
					if (Vector3.Distance(verts[i], verts[j]) < .1f)
						condition = true;
				}
				if (condition)
				{
					if (j != i)
					{
						possibleVertex.Add(j);
						matchingVertex.Add(i);
					}
				}
				j++;
			}
		}
		int[] tris = mesh.triangles;
		for (int ii = 0; ii < tris.Length; ii++)
		{
			for (int j = 0; j < possibleVertex.length; j++)
			{
				if (object.Equals(tris[ii], possibleVertex[j]))
					tris[ii] = (int) matchingVertex[j];
			}
		}
		mesh.triangles = tris;
	}

	public virtual void  trace ( object s  )
	{
		print(s);
	}

	public virtual void  Main ()
	{
	}
}
