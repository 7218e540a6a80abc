using UnityEngine;

/*
This is a simple utility script that draws a wire sphere gizmo in the editor
 */
public class Gizmo : MonoBehaviour {

        void OnDrawGizmos()
        {
                Gizmos.DrawWireSphere(transform.position, 1.0f);
        }
}
