/*
 * Starts with empty text and shows the up-key prompt when the player enters the trigger, only
 * while ClearDirector.clearNum is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialTextCol : MonoBehaviour
{
    [SerializeField] Text text;

    void Start()
    {
        text.text = "";
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player" && ClearDirector.clearNum == 0)
        {
            text.text = "↑キーで入る";
        }
    }
}
