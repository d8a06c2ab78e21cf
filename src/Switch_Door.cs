using UnityEngine;

public class Switch_Door : MonoBehaviour
{
    /// <summary>
    /// 扉を開く処理
    /// Called by MainSwitch and SpawnPoint; the opened door no longer blocks the way.
    /// </summary>
    public void SwitchON()
    {
        gameObject.SetActive(false);
    }
}
