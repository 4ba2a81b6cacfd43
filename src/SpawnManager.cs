/*
 * Respawns animals and power-ups after a delay. Callers pass an ID with a position and rotation,
 * which is copied into a FIFO queue, and a timed Invoke later dequeues one entry and instantiates
 * the matching prefab there. Animals wait 60 seconds and ping the radar to rescan; power-ups wait
 * 10 seconds. It also searches for the burrow nearest a given transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    public GameObject lion;
    public GameObject bear;
    public GameObject zebra;
    public GameObject buffalo;
    public GameObject fox;
    public GameObject wolf;
    public GameObject deer;
    public GameObject hare;
    public GameObject rhino;
    public GameObject elephant;
    public GameObject stag;
    public GameObject sheep;
    public GameObject goat;
    public GameObject sabertooth;
    
    /// <summary>
    /// Each save call adds one entry and schedules exactly one dequeue, so entries come back out in
    /// save order.
    /// </summary>
    private Queue<PreyBO> animalSpawnPool;
    private float animalSpawnInterval;
    private float animalSpawnTimeStamp;

    public GameObject attackBuffItem;
    public GameObject stealthItem;

    private Queue<PowerUpBO> powerUpSpawnPool;
    private float powerUpSpawnInterval;
    private float powerUpSpawnTimeStamp;
    private PowerUpBO powerUpTempObject;

    // Use this for initialization
    void Start()
    {
        animalSpawnPool = new Queue<PreyBO>();
        animalSpawnTimeStamp = Time.time;
        animalSpawnInterval = 60;

        powerUpSpawnPool = new Queue<PowerUpBO>();
        powerUpTempObject = new PowerUpBO();
        powerUpSpawnTimeStamp = Time.time;
        powerUpSpawnInterval = 10;
    }
    
    /// <summary>
    /// animal spawn (60 seconds)
    /// </summary>
    #region animal spawn
    private void animalSpawnCheck()
    {
        // The count check keeps Dequeue from throwing on an empty queue.
        if (animalSpawnPool.Count != 0)
        {
            spawnAnimal(animalSpawnPool.Dequeue());
        }
    }

    public void saveAnimalTransform(PreyBO animal)
    {
        // Copies the three fields into a new object, so changes the caller later makes to its
        // PreyBO do not alter the queued respawn.
        PreyBO objTemp = new PreyBO();

        objTemp.animalID = animal.animalID;
        objTemp.animalPosition = animal.animalPosition;
        objTemp.animalRotation = animal.animalRotation;

        animalSpawnPool.Enqueue(objTemp);
        // Each call schedules its own check after animalSpawnInterval, so each respawn lands 60
        // seconds after its save.
        Invoke("animalSpawnCheck", animalSpawnInterval);
    }

    private void spawnAnimal(PreyBO animal)
    {
        // Opens the radar's one-second search window so the new instance is found and drawn.
        GameObject.FindWithTag("radar").GetComponent<RadarNew>().setSearchFlag();

        // An ID with no branch is dequeued without spawning anything.
        if (animal.animalID == (int)Constants.AnimalList.Lion)
        {
            Instantiate(lion, animal.animalPosition, animal.animalRotation);
        }
        else if (animal.animalID == (int)Constants.AnimalList.Bear)
        {
            Instantiate(bear, animal.animalPosition, animal.animalRotation);
        }
        else if (animal.animalID == (int)Constants.AnimalList.Zebra)
        {
            Instantiate(zebra, animal.animalPosition, animal.animalRotation);
        }
        else if (animal.animalID == (int)Constants.AnimalList.Buffalo)
        {
            Instantiate(buffalo, animal.animalPosition, animal.animalRotation);
        }
        else if (animal.animalID == 5) // fox
        {
            Instantiate(fox, animal.animalPosition, animal.animalRotation);
        }
        else if (animal.animalID == 7) // deer
        {
            Instantiate(deer, animal.animalPosition, animal.animalRotation);
        }
        else if (animal.animalID == (int)Constants.AnimalList.Wolf)
        {
            Instantiate(wolf, animal.animalPosition, animal.animalRotation);
        }
        else if (animal.animalID == (int)Constants.AnimalList.Hare)
        {
            Instantiate(hare, animal.animalPosition, animal.animalRotation);
        }
        else if (animal.animalID == 12) // rhino
        {
            Instantiate(rhino, animal.animalPosition, animal.animalRotation);
        }
        else if (animal.animalID == 13) // elephant
        {
            Instantiate(elephant, animal.animalPosition, animal.animalRotation);
        }
        else if (animal.animalID == (int)Constants.AnimalList.Stag)
        {
            Instantiate(stag, animal.animalPosition, animal.animalRotation);
        }
        else if (animal.animalID == (int)Constants.AnimalList.Sheep)
        {
            Instantiate(sheep, animal.animalPosition, animal.animalRotation);
        }
        else if (animal.animalID == 16) // goat
        {
            Instantiate(goat, animal.animalPosition, animal.animalRotation);
        }
        else if (animal.animalID == 22) // sabertooth
        {
            Instantiate(sabertooth, animal.animalPosition, animal.animalRotation);
        }
    }

    public void spawnHareOrRatonClosestBurrow(Transform spawnTransform)
    {
        GameObject[] burrowPrefabs = GameObject.FindGameObjectsWithTag("Burrow");

        float dist, resultantDist;
        // Starts from the first burrow as the nearest; with no objects tagged Burrow, indexing
        // element 0 throws.
        resultantDist = Vector3.Distance(burrowPrefabs[0].transform.position, spawnTransform.position);
        int counter = 0;

        for (int i = 1; i < burrowPrefabs.Length; i++)
        {
            dist = Vector3.Distance(burrowPrefabs[i].transform.position, spawnTransform.position);
            // Skips any later burrow whose name equals the spawn transform's object name; the
            // first burrow is taken without this check.
            if (dist < resultantDist && burrowPrefabs[i].name != spawnTransform.gameObject.name)
            {
                resultantDist = dist;
                counter = i;
            }
        }

        // counter holds the index of the nearest burrow found, or 0 if no later one was closer.
        GameObject tempBurrowPrefab = burrowPrefabs[counter];

        int rand = Random.Range(0, 2);
    }
    #endregion

    /// <summary>
    /// power-up spawn (10 seconds)
    /// </summary>
    #region power-up spawn
    private void PowerUpSpawnCheck()
    {
        if (powerUpSpawnPool.Count != 0)
        {
            spawnPowerUp(powerUpSpawnPool.Dequeue());
        }
    }

    public void savePowerUpTransform(PowerUpBO power)
    {
        // A new object per call keeps each queued entry separate even though the field is reused.
        powerUpTempObject = new PowerUpBO();
        powerUpTempObject.powerUpID = power.powerUpID;
        powerUpTempObject.powerUpPosition = power.powerUpPosition;
        powerUpTempObject.powerUpRotation = power.powerUpRotation;

        powerUpSpawnPool.Enqueue(powerUpTempObject);
        // Invoke looks up PowerUpSpawnCheck by name, so renaming it stops queued power-ups from
        // appearing.
        Invoke("PowerUpSpawnCheck", powerUpSpawnInterval);
    }

    private void spawnPowerUp(PowerUpBO power)
    {
        // IDs other than 0 and 1 spawn nothing.
        if (power.powerUpID == 0)
        {
            Instantiate(attackBuffItem, power.powerUpPosition, power.powerUpRotation);
        }
        else if (power.powerUpID == 1)
        {
            Instantiate(stealthItem, power.powerUpPosition, power.powerUpRotation);
        }
    }
    #endregion
}
