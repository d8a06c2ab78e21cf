/*
 * Each call to DamagedColorChange turns the parent's sprite red for 0.1 s and then sets it to
 * white. The renderer is read from the parent, so this component sits on a child object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Enemy
{
    public class DamageEffect : MonoBehaviour
    {
        GameObject parentObj;
        SpriteRenderer sr;

        //色を付ける秒数
        const float COLOR_CHANGE_SECOND = 0.1f;


        void Start()
        {
            parentObj = this.transform.parent.gameObject; //親を取得し、
            sr = parentObj.GetComponent<SpriteRenderer>();
        }

        void Update()
        {

        }

        public void DamagedColorChange()
        {
            StartCoroutine("ColorChange");
        }

        IEnumerator ColorChange()
        {
            sr.color = Color.red;
            yield return new WaitForSeconds(COLOR_CHANGE_SECOND); //0.1秒待つ
            sr.color = Color.white;
        }

    }

}
