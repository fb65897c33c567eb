/*
 * Moves a trigger-collider cursor with the mouse and forwards pointer enter, exit and click to
 * VRInputModule. Each frame it scales the mouse position into world x and y, keeps the current z
 * and publishes the result.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/VR Cursor")]
    public class VRCursor : MonoBehaviour
    {
        public float xSens;
        public float ySens;

        void Update()
        {
            Vector3 debugVector;
            debugVector.x = Input.mousePosition.x * xSens;
            debugVector.y = Input.mousePosition.y * ySens - 1;
            debugVector.z = this.transform.position.z;
            this.transform.position = debugVector;
            VRInputModule.cursorPosition = this.transform.position;


            // A left click submits only the collider entered most recently.
            if( Input.GetMouseButtonDown( 0))
                if( currentCollider)
                    VRInputModule.PointerSubmit( currentCollider.gameObject);
        }


        

        Collider currentCollider;
        void OnTriggerEnter(Collider other)
        {
            VRInputModule.PointerEnter( other.gameObject);
            currentCollider = other;
        }

        void OnTriggerExit( Collider other)
        {
            VRInputModule.PointerExit( other.gameObject);
            // Leaving any collider clears the current one, even if another is still overlapped.
            currentCollider = null;
        }
    }
}
