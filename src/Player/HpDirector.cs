/*
 * Shows the player's HP as up to seven child objects, turning child i on when i is below the
 * current HP. It redraws once at start and then only on frames where PlayerCore's HpFlg is raised,
 * clearing that flag after each redraw.
 */
using UnityEngine;

namespace Player
{
    public class HpDirector : MonoBehaviour
    {

        //MAXの体力
        private const int MAX_HP = 7;

        private PlayerCore core;
        private bool activeFlg = true;

        private GameObject childObj;

        void Start()
        {
            core = GameObject.Find("Player").GetComponent<PlayerCore>();
            Increase_HP();
        }

        void Update()
        {
            if (core.HpFlg == true)
            {
                Increase_HP();
            }
        }

        /// <summary>
        /// 体力が増減した後に表示を更新する処理
        /// </summary>
        private void Increase_HP()
        {
            for (var i = 0; i < MAX_HP; i++)
            {
                if (i < core.GetHP())
                {
                    activeFlg = true;
                }
                else
                {
                    activeFlg = false;
                }

                // Needs at least seven children under this transform; with HP 3, children 0 to 2
                // show and 3 to 6 hide.
                childObj = transform.GetChild(i).gameObject;
                childObj.SetActive(activeFlg);
            }

            core.HpFlg = false;
        }
    }
}
