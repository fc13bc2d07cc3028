/*
 * Loads a property-list file that describes a texture atlas and hands out TextureMapItem objects
 * for the entries under its "frames" dictionary. init must be called with a file name before
 * getItem or getItemList can return anything. searchHashTable scans every scene GameObject that
 * has a SpriteTextureMap2D for another instance already holding a parsed table for the same file
 * name, and logs what it finds.
 */
using System.Collections;
using UnityEngine;

public class TextureMapPlist {

    private string plistFileName;
    private Hashtable hashTable;

    private void Awake()
    {
    }

    public void init(string plistFileName)
    {
        if (plistFileName != null)
        {
            this.plistFileName = plistFileName;
            load(plistFileName);
        }
        else
        {
            Debug.Log("------ TextureMapPlist: flistFileName == NULL");
         }
    }

    void load(string filename)
    {
        // Parsing happens only while no table is held, so repeated init calls do not parse again.
        if (hashTable == null)
        {
            PListManager.ParsePListFile(filename, ref hashTable);
        }
    }

    Hashtable searchHashTable()
    {
        Hashtable ret = null;

        Object[] objects = Object.FindObjectsOfType(typeof(GameObject));
        foreach (GameObject obj in objects)
        {
            SpriteTextureMap2D script = obj.GetComponent<SpriteTextureMap2D>();
            if (script != null)
            {
                Debug.Log("~~~" + script.name);
                TextureMapPlist texMap = script.getTexMap();
                if (texMap != null)
                {
                    Debug.Log("~~~~~~" + texMap.getPlistFileName() + " : " + texMap.getHashTable());
                    // File names are compared by string equality, and the last match in the scan
                    // wins.
                    if (texMap.getPlistFileName() == this.plistFileName && texMap.getHashTable() != null)
                    {
                        ret = texMap.getHashTable();
                    }
                }
            }
        }

        if (ret != null)
        {
            Debug.Log("~~~~~~~~~ found: " + ret["pageG-m0.png"]);
        }
        else
        {
            Debug.LogWarning("~~~~~~~ not found");
        }

        return ret;
    }

    public Hashtable getHashTable() {
        return this.hashTable;
    }

    public string getPlistFileName() {
        return this.plistFileName;
    }

    /// <summary>
    /// Builds one item per key of "frames" through getItem, so each entry is looked up again by
    /// name. Order follows Hashtable enumeration, not file order. The result is null rather than an
    /// empty array when there is no table, no frames or no keys.
    /// </summary>
    public TextureMapItem[] getItemList()
    {
        ArrayList list = new ArrayList();
        TextureMapItem[] ret = null;
        if (hashTable == null)
            Debug.Log("--------- TextureMapPlist: getItemList: hashTable == null");
        else
        {
            Hashtable frames = hashTable["frames"] as Hashtable; 
            if (frames == null)
                Debug.Log("--------- TextureMapPlist: getItemList: hash == null");
            else
            {
                foreach (object key in frames.Keys)
                {
                    list.Add( this.getItem(key.ToString()) );
                }
            }
        }

        if (list.Count > 0)
        {
            ret = new TextureMapItem[list.Count];
            for (int i = 0; i < list.Count; i++)
                ret[i] = list[i] as TextureMapItem;
        }
        return ret;
    }

    /// <summary>
    /// Returns null when the table is missing, the name is null or no frame has that name.
    /// </summary>
    public TextureMapItem getItem(string itemName)
    {
        TextureMapItem texItem = null;
        if (hashTable == null)
            Debug.Log("--------- TextureMapPlist: getItem: hashTable == null, itemName=" + itemName + " in plistFileName=" + plistFileName);
        if (hashTable != null && itemName != null)
        {
            Hashtable frames = hashTable["frames"] as Hashtable; 
            Hashtable itemHash = frames[itemName] as Hashtable;
			if (itemHash != null)
			{
				texItem = new TextureMapItem ();
				// The frame name becomes the item's picName.
				texItem.init (itemName, itemHash);
			}
        }
        return texItem;
    }

}
