/*
 * Builds each wave's size and pacing from the wave number and spawns viruses over time, reusing
 * pooled inactive viruses before instantiating new ones. NextWave raises currentWave, recomputes
 * the wave and starts the spawning coroutine. Each virus reports back through RemoveMe when its
 * death routine ends, moving it from the active list to its type's pool. Once spawning has
 * finished and no active viruses remain, the game manager is told to leave play mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VirusSpawner : MonoBehaviour 
{
    [System.Serializable]
    public class Wave
    {
        public float pauseBetweenSets;
        public float pauseBetweenVirusesInSet;
        public int virusesPerSet;
        public int numberOfSets;
    }

    /// <summary>
    /// SpawnViruses counts the entries at or below currentWave to set how many type indices it
    /// picks from.
    /// </summary>
    public int[] virusAvailabilityWaves;
    public int currentWave;
    public GameObject[] viruses;
    public Transform spawnPoint;
    public Wave wave;
    
    public int setsIncreaseEveryXWaves = 4; // after XX waves amount of Sets is increased
    public float virusesPerSetPercent = 1.25f; // Max difference in amount of viruses between current wave and next wave
    public float pauseBetweenVirusesInSetInitValue = 0.5f;
    public float pauseBetweenVirusesInSetDecreaseByCurrentWave = 50f;
    public float pauseBetweenSetsInitValue = 1.5f;
    public float pauseBetweenSetsDecreaseByCurrentWave = 50f;

    private GameManager gm;
    public List<GameObject> activeViruses = new List<GameObject>();
    /// <summary>
    /// One pool per type index, five in all, filled by RemoveMe using Virus.id and drawn from by
    /// SpawnVirus.
    /// </summary>
    public List<GameObject>[] availableViruses = new List<GameObject>[5];
    private int sets;
    private int vPerSet;
    private bool finishedSpawning;

    void Start()
    {
        gm = GetComponent<GameManager>();
        wave = new Wave();
        GenerateWave();
        for (int i = 0; i < availableViruses.Length; i++)
        {
            availableViruses[i] = new List<GameObject>();
        }
    }

    public void NextWave()
    {
        currentWave++;
        GenerateWave();
        // Cleared before spawning starts, so CheckIfAllDied cannot end play mode while this wave
        // is still spawning.
        finishedSpawning = false;
        StartCoroutine("SpawnViruses");
    }

    /// <summary>
    /// Replaces a dead type-4 virus with three of type 1 and two of type 0, each continuing from
    /// its current waypoint.
    /// </summary>
    public void SpawnTrojans(Vector3 position, PathFollower path)
    {
        for (int i = 0; i < 3; i++)
        {
            SpawnVirus(1, position, path.currentWaypoint);
        }
        for (int i = 0; i < 2; i++)
        {
            SpawnVirus(0, position, path.currentWaypoint);
        }
    }

    IEnumerator SpawnViruses()
    {
        sets = wave.numberOfSets;
        vPerSet = wave.virusesPerSet;
        for (int i = 0; i < sets; i++)
        {
            for (int j = 0; j < vPerSet; j++)
            {
                List<int> canSpawn = new List<int>();
                for (int k = 0; k < virusAvailabilityWaves.Length; k++)
                {
                    if (virusAvailabilityWaves[k] <= currentWave)
                    {
                        canSpawn.Add(k);
                    }
                }
                int randomVirus = Random.Range(0, canSpawn.Count);
                SpawnVirus(randomVirus);
                canSpawn.Clear();
                yield return new WaitForSeconds(wave.pauseBetweenVirusesInSet);
            }
            // There is no pause after the last set, so finishedSpawning is set right after the
            // last virus's pause.
            if (i < sets - 1)
            {
                yield return new WaitForSeconds(wave.pauseBetweenSets);
            }
        }
        finishedSpawning = true;
    }

    /// <summary>
    /// Places the virus within 0.5 of pos on x and z and makes it follow on from the given
    /// waypoint.
    /// </summary>
    void SpawnVirus(int index, Vector3 pos, int currentWaypoint)
    {
        Vector3 p = new Vector3(pos.x + Random.Range(-0.5f, 0.5f), pos.y, pos.z + Random.Range(-0.5f, 0.5f));
        if (availableViruses[index].Count > 0)
        {
            GameObject g = availableViruses[index][0];
            availableViruses[index].Remove(g);
            activeViruses.Add(g);
            g.transform.position = p;
            g.GetComponent<PathFollower>().currentWaypoint = currentWaypoint;
            // Activation runs Virus.OnEnable, which restores health, speed and collider for the
            // reused virus.
            g.SetActive (true);
        }
        else
        {
            GameObject g = Instantiate(viruses[index], p, Quaternion.identity) as GameObject;
            g.GetComponent<PathFollower>().currentWaypoint = currentWaypoint;
            activeViruses.Add(g);
        }
    }

    void SpawnVirus(int index)
    {
        if (availableViruses[index].Count > 0)
        {
            GameObject g = availableViruses[index][0];
            availableViruses[index].Remove(g);
            activeViruses.Add(g);
            g.transform.position = spawnPoint.position;
            g.SetActive(true);
        }
        else
        {
            GameObject g = Instantiate(viruses[index], spawnPoint.position, Quaternion.identity) as GameObject;
            activeViruses.Add(g);
        }
    }

    void InstantiateVirus(int index)
    {
        Instantiate(viruses[index], spawnPoint.position, Quaternion.identity);
    }

    /// <summary>
    /// Only a dead virus still listed as active is pooled, so a repeat call cannot add it to a pool
    /// twice; the end-of-wave check runs either way.
    /// </summary>
    public void RemoveMe(Virus virusToRemove)
    {
        if (virusToRemove.isDead)
        {
            GameObject g = virusToRemove.gameObject;
            if (activeViruses.Contains(g))
            {
                activeViruses.Remove(g);
                availableViruses[virusToRemove.id].Add(g);
            }           
        }
        CheckIfAllDied();
    }

    void CheckIfAllDied()
    {
        if (finishedSpawning == true && activeViruses.Count == 0)
        {
            gm.TurnOffPlayMode();
        }
    }

    void GenerateWave()
    {
        // Wave 10 with the default 4: integer 10 / 4 is 2, so 3 sets.
        wave.numberOfSets = (currentWave / setsIncreaseEveryXWaves) + 1;
        // Wave 10: a random value from 10 to 12.5, rounded, minus 2, gives 8 to 10 per set; wave 0
        // gives 0.
        wave.virusesPerSet = Mathf.RoundToInt(Random.Range((float)currentWave, currentWave * virusesPerSetPercent)) - (currentWave / setsIncreaseEveryXWaves);
        // With defaults, wave 10 gives 0.5 - 10 / 50 = 0.3 s, never below 0.1.
        wave.pauseBetweenVirusesInSet = pauseBetweenVirusesInSetInitValue - (currentWave / pauseBetweenVirusesInSetDecreaseByCurrentWave);
        if (wave.pauseBetweenVirusesInSet < 0.1f)
            wave.pauseBetweenVirusesInSet = 0.1f;
        // With defaults, wave 10 gives 1.5 - 10 / 50 = 1.3 s, never below 0.5.
        wave.pauseBetweenSets = pauseBetweenSetsInitValue - (currentWave / pauseBetweenSetsDecreaseByCurrentWave);
        if (wave.pauseBetweenSets < 0.5f)
            wave.pauseBetweenSets = 0.5f;
    }
}
