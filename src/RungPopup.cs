/*
 * Keeps a static flag that other code can raise; Update clears it through popUp on the first frame
 * it sees it set, and Start also clears it.
 */
using UnityEngine;

public class RungPopup : MonoBehaviour {
    int childs;
    GameObject rungHand;
    public GameObject[] cards;
    public static bool lastcardGiven;

    void Start()
    {
        rungHand = GameObject.Find("Hand");
        childs = 5;
        lastcardGiven = false;
    }
    void popUp()
    {
        lastcardGiven = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (lastcardGiven)
        {
            popUp();
        }
    }
}
