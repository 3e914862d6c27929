/*
 * Spawns enemies for one lane from a queue of enemy levels. After loadStageParameters supplies
 * stage factors, each RegisterEnemyAndGetItsValue or RegisterMothership call queues a level and
 * enables spawning. Once startSpawningEnemies fires, SpawnerLooper takes a level after a random
 * wait and holds while too many enemies are alive. It then pulls a random enemy of that level from
 * the pool, raises the spawn events, places and initializes it, and hands it to the warp tunnel if
 * there is one.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// At the start of the game, all the spawners get registered with GameManager asking for the total number of enemies they should spawn.
/// So level independency is maintained.
/// </summary>

public class EnemySpawner : MonoBehaviour {
    public static event Action<GameObject, EnemySpawner> enemySpawned;
    public static event Action<GameObject, EnemySpawner> motherShipSpawned;

    #region Constants
    /// <summary>
    /// These two bound the wait before each spawn; System.Random.Next excludes its upper bound, so
    /// waits are 4 to 7 whole seconds.
    /// </summary>
    private int minWaitSpawn = 4;
    private int maxWaitTimeAtSpawnCycleStart = 8;
    private int currEnemyLevel = 1;
    #endregion

    #region Fields
    public int EnemiesAvailableToSpawn;
    public bool canSpawn;
    public GameObject warpJumpTunnel;
    int currEnemyValue;
    int maxLaneCapacity;
    string laneName;
    string currEnemyName;
    GameObject enemyInstance;
    int tempWait;
    WarpJump warpJumpScript;
    bool isMotherShip;
    int enemiesAheadOfMotherShip;
    string[] nameSeparator = new string[] { "Spawner" };
    #endregion


    #region Properties
    public string Lane { get { return laneName; } }
    #endregion

    /// <summary>
    /// Levels in spawn order; the mothership's level sits at the place enemiesAheadOfMotherShip
    /// counts down to.
    /// </summary>
    Queue<int> enemyLevelsQueue = new Queue<int>();

    #region Enemy Level Parameters
    float ENEMY_LEVEL_PARAM_A;
    float ENEMY_LEVEL_PARAM_B;    
    #endregion

    #region Engine Methods
    void Awake()
    {
        if (warpJumpTunnel != null)
        {            
            warpJumpScript = warpJumpTunnel.GetComponent<WarpJump>();
        }        
    }

    void OnEnable()
    {
        GameManager.startSpawningEnemies += HandlestartSpawningEnemies;
        GameManager.loadStageParameters += HandleloadStageParameters;
    }

    void OnDisable()
    {
        GameManager.startSpawningEnemies -= HandlestartSpawningEnemies;
        GameManager.loadStageParameters -= HandleloadStageParameters;
    }

    /// <summary>
    /// Each later RegisterEnemyAndGetItsValue call reads these factors, so stage parameters need to
    /// arrive before registration.
    /// </summary>
    void HandleloadStageParameters(PDVA_PlanetStageProperties stageProps)
    {
        ENEMY_LEVEL_PARAM_A = stageProps.EnemyLevelFactorA;
        ENEMY_LEVEL_PARAM_B = stageProps.EnemyLevelFactorB;
    }

    void HandlestartSpawningEnemies()
    {
        StartCoroutine(SpawnerLooper());
    }

    void Start()
    {
        GetLaneName();
    }

    /// <summary>
    /// The lane name is the spawner's name up to the word Spawner, so a spawner named LaneASpawner
    /// serves lane LaneA.
    /// </summary>
    void GetLaneName()
    {
        string[] words = name.Split(nameSeparator, StringSplitOptions.None);
        laneName = words[0];
    }

    IEnumerator SpawnerLooper()
    {
        while (true)
        {
            while (canSpawn && enemyLevelsQueue.Count > 0)
            {
                // A new System.Random, seeded from 100 to 999, is made for each spawn.
                System.Random rnd = new System.Random(UnityEngine.Random.Range(100, 1000));
                tempWait = rnd.Next(minWaitSpawn, maxWaitTimeAtSpawnCycleStart);
                yield return new WaitForSeconds(tempWait);

                // Once alive enemies reach WaveMaxEnemies, spawning pauses until the count drops
                // below WaveMinEnemies; with max 10 and min 6 it waits until 5 or fewer remain.
                if (SpawnManager.CurrentAliveEnemies.Count >= SpawnManager.WaveMaxEnemies)
                {
                    while (SpawnManager.CurrentAliveEnemies.Count >= SpawnManager.WaveMinEnemies)
                    {
                        yield return null;
                    }
                }

                currEnemyLevel = enemyLevelsQueue.Dequeue();                
                // The decrement runs only while isMotherShip is true, and the enemy taken when the
                // counter reads 0 is the mothership. With two levels queued before it, the counter
                // reads 2, 1, 0, and the third spawn is flagged.
                bool spawningMotherShip = isMotherShip && enemiesAheadOfMotherShip-- == 0;
                currEnemyName = Singleton<EnemyDetails>.Instance.GetRandomEnemyForLevelOfCurrentBatch(currEnemyLevel);
                enemyInstance = Singleton<GeneralPool>.Instance.getItemFromPool(Tags.GameTags.Enemy, currEnemyName);
                // If the pool has no enemy of that name, the inner loop ends. The dequeued level
                // is lost, and the outer loop retries every second while canSpawn stays true and
                // levels are queued.
                if (enemyInstance == null)
                {
                    break;
                }
                //invoke the event enemy spawned.
                if (enemySpawned != null)
                    enemySpawned(enemyInstance, this);

                if (spawningMotherShip)
                {
                    if (motherShipSpawned != null)
                        motherShipSpawned(enemyInstance, this);
                    // Only the enemy dequeued from the mothership's place in the queue is reported
                    // as the mothership.
                    isMotherShip = false;
                }
                

                // Rotation is zeroed before Initialize because the enemy derives its velocity from
                // it.
                enemyInstance.transform.SetParent(transform.parent);
                enemyInstance.transform.position = transform.position;
                enemyInstance.transform.localRotation = Quaternion.Euler(Vector3.zero);
                enemyInstance.GetComponent<Enemy>().Initialize(laneName, this);
                Singleton<GameManager>.Instance.constants.IncreaseEnemyCount();
                EnemiesAvailableToSpawn--;

                if (warpJumpScript != null)
                {
                    warpJumpScript.EnterWarp(enemyInstance);
                }

                // Spawning switches off when the queue empties; a later registration sets canSpawn
                // again, and the outer loop resumes within a second.
                if(enemyLevelsQueue.Count <= 0)
                {
                    canSpawn = false;
                }
            }
            yield return new WaitForSeconds(1);
        }

    }
    #endregion

    //called by the game manager when registering spawners.
    public int RegisterEnemyAndGetItsValue(int totalEnemiesAssigned)
    {        
        // The difficulty manager turns the assigned total and the stage factors into a level,
        // whose value is returned to the caller.
        int currLevel = Singleton<GameDifficultyManager>.Instance.GetSessionDifficulty(totalEnemiesAssigned, ENEMY_LEVEL_PARAM_A, ENEMY_LEVEL_PARAM_B);
        int value = Singleton<EnemyDetails>.Instance.GetValueForEnemyLevel(currLevel);
        enemyLevelsQueue.Enqueue(currLevel);
        canSpawn = true;
        return value;
    }

    public void RegisterMothership(string motherShipID)
    {
        int currLevel = Singleton<EnemyDetails>.Instance.GetLevelForEnemy(motherShipID);
        // A level of 0 is not queued, and then no spawn is flagged as the mothership.
        if (currLevel != 0)
        {
            enemiesAheadOfMotherShip = enemyLevelsQueue.Count;
            enemyLevelsQueue.Enqueue(currLevel);        
            isMotherShip = true;
        }
        canSpawn = true;
    }

    public Vector3 GetSpawnPoint()
    {
        if (warpJumpScript != null)
        {
            return warpJumpScript.gameObject.transform.position;
        }
        // Without a warp tunnel this falls back to the world origin.
        return Vector3.zero;
    }
}
