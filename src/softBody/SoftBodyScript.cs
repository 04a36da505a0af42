using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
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
		ballObject = new GameObject("ballObject");
		ballObject.AddComponent(typeof(SphereCollider));
		SphereCollider c =  ((SphereCollider)ballObject.GetComponent(typeof(SphereCollider)));
		c.radius = (float).02f;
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
		
		foreach(Vector3 vert in verts)
		{
			bool used = false;
			IEnumerator d = UnityRuntimeServices.GetEnumerator(ballList);
			while (d.MoveNext())
			{
				object o = RuntimeServices.Coerce(d.Current, typeof(GameObject));
				GameObject go = (GameObject) o;
				if (Vector3.Distance(transform.TransformPoint(vert), go.transform.position) < (float) .1f)
				{
					used = true;
					ballList.Add(go);
					UnityRuntimeServices.Update(d, go);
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
		
		for (int x = 0; x < tris.Length; x+=3)
		{
			int node1 = tris[x];
			int node2 = tris[x];
			int node3 = tris[x+1];
			int node4 = tris[x+2];
			
			done = (string ) (String.Empty) +  node2 + "_"  + node3;
			IEnumerator d =  UnityRuntimeServices.GetEnumerator(groups);
			while (d.MoveNext())
			{	
				object o =  d.Current;
				if (RuntimeServices.EqualityOperator(o, done) || RuntimeServices.EqualityOperator(o, (String.Empty) + node3 + "_" + node2)) found=true ;
			}
			if (!found)
			{
				connectBodys((GameObject)ballList[node2], (GameObject) ballList[node3]);
				groups.Add(done);
			}
			found = false;
			done = (string ) (String.Empty) +  node3 + "_"  + node4;
			 d =  UnityRuntimeServices.GetEnumerator(groups);
			while(d.MoveNext())
			{	
				object o =  d.Current;
				if (RuntimeServices.EqualityOperator(o, done) || RuntimeServices.EqualityOperator(o, (String.Empty) + node4 + "_" + node3)) found=true ;
			}
			if (!found)
			{
				connectBodys( (GameObject) ballList[node3], (GameObject) ballList[node4]);
				groups.Add(done);
			}
			found = false;
			done = (string ) (String.Empty) +  node4 + "_"  + node2;
			d =  UnityRuntimeServices.GetEnumerator(groups);
			while(d.MoveNext())
			{	
				object o =  d.Current;
				if (RuntimeServices.EqualityOperator(o, done) || RuntimeServices.EqualityOperator(o, (String.Empty) + node2 + "_" + node4)) found=true ;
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
		GameObject go = (GameObject)ballList[1];
		Vector3 zero = (Vector3) go.rigidbody.position;
		this.transform.position = zero;
		for (int i = 0; i < vertices.Length; i++)
		{
			if (ballList.length > i)
			{
				 go = (GameObject) ballList[i];
				Vector3 tmp = - zero + ((Vector3) go.rigidbody.position);
				vertices[i]  = tmp ;
			}
		}
		mesh.vertices = vertices;
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();
	}

	public virtual void  forceBallSize ()
	{
		filter = ((MeshFilter) (((Component)this).GetComponent(typeof(MeshFilter))));
		Mesh mesh = filter.mesh;
		Vector3[] vertices = mesh.vertices;
		for (int i = 0; i < vertices.Length; i++)
		{
			vertices[i]  = (Vector3) (Vector3) (vertices[i] * meshScale);
		}
		mesh.vertices = vertices;
	}

	public virtual void  mergeVertices ()
	{
		filter = ((MeshFilter) (((Component)this).GetComponent(typeof(MeshFilter))));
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
					if (Vector3.Distance(verts[i], verts[j]) < (float).1f)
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
			for (int j = 0; j < (int) possibleVertex.length; j++)
			{
				if (RuntimeServices.EqualityOperator(tris[ii], possibleVertex[j]))
					tris[ii] = (int) RuntimeServices.Coerce(matchingVertex[j], typeof(int));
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
