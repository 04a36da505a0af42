/*
 * Acts as a growable list stored in a Hashtable under keys "id_0", "id_1" and so on, with length
 * as the next free index. Removal shifts later keys down by one so indices stay dense, and
 * shuffling rebuilds the list through a temporary HashArray.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HashArray {
	public int length = 0;
	public Hashtable data = new Hashtable();  
	public HashArray(){
		data = new Hashtable();
		length = 0;
	}
	public virtual void Add (object item) {
		// Hashtable.Add throws on a duplicate key, so keys must stay dense from 0 to length-1.
		data.Add("id_"+length,item);	
		length++;
	}
	
	/// <summary>
	/// Indices at or past length give null.
	/// </summary>
	public virtual object Get (int i) {	
		if(length > i)
		{
			return data["id_"+i];
		}else{
			return null;
		}
	}
	
	public virtual void Clear() {
		data.Clear();
		length = 0;
	}
	
	public virtual bool Contains (object item) {
		bool ret = false;
		for(int i = 0; i<length;i++)
		{
			if(object.Equals(Get(i), item))
				ret = true;
		}
		return ret;
	}
	
	public virtual void Remove(object item){
		int removeId = -1;
		for(int i = 0; i<length;i++)
		{
			// removeId keeps being overwritten, so the last matching item is the one removed.
			if(object.Equals(Get(i), item))
				removeId = i;
		}
		if(removeId>=0)
			RemoveAt(removeId);
	}
	
	public virtual void RemoveAt (int r) {
		data.Remove("id_"+r);
		for(int i = 0; i<length;i++)
		{
			// replace the key
			if(i > r) 
			{
				string f = "id_"+i;
				string t = "id_"+(i-1);
				object item = data[f];
				data.Add(t, item);
				data.Remove(f);
			}
		}
		
		
		length--;
	}
	
	public virtual void ShuffleArray(){
		HashArray replace = new HashArray();
		int ilength = length;
		for(int i=0;i<ilength;i++){
			// length shrinks with each RemoveAt, so every pick comes from the items not yet taken.
			int randomValue = Random.Range(0,length);
			replace.Add(Get(randomValue));
			RemoveAt(randomValue);
		}
		Clear();
		
		for(int i=0;i<replace.length;i++){
			Add(replace.Get(i));
		}
		replace.Clear();
	}
}
