/*
 * At start, gives each listed material the texture at the same index from lightTextures on LOW
 * quality or from heavyTextures on MEDIUM or HIGH. It then disables every renderer on this object
 * and its children, inactive ones included.
 */
using UnityEngine;

[System.Serializable]
public class MaterialScaler : MonoBehaviour {
	public Material[] materials;
	public Texture[] lightTextures;
	public Texture[] heavyTextures;
	// Use this for initialization
	public virtual void Start () {
		
		// ASSIGN MATERIAL TEXTURES
		DisplayQuality quality = QualityController.DefaultController().getQuality();

		// id pairs materials[id] with the texture arrays, so the array used needs at least as many
		// entries as materials.
		int id = 0;
		foreach(Material material in materials)
		{
			switch(quality)
			{
				case DisplayQuality.LOW:
				material.mainTexture = lightTextures[id];
				break;
				case DisplayQuality.MEDIUM:
				case DisplayQuality.HIGH:
				Debug.Log("set high");
				material.mainTexture = heavyTextures[id];
				break;
			}
			id++;
		}
		
		// DISABLE CHILD RENDERERS
		Component[] renderers = gameObject.GetComponentsInChildren(typeof(Renderer),true);
		foreach(Component render in renderers)
		{
			Renderer r = render as Renderer;
			r.enabled = false;
		}
	}
}
