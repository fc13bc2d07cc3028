/*
 * Writes an answer string into a text object found under the view point, and optionally moves that
 * object into a named container in the skin, hiding the container's own renderer.
 */
using UnityEngine;

public class ViewPointOracle : ViewPoint {
    public string answer;
    public string answerContainer;
    public bool hideAnswerContainer;

    public string objTextName;
    public string textContainer;

    private string getAnswer()
    {
        // An empty answer is filled from the ViewPointCode on the object named answerContainer.
        // The code is stored back into answer, so later calls reuse it.
        if (answer == null || answer.Length < 1)
        {
            if (answerContainer != null && answerContainer.Length > 0)
            {
                GameObject obj = GameObject.Find(answerContainer);
                if (obj != null)
                {
                    ViewPointCode code = obj.GetComponent<ViewPointCode>();
                    if (code != null)
                    {
                        answer = code.GetCode();
                    }
                }
            }
        }
        Debug.Log("ViewPointOracle answer=" + answer);
        return answer;
    }

    protected override void init()
    {
        if (skin == null)
        {
            skin = GameObject.Find(skinName);
        }
        GameObject obj = findWithNameDeep(objTextName);
        GameObject container = ObjBase.findWithNameDeep(skin, textContainer);
        if (obj != null)
        {
            ObjectText objText = obj.GetComponent<ObjectText>();
            objText.setTextAll(getAnswer());
            objText.redraw();
            if (container != null)
            {
                if (hideAnswerContainer)
                {
                    container.GetComponent<Renderer>().enabled = false;
                }
                // Once reparented, the text object follows the container's transform.
                obj.transform.parent = container.transform;
            }
        }
    }
}
