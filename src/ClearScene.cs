using UnityEngine;

public class ClearScene : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the player's trigger entry finishes the stage and loads Clear.
        if(collision.gameObject.tag == "Player")
        {
            FadeManager.Instance.LoadScene("Clear", 0.5f);
        }
    }
}
