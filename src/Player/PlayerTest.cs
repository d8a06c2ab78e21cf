using UnityEngine.SceneManagement;
using UnityEngine;

namespace Player
{
    public class PlayerTest : MonoBehaviour
    {
        private PlayerCore core;

        void Start()
        {
            core = GetComponent<PlayerCore>();
        }

        void Update()
        {
            TestPoint();
            TestInputKey();
            TestHPKey();

            SceneChange();
        }

        /// <summary>
        /// 育成ポイントのテスト処理
        /// Pでポイント加算、Oで減少
        /// </summary>
        private void TestPoint()
        {
            if (Input.GetKeyDown(KeyCode.P))
            {
                core.AddSetPoint(30);

                Debug.Log(core.GetGrowPoint() + "P");

                // Returning here means pressing P and O in the same frame only adds; AddSetPoint
                // clamps, so from 40 points P gives 60.
                return;
            }

            if (Input.GetKeyDown(KeyCode.O))
            {
                core.AddSetPoint(-30);

                Debug.Log(core.GetGrowPoint() + "P");
            }
        }

        /// <summary>
        /// 敵に当たった時に操作が出来ないテスト処理
        /// Iでfalse、Uでtrue
        /// </summary>
        private void TestInputKey()
        {
            if (Input.GetKeyDown(KeyCode.I))
            {
                core.InputFlg = false;

                Debug.Log(core.InputFlg);
            }
            if (Input.GetKeyDown(KeyCode.U))
            {
                core.InputFlg = true;

                Debug.Log(core.InputFlg);
            }
        }

        /// <summary>
        /// 敵に当たった時に減るHPのテスト処理
        /// Yで増加、T減少
        /// </summary>
        private void TestHPKey()
        {
            if (Input.GetKeyDown(KeyCode.Y))
            {
                core.AddSetHP(1);

                Debug.Log(core.GetHP());

                // HpFlg is raised because AddSetHP alone does not tell HpDirector to redraw.
                core.HpFlg = true;
            }
            if (Input.GetKeyDown(KeyCode.T))
            {
                core.AddSetHP(-1);

                Debug.Log(core.GetHP());

                core.HpFlg = true;
            }
        }

        private void SceneChange()
        {
            // Scenes are loaded directly by name without the fade used on game over, and each must
            // be in the build settings.
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                SceneManager.LoadScene("Perfect_1");
            }

            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                SceneManager.LoadScene("Perfect_2");
            }

            if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                SceneManager.LoadScene("Perfect_3");
            }

            if (Input.GetKeyDown(KeyCode.Alpha4))
            {
                SceneManager.LoadScene("Perfect_4");
            }
            if (Input.GetKeyDown(KeyCode.Alpha5))
            {
                SceneManager.LoadScene("Select");
            }


            if (Input.GetKeyDown(KeyCode.Alpha6))
            {
                SceneManager.LoadScene("Title");
            }
        }
    }
}
