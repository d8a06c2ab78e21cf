/*
 * Fills this object's Image each frame in proportion to the player's grow points.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public class PointDirector : MonoBehaviour
    {
        [SerializeField] Image pointGauge;

        private PlayerCore core;

        void Start()
        {
            pointGauge = GetComponent<Image>();

            core = GameObject.Find("Player").GetComponent<PlayerCore>();
        }

        void Update()
        {
            PointAdd();
        }

        /// <summary>
        /// プレイヤーのポイントが増減する処理
        /// </summary>
        public void PointAdd()
        {
            // 60 matches the grow-point cap, so 30 points fills half the gauge.
            pointGauge.fillAmount = core.GetGrowPoint() / 60f;
        }
    }
}
