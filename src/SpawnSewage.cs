using UnityEngine;

public class SpawnSewage : MonoBehaviour
{
    /// <summary>
    /// True when the next drop may fall; Sewage sets it again when its drop reaches the ground.
    /// </summary>
    public static bool getFlg = true;

    [SerializeField] GameObject sewage;

    void Start()
    {
        // 最初の一滴を落とす
        getFlg = true;
    }

    void Update()
    {
        if (getFlg)
        {
            Instantiate(sewage, transform.position, Quaternion.identity);
            getFlg = false;
        }
    }
}
