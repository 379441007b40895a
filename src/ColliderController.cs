/*
 * Deactivates a soap-tagged object when its trigger touches a collider named wall; trigger exits
 * do nothing.
 */
using UnityEngine;

public class ColliderController : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        if( tag == "soap" && collision.name == "wall" )
        {
            gameObject.SetActive(false);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {

    }
}
