using UnityEngine;

public class ClearScene : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the player's trigger entry finishes the stage, starts the clear music and loads Clear.
        if(collision.gameObject.tag == "Player")
        {
            BGM.clearBGMStart = true;
            FadeManager.Instance.LoadScene("Clear", 0.5f);
        }
    }
}
