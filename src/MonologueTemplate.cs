using UnityEngine;

// for box inspector of unity
[CreateAssetMenu(fileName = "Discussion", menuName = "DiscussionRelated/MonologueTemplate", order = 1)]
public class MonologueTemplate : ScriptableObject
{
    //set text et small for inspector
    [TextArea]
    public string StoryText;
}
