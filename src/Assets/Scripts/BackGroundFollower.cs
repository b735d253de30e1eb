using UnityEngine;

public class BackGroundFollower : MonoBehaviour
{
    public GameObject Hero;

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(transform.position.x, Hero.transform.position.y, 0f);
    }
}
