using UnityEngine;
// this script hold the type of monologue

public class DialogueHolder : MonoBehaviour
{
    /// <summary>
    /// Read by DialogueManager when the player faces this NPC and presses Use.
    /// </summary>
    public MonologueTemplate Monologue;
}
