/*
 * At start, finds a parent object and a code picture by name and orders the parent's children with
 * PUBLIC.SortByIndex. It then rearranges their positions according to the picture's code.
 */
using UnityEngine;

public class ViewModifier_SortByCodePic : ObjBase {

    public string parentObjectName;
    public string codeObjectName;

    void Start()
    {

        GameObject parent = GameObject.Find(parentObjectName);
        GameObject codePic = GameObject.Find(codeObjectName);

        Debug.Log(parentObjectName + " " + parent.name);

        ReSort(PUBLIC.SortByIndex(GetChilds(parent)), codePic.GetComponent<ViewPointCodePic>().GetCode());
    }

    /// <summary>
    /// Positions are captured first so that moving one object cannot change a position read later.
    /// Entry i moves objs[idxs[i]] to the i-th original position, so code {2, 0, 1} moves object 2
    /// into slot 0.
    /// </summary>
    void ReSort(GameObject[] objs, int[] idxs)
    {
        Vector3[] poss = new Vector3[objs.Length];
        for (int i = 0; i < poss.Length; i++)
            poss[i] = objs[i].transform.position;

        for (int i = 0; i < idxs.Length; i++)
        {
            int id = idxs[i];
            objs[id].transform.position = poss[i];
            Debug.Log(i + " : " + objs[id].name);
        }
    }
}
