using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types message into textUI a letter at a time while TextGoing. Once the whole text has shown for
/// showTime seconds, AnimDone is set.
/// </summary>
public class AnimatedText : MonoBehaviour
{
    // text to type
    public string message;

    // ui text
    public Text textUI;

    // seconds per letter, and seconds the whole text stays
    public float letterTime = 0.05f;
    public float showTime = 3f;

    public bool TextGoing;
    public bool AnimDone;

    // letters shown, time since the last letter or since the text was whole
    private int letters;
    private float timer;
    private bool shownWhole;

    void Update()
    {
        if (TextGoing)
        {
            timer += Time.deltaTime;
            while (timer >= letterTime && letters < message.Length)
            {
                timer -= letterTime;
                letters++;
            }
            textUI.text = message.Substring(0, letters);

            if (letters >= message.Length) { FinishText(); }
        }
        else if (shownWhole && !AnimDone)
        {
            timer += Time.deltaTime;
            if (timer >= showTime) { AnimDone = true; }
        }
    }

    // show the whole message at once
    public void FinishText()
    {
        letters = message.Length;
        textUI.text = message;
        TextGoing = false;
        shownWhole = true;
        timer = 0;
    }

    // start typing from the first letter, unless the message is still typing or showing
    public void EndOfAnimResetText()
    {
        if (TextGoing || (shownWhole && !AnimDone)) { return; }
        ResetText();
        TextGoing = true;
    }

    // clear the text and its progress
    public void ResetText()
    {
        letters = 0;
        timer = 0;
        shownWhole = false;
        AnimDone = false;
        textUI.text = "";
    }
}
