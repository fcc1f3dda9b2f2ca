/*
 * Spawns a random obstacle at one of two spawn points, then reschedules itself after a random
 * delay between minDist and maxDist, whether or not canSpawn allowed a spawn this time.
 */
using EduUtils.Visual;
using UnityEngine;

public class ObstacleSpawner : MonoBehaviour
{
    public ObjectSequence ObstacleSequence;
    public float WaitSpawnTime;
    public Transform[] spawnPoints;
    public float minDist;
    public float maxDist;

    public bool canSpawn = true;

    private int prevChoice = -1;
    private int count=0;
    void Start()
    {
        Invoke("Spawn", WaitSpawnTime);
    }

    public int Next()
    {
        // count tracks repeats after the first pick, and the third repeat is flipped, so one point
        // is used at most three times running; for example, after 0,0,0 a fourth 0 becomes 1 and
        // count resets.
        var result = Random.Range(0,2);
        if (result == prevChoice)
        {
            count++;
            if (count >= 3) result = result == 0 ? 1 : 0;
        }

        if (result != prevChoice)
        {
            prevChoice = result;
            count = 0;
        }

        return result;
    }

    void Spawn()
    {
        if (canSpawn)
        {
            int index = Next();
            ObjectSequence SpawnedObject =
                Instantiate(ObstacleSequence, spawnPoints[index].position, spawnPoints[index].rotation);

            SpawnedObject.setRandomCurrentChildIndex();

            // Obstacles placed at point 1 are flipped vertically, found by comparing the spawned
            // position with that point's position.
            SpawnedObject.CurrentChild.GetComponent<SpriteRenderer>().flipY =
                (SpawnedObject.transform.position == spawnPoints[1].position);

        }

        Invoke("Spawn", Random.Range(minDist, maxDist));
    }

    public void StopSpawn()
    {
        canSpawn = false;
    }

    public void StartSpawn()
    {
        canSpawn = true;
    }
}
