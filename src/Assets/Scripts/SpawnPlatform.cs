/*
 * Builds the level as a column of platforms. Starting at the origin, each platform steps upward by
 * a random 1.22 to 1.6 units and is placed at a random x within levelWidth. Spawner runs 0.1
 * seconds after Start and then every 35 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnPlatform : MonoBehaviour
{
    public GameObject[] platforms;
    public int numberOfPlatforms = 500;
    public float levelWidth = 1.8f;
    public float minY = 1.22f, maxY = 1.6f;
    public Transform PlatformTrans;
    public int i;

    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("Spawner", 0.1F, 35);
    }
    void Spawner()
    {
        Vector3 spawnPosition = new Vector3();
        Vector2 localScale = new Vector2();
        // The <= bound creates numberOfPlatforms + 1 platforms, which is 501 by default. Each call
        // starts again from y 0.
        for (int i = 0; i <= numberOfPlatforms; i++)
        {
            localScale.x = Random.Range(0.5f, 1f);
            localScale.y = 0.1f;
            spawnPosition.y += Random.Range(minY, maxY);
            spawnPosition.x = Random.Range(-levelWidth, levelWidth);
            // Range(0, 10) yields 0 to 9, so the second prefab is picked about one time in ten.
            if(Random.Range(0, 10)>=1)
            {
                PlatformTrans = Instantiate(platforms[0], spawnPosition, Quaternion.identity).transform;
            }
            else
            {
                PlatformTrans = Instantiate(platforms[1], spawnPosition, Quaternion.identity).transform;
            }
            PlatformTrans.localScale = localScale;
        }
    }
    IEnumerator SpawnerTimer()
    {
        yield return new WaitForSeconds(35f);
        for (i=0; i<numberOfPlatforms; i++)
        {
            Spawner();
        }
    }
}
