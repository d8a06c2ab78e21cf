/*
 * Latches on when a player attack touches it and reports that state to whoever asks.
 */
using UnityEngine;

public class Switch : MonoBehaviour
{
    bool switchOn;

    void Start()
    {
        
    }
    
    void Update()
    {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "PL_Attack")
        {
            // Nothing here sets the flag back to false, so once hit, the switch stays on.
            switchOn = true;
        }
    }

    public bool SwitchOnGet()//スイッチが起動してるかのフラグをGetするメソッド
    {
        return switchOn;
    }
}
