/*
 * Sets a flag the first time a camera tagged MainCamera is about to render this object; nothing
 * here clears it.
 */
using UnityEngine;

namespace Enemy
{ 
    public class VisibleCheck : MonoBehaviour
    {
        bool isRendered = false;

        public bool GetIsRendered()
        {
            return isRendered;
        }

        private void OnWillRenderObject()
        {
            if (Camera.current.tag == "MainCamera")
            {
                isRendered = true;
            }
        }
    }
}
