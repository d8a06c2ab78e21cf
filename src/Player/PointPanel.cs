/*
 * Shows one of three stage images by keeping one of this object's children at indices 1, 2 and 3
 * active, chosen each frame by PlayerCore's StateImage.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public class PointPanel : MonoBehaviour
    {

        private PlayerCore core;
        private GameObject childObj;

        void Start()
        {
            core = GameObject.Find("Player").GetComponent<PlayerCore>();
        }

        void Update()
        {
            Change_Image();

        }

        private void Change_Image()
        {
            // StateImage 1, 2 and 3 select child 1, 2 or 3 and hide the other two; e.g. for 2,
            // children 1 and 3 are hidden and child 2 shown. Any other value leaves the children
            // as they are, and child 0 is never touched.
            switch (core.StateImage)
            {
                case 1:

                    childObj = transform.GetChild(core.StateImage + 1).gameObject;
                    childObj.SetActive(false);

                    childObj = transform.GetChild(core.StateImage + 2).gameObject;
                    childObj.SetActive(false);

                    childObj = transform.GetChild(core.StateImage).gameObject;
                    childObj.SetActive(true);

                    break;
                case 2:

                    childObj = transform.GetChild(core.StateImage - 1).gameObject;
                    childObj.SetActive(false);

                    childObj = transform.GetChild(core.StateImage).gameObject;
                    childObj.SetActive(true);

                    childObj = transform.GetChild(core.StateImage + 1).gameObject;
                    childObj.SetActive(false);

                    break;
                case 3:

                    // For 3, the offsets -1 and -2 reach children 2 and 1.
                    childObj = transform.GetChild(core.StateImage - 1).gameObject;
                    childObj.SetActive(false);

                    childObj = transform.GetChild(core.StateImage - 2).gameObject;
                    childObj.SetActive(false);

                    childObj = transform.GetChild(core.StateImage).gameObject;
                    childObj.SetActive(true);

                    break;
            }
        }
    }
}
