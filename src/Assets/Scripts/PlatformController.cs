/*
 * Bounces the hero when it lands on this platform by setting its vertical velocity to AddJumpForce
 * and playing the jump sound. A platform not tagged MainPlatform then gets a Rigidbody2D after one
 * second, so it falls, and it is destroyed after five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlatformController : MonoBehaviour
{
    public float AddJumpForce;
    public AudioSource JumpSound;
    // Start is called before the first frame update
    void Start()
    {
        JumpSound = GetComponent<AudioSource>();
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        Rigidbody2D HeroRb = collision.collider.GetComponent<Rigidbody2D>();
        // Contacts with a positive relative y velocity are ignored.
        if(collision.collider.CompareTag("Hero")&&collision.relativeVelocity.y <=0f && HeroRb!=null)
        {
            Vector2 velocity = HeroRb.velocity;
            velocity.y = AddJumpForce;
            HeroRb.velocity = velocity;
            JumpSound.Play();
            if(!CompareTag("MainPlatform"))
            {
                StartCoroutine("platformtimer");
                StartCoroutine("platformdestroyer");
            }
        }
    }
    IEnumerator platformtimer()
    {
        yield return new WaitForSeconds(1f);
        gameObject.AddComponent<Rigidbody2D>();
    }
    IEnumerator platformdestroyer()
    {
        yield return new WaitForSeconds(5f);
        Destroy(gameObject);
    }
}
