using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class NavBlockManager : MonoBehaviour
{
    public UnityScript.Lang.Array blocks;

    private static NavBlockManager Instance = new NavBlockManager();

    public NavBlockManager():
        base()
    {
        this.blocks = new UnityScript.Lang.Array();
    }

    public virtual void createBlocks(GameObject levelSetBlock)
    {
        int index = 0;
        while (index < 6)
        {
            GameObject block = (GameObject) Instantiate(levelSetBlock, new Vector3(0, 0, 0), Quaternion.identity);
            DontDestroyOnLoad(block);
            this.blocks.Add(block);
            index = index + 1;
        }
    }

    public static NavBlockManager GetInstance()
    {
        return NavBlockManager.Instance;
    }

    public virtual void Main()
    {
    }
}
