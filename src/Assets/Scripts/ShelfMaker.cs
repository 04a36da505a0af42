using UnityEngine;

[System.Serializable]
public class ShelfMaker : MonoBehaviour
{
 //PREFABS
    public GameObject shelfPrefab;
	
    //ARRAYs
    private HashArray shelfArray;
	
    //VARIBLES
    public int shelfCount = 20;
    public float gap = 2;
    public float drawWidth = 30;
    public float drawHeight = 2;
    public float nextHeight;
	
    //CONTRUCTOR
    public ShelfMaker()
    {
        shelfArray = new HashArray();
    }
    public virtual void Start()
    {//draw the first screen
        startShelfs();
    }

    public virtual void startShelfs()
    {
        for (int index = 0; index < shelfCount; index++)
        {
            GameObject shelfClone = ((GameObject)(GameObject.Instantiate(shelfPrefab)));
            var shelf = ((Shelf)(shelfClone.GetComponent(typeof(Shelf))));
            if (shelf != null)
            {
                shelf.makeBits();
				
                //we got the first one lest place and store it 
				
                shelf.transform.position = new Vector3(-15, nextHeight, 0);
                nextHeight -= drawHeight;
                if (Random.Range(0, 2) == 0)
                {
                    Vector3 shelfScale = shelf.transform.localScale;
                    shelfScale.x = -1;
                    shelf.transform.localScale = shelfScale;
                    Vector3 shelfPosition = shelf.transform.position;
                    shelfPosition.x = -shelf.transform.position.x;
                    shelf.transform.position = shelfPosition;
                }
            }
            shelfArray.Add(shelf);
        }
    }
    public virtual void redraw(float viewLoc)
    {
        //first shelf(at bottom)  - view location > 30
        // if its true then we want replace the last shelf with a new one
        Shelf checkShelf = (Shelf)shelfArray.Get(0);//the lowest shelf
        if (((checkShelf).transform.position.y - viewLoc) > 30)//if our shelf has passed below the visable area
        {
            shelfArray.RemoveAt(0);//remove it
            GameObject.Destroy(checkShelf.gameObject);
            //draw a new one
            GameObject shelfClone = (GameObject)(GameObject.Instantiate(shelfPrefab));
            var shelf = (Shelf)shelfClone.GetComponent(typeof(Shelf));
            if (shelf != null)
            {
                shelf.makeBits();
                shelf.transform.position = new Vector3(-15, nextHeight, 0);
                nextHeight -= drawHeight;
            }
            if (Random.Range(0, 2) == 0)
            {
                Vector3 shelfScale = shelf.transform.localScale;
                shelfScale.x = -1;
                shelf.transform.localScale = shelfScale;
                Vector3 shelfPosition = shelf.transform.position;
                shelfPosition.x = -shelf.transform.position.x;
                shelf.transform.position = shelfPosition;
            }
            shelfArray.Add(shelf);

        }

    }
}
