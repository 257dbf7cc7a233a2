/*
 * Destroys any object that enters the edge's trigger, whatever it is.
 */
using UnityEngine;
public class EdgeController : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D coll)
    {
        Destroy(coll.gameObject);
    }

}
