using UnityEngine;

// for box inspector of unity
[CreateAssetMenu(fileName = "Story", menuName = "Story/StoryTemplateTextHolder", order = 1)]
public class TextTemplateStory : ScriptableObject
{
    //set text et small for inspector
    [TextArea]
    public string StoryText;
}
