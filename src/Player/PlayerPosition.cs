using UnityEngine;

namespace Player
{
    /// <summary>
    /// プレイヤー位置を子と同期
    /// </summary>
    public class PlayerPosition : MonoBehaviour
    {
        private GameObject plObj;
        // Start is called before the first frame update
        void Start()
        {
            plObj = transform.parent.gameObject;
        }

        // Update is called once per frame
        void Update()
        {
            transform.position = plObj.transform.position;
        }
    }
}
