/*
 * Records which of soup, meatballs and milk the player has collected and shows a check mark for
 * each. Start clears the flags and hides the marks. Update only ever turns marks on, so a
 * collected mark stays visible.
 */
using UnityEngine;

public class IngredientTracker : MonoBehaviour
{
    public bool GotSoup;
    public bool GotMeatBalls;
    public bool GotMilk;

    public GameObject checkMilk;
    public GameObject checkSoup;
    public GameObject checkMeatball;



    public void Start()
    {

        GotSoup = false;
        GotMeatBalls = false;
        GotMilk = false;

        checkMeatball.SetActive(false);
        checkMilk.SetActive(false);
        checkSoup.SetActive(false);
    }

    public void Update()
    {
        if (GotSoup) { checkSoup.SetActive(true);}
        if (GotMeatBalls) {  checkMeatball.SetActive(true); }
        if  (GotMilk) {  checkMilk.SetActive(true); }
    }

 }
