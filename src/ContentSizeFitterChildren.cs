using UnityEngine;
using UnityEngine.UI;

// makes the sizes of boxe texts adjust to the texts size
public class ContentSizeFitterChildren : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        //if we have a text 
        if (transform.GetChild(0).GetComponent<Text>().text != "")
        {
            // use this texts width + 5
            GetComponent<RectTransform>().sizeDelta = transform.GetChild(0).GetComponent<RectTransform>().sizeDelta + new Vector2(5, 0);

        }
        else
        {

            // if we dont have something inside this text, send value to 0
            GetComponent<RectTransform>().sizeDelta = new Vector2(0,0);
        }
    }
}
