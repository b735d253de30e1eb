/*
 * Destroys any object whose collider enters this object's trigger.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision) 
    {
        if(collision!=null)
        {
            Destroy(collision.gameObject);
        }
    }
}
