using UnityEngine;

/// <summary>
/// Each frame casts a ray forward from this object; an NPC-tagged hit closer than 6 units with a
/// DialogueHolder can show and start its monologue.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    // we need the animate text script
    [SerializeField]
    AnimatedText animatedText;

    // Type of monologue
    private MonologueTemplate CurrentMonologue;

    // ui visual
    public GameObject TalkUI;
    /// <summary>
    /// The UI is switched off first every frame, so it only shows on frames where the ray still
    /// hits a talking NPC.
    /// </summary>
    private void Update()
    {
        // by default ui is off
        TalkUI.SetActive(false);

        // raycast to see if objects is in front from our face
        RaycastHit hit;

        // ray cast to determin if the buuton use been pressed will "talking"
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity) && Vector3.Distance(transform.position, hit.point) < 6f)
        {
            if (hit.transform.tag == "NPC")
            {
                if (hit.transform.GetComponent<DialogueHolder>() != null)
                {
                    CurrentMonologue = hit.transform.GetComponent<DialogueHolder>().Monologue;

                    // if we hit on the use button and we still on the animation, finish it fast
                    if (animatedText.TextGoing)
                    {

                        if (Input.GetButtonDown("Use"))
                        {
                            animatedText.FinishText();
                        }
                    }

                    // if it is not done, we put it on Ui
                    if (animatedText.AnimDone == false)
                    {
                        TalkUI.SetActive(true);
                    }
                    else
                    {
                        // if its done ui is off
                        TalkUI.SetActive(false);
                    }

                    // if we push button we start the monolog
                    if (Input.GetButtonDown("Use") )
                    {
                        // set animatedtext message variable to our monologue story text
                        animatedText.message = CurrentMonologue.StoryText;
                        // is for reset the point where we are on the text
                        animatedText.EndOfAnimResetText();
                    }

                }
            }
            else
            {
                // else we reset the text progression
                animatedText.ResetText();
                // Only a non-NPC hit clears progress; a ray that hits nothing leaves the text as
                // it is.
                animatedText.TextGoing = false;
            }
        }

    }
}
