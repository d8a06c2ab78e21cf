using System.Collections;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// 被ダメージ時の点滅と死亡時の黒色化
    /// </summary>
    public class ColorDirector : MonoBehaviour
    {
        /// <summary>
        /// The blink ends by setting the color to opaque white and the death color to black,
        /// overwriting any other tint.
        /// </summary>
        private SpriteRenderer sr;
        private PlayerCore core;
        private float time;

        private const float TIME_LIMIT = 1.0f;

        private Color clearColor = new Color(1, 1, 1, 0);
        private Color blackColor = new Color(0, 0, 0, 1);

        // Start is called before the first frame update
        void Start()
        {
            sr = GetComponent<SpriteRenderer>();
            core = GetComponent<PlayerCore>();
        }

        // Update is called once per frame
        void Update()
        {
            // A hit's flag is consumed when its blink starts, so one blink runs per hit.
            if (core.ClearColor)
            {
                core.ClearColor = false;
                Damage();
            }
            if (core.BlackColor)
            {
                // The death color holds over a running blink.
                StopCoroutine("Damage_ColorChange");
                Dead_ColorChange();
            }
        }

        private void Dead_ColorChange()
        {
            sr.color = blackColor;
        }

        private void Damage()
        {
            StartCoroutine("Damage_ColorChange");
        }

        private IEnumerator Damage_ColorChange()
        {
            // Ten cycles of 0.05 s clear and 0.05 s opaque make a 1 s blink.
            for (int count = 10; count > 0; count--)
            {
                sr.color = clearColor;
                yield return new WaitForSeconds(0.05f);
                sr.color = new Color(1, 1, 1, 1);
                yield return new WaitForSeconds(0.05f);
            }
            core.ClearColor = false;
        }
    }
}
