/*
 * Spawns the prisoners, the police and the gangster for one level. The count, spawn points,
 * movement, weapons and attack timing come from the static difficulty and the inspector's
 * levelNumber. Awake sets the difficulty's UI buttons and equips the player. Start finds the
 * PrisonerPosition markers, runs PrisonersPositions once so prisonersCount is known, then starts
 * one delayed coroutine per prisoner. Each coroutine runs PrisonersPositions again to pick a new
 * spawn point, spawns the prisoner and, on the first spawn only, creates the police.
 * PrisonersPositions passes its choices to the coroutine through shared fields, so it must run
 * right before each Instantiate.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GeneratePrisoners : MonoBehaviour
{
    /// <summary>
    /// Difficulty chosen in the menu; together with levelNumber it selects one case in
    /// PrisonersPositions.
    /// </summary>
    public enum GameLevel
    {
        Easy,
        Medium,
        Hard
    }

    public GameObject Player;
    public GameObject prisoner;
    public GameObject policeMan;

    public GameObject Gangster;

    /// <summary>
    /// PrisonersPositions overwrites this for every listed level, so the inspector value only
    /// survives for a levelNumber that has no case.
    /// </summary>
    public int prisonersCount;
    /// <summary>
    /// Set in the inspector. Easy has cases 1 to 10 and Medium and Hard have 1 to 8. Levels 1 to 4
    /// and 8 also change what the spawn coroutine does.
    /// </summary>
    public int levelNumber;

    /// <summary>
    /// Set true only on levels that create police. It gates the prisoner-to-officer pairing in the
    /// alternating and single-officer branches, but not the one-to-one branch.
    /// </summary>
    private bool isPoliceAvail;

    /// <summary>
    /// When true, every spawned prisoner switches its weapon state through ActiveWeapon; Hard
    /// levels 6 and 7 are the only ones that set it.
    /// </summary>
    private bool prisonhasBat;

    /// <summary>
    /// When true, every spawn calls ShowShield on the player, not just the first one.
    /// </summary>
    private bool hasShield;

    /// <summary>
    /// Set only by Easy levels 4, 6, 8 and 9, so other levels leave it at its false default. It is
    /// copied to NavAgentMove.isPatrol and also keeps that component enabled.
    /// </summary>
    private bool canPatrol;

    /// <summary>
    /// Spawn markers found by tag; every prisoner position and police position is derived from one
    /// of them.
    /// </summary>
    private GameObject[] ReferenceObject;

    private int prisonerGenCount;

    public bool CanDie=true;

    public RuntimeAnimatorController easyLevelAnimator;
    /// <summary>
    /// Prisoner attack cooldown for each level, applied only on Easy; Medium and Hard use fixed
    /// values in the spawn coroutine.
    /// </summary>
    private float attackCooldown;

    /// <summary>
    /// Static, so every instance shares it and it keeps the difficulty across scene loads; it must
    /// be set before this scene's Awake runs.
    /// </summary>
    public static GameLevel currentGameLevel;

    /// <summary>
    /// Filled in Start as deaths over total, for example "0 / 5".
    /// </summary>
    public Text PrisonerCountText;

    public GameObject LevelEndCollider;

    /// <summary>
    /// Number of police to create. Comparing it with prisonersCount decides how prisoners are
    /// paired with officers.
    /// </summary>
    private int policeCount;

    /// <summary>
    /// Set at the end of the first spawn coroutine, which stops later spawns from creating a second
    /// set of police.
    /// </summary>
    private bool isPoliceCreated;

    private bool canCreatePolice;

    /// <summary>
    /// Together with canPatrol, decides whether the prisoner's NavAgentMove stays enabled.
    /// </summary>
    private bool canNavAgentMove;

    private bool canAIEnemyHit;
    /// <summary>
    /// Spawn pose chosen by PrisonersPositions and read by the next Instantiate in the coroutine.
    /// </summary>
    private Vector3 positionPrisoners;
    private Quaternion rotationPrisoner;

    /// <summary>
    /// Index into ReferenceObject, rolled again on every PrisonersPositions call and also used to
    /// place the police.
    /// </summary>
    private int referenceIndex;
    /// <summary>
    /// Used only by Easy level 10, as a running index into ReferenceObject.
    /// </summary>
    private int prisonerPosCount;
    /// <summary>
    /// Police created on the first spawn, looked up by index to set each prisoner's FollowObject.
    /// </summary>
    private GameObject[] spawnedPolice;
    private GameObject[] spawnedPrisoners;

    private int policeINdex;
    private int count;

    /// <summary>
    /// Setting the time scale to 1 matters because the spawn delays use WaitForSeconds, which
    /// counts scaled time and would stall at a scale of 0.
    /// </summary>
    private void Awake()
    {
        Time.timeScale = 1f;
        if (currentGameLevel == GameLevel.Easy)
        {
            // GameObject.Find searches the scene by name, so an object named UIManager with a
            // UIManager component must exist or this line throws.
            GameObject.Find("UIManager").GetComponent<UIManager>().weaponBtn.SetActive(true);
        }
        if(currentGameLevel == GameLevel.Easy || currentGameLevel == GameLevel.Medium)
        {
            // On Hard the shield button keeps its scene state; every Hard case turns the player's
            // shield on.
            GameObject.Find("UIManager").GetComponent<UIManager>().shieldBtn.SetActive(false);
        }

       print("CURRENT MODE"+currentGameLevel+ "CURRENT LEVEL NUM: "+levelNumber);

        // The weapon setup switches on currentGameLevel, the difficulty chosen in the menu.
        CheckCurrentWeapons();
    }
        
    private void Start()
    {

        ReferenceObject = new GameObject[4];

        // This replaces the array allocated above. The scene needs at least three objects tagged
        // PrisonerPosition, because referenceIndex can be 0, 1 or 2.
        ReferenceObject = GameObject.FindGameObjectsWithTag("PrisonerPosition");

        // Called here first so that prisonersCount holds the level's value before the loop reads
        // it; each coroutine calls it again before its own spawn.
        PrisonersPositions();

        // The first prisoner appears after 0.1 seconds and the rest after random delays of 0.1 to
        // 15 seconds, so spawn order does not follow the index.
        StartCoroutine(GeneratePrisonersPrefab(0,0.1f));

        // For example, Hard level 4 sets prisonersCount to 12, which gives indices 0 through 11
        // with one coroutine each.
        for(int i = 1; i < this.prisonersCount; i++)
        {

            StartCoroutine(GeneratePrisonersPrefab(i, UnityEngine.Random.Range(0.1f, 15f)));
        }

        // Runs after PrisonersPositions, so the total shown is the level's count rather than the
        // inspector value.
        PrisonerCountText.text = HealthScript.prisonerDeathCount + " / " + prisonersCount;

    }

    /// <summary>
    /// Applies the current level's settings: count, spawn pose, movement and attack flags, shield,
    /// bat, police and patrol. A level with no case changes only referenceIndex. UI side effects
    /// repeat on every call, so the hint is reactivated on each spawn in levels that show it.
    /// </summary>
    private void PrisonersPositions()
    {
        // Integer Random.Range excludes the upper bound, so this picks marker 0, 1 or 2.
        referenceIndex = UnityEngine.Random.Range(0, 3);
        // On Easy, x falls anywhere from 7 units below the marker's x up to the marker's x; y, z
        // and rotation come from the marker. For a marker at x = 10 the prisoner lands between 3
        // and 10.
        if (currentGameLevel == GameLevel.Easy)
        {
            switch (this.levelNumber)
            {
                case 1:
                    prisonersCount = 1;
                    // Only Easy levels 1 and 5 set canNavAgentMove, which lets those prisoners
                    // move even without patrolling.
                    canNavAgentMove = true;
                    canAIEnemyHit = true;
                    positionPrisoners = new Vector3(UnityEngine.Random.Range(this.ReferenceObject[referenceIndex].transform.position.x, this.ReferenceObject[referenceIndex].transform.position.x -7f), this.ReferenceObject[referenceIndex].transform.position.y, this.ReferenceObject[referenceIndex].transform.position.z);
                    rotationPrisoner = this.ReferenceObject[referenceIndex].transform.rotation;
                    attackCooldown = 3f;
                    break;
                case 2:
                    prisonersCount = 3;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    positionPrisoners = new Vector3(UnityEngine.Random.Range(this.ReferenceObject[referenceIndex].transform.position.x, this.ReferenceObject[referenceIndex].transform.position.x -7f), this.ReferenceObject[referenceIndex].transform.position.y, this.ReferenceObject[referenceIndex].transform.position.z);
                    rotationPrisoner = this.ReferenceObject[referenceIndex].transform.rotation;
                    attackCooldown = 3f;
                    break;
                case 3:
                    this.prisonersCount = 1;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    positionPrisoners = new Vector3(UnityEngine.Random.Range(this.ReferenceObject[referenceIndex].transform.position.x, this.ReferenceObject[referenceIndex].transform.position.x -7f), this.ReferenceObject[referenceIndex].transform.position.y, this.ReferenceObject[referenceIndex].transform.position.z);
                    rotationPrisoner = this.ReferenceObject[referenceIndex].transform.rotation;
                    attackCooldown = 2.5f;
                    break;
                case 4:
                    this.prisonersCount = 5;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    this.positionPrisoners = new Vector3(UnityEngine.Random.Range(this.ReferenceObject[referenceIndex].transform.position.x, this.ReferenceObject[referenceIndex].transform.position.x -7f), this.ReferenceObject[referenceIndex].transform.position.y, this.ReferenceObject[referenceIndex].transform.position.z);
                    rotationPrisoner = this.ReferenceObject[referenceIndex].transform.rotation;
                    attackCooldown = 2.5f;
                    // Random.Range(0, 3) yields 0, 1 or 2, so patrol is on for 1 or 2: two chances
                    // in three.
                    this.canPatrol = (UnityEngine.Random.Range(0, 3) != 0);
                    this.hasShield = false;
                    break;
                case 5:
                    prisonersCount = 2;
                    canNavAgentMove = true;
                    canAIEnemyHit = true;
                    this.positionPrisoners = new Vector3(UnityEngine.Random.Range(this.ReferenceObject[this.referenceIndex].transform.position.x, this.ReferenceObject[this.referenceIndex].transform.position.x -7f), this.ReferenceObject[this.referenceIndex].transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    rotationPrisoner = this.ReferenceObject[referenceIndex].transform.rotation;
                    this.hasShield = false;
                    attackCooldown = 2.5f;
                    break;
                case 6:
                    this.prisonersCount = 5;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    this.positionPrisoners = new Vector3(UnityEngine.Random.Range(this.ReferenceObject[this.referenceIndex].transform.position.x, this.ReferenceObject[this.referenceIndex].transform.position.x - 7f), this.ReferenceObject[this.referenceIndex].transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    rotationPrisoner = this.ReferenceObject[this.referenceIndex].transform.rotation;
                    this.prisonhasBat = false;
                    this.hasShield = false;
                    this.canPatrol = (UnityEngine.Random.Range(0, 1) != 0);
                    attackCooldown = 2f;
                    break;
                case 7:
                    this.prisonersCount = 1;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    this.positionPrisoners = new Vector3(UnityEngine.Random.Range(this.ReferenceObject[this.referenceIndex].transform.position.x, this.ReferenceObject[this.referenceIndex].transform.position.x - 7f), this.ReferenceObject[this.referenceIndex].transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    rotationPrisoner = this.ReferenceObject[this.referenceIndex].transform.rotation;
                    this.prisonhasBat = false;
                    this.hasShield = false;
                    attackCooldown = 2.5f;
                    break;
                case 8:
                    this.prisonersCount = 5;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    this.positionPrisoners = new Vector3(UnityEngine.Random.Range(this.ReferenceObject[this.referenceIndex].transform.position.x, this.ReferenceObject[this.referenceIndex].transform.position.x - 7f), this.ReferenceObject[this.referenceIndex].transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    rotationPrisoner = this.ReferenceObject[this.referenceIndex].transform.rotation;
                    this.canPatrol = (UnityEngine.Random.Range(0, 1) != 0);
                    attackCooldown = 2f;
                    break;
                case 9:
                    this.prisonersCount = 5;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    this.positionPrisoners = new Vector3(UnityEngine.Random.Range(this.ReferenceObject[this.referenceIndex].transform.position.x, this.ReferenceObject[this.referenceIndex].transform.position.x - 7f), this.ReferenceObject[this.referenceIndex].transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    rotationPrisoner = this.ReferenceObject[this.referenceIndex].transform.rotation;
                    this.canPatrol = (UnityEngine.Random.Range(0, 1) != 0);
                    attackCooldown = 2f;
                    break;
                case 10:
                    this.prisonersCount = 4;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    // Level 10 places each prisoner exactly on a marker, stepping through the
                    // markers in the order the tag search returned them. It leaves
                    // rotationPrisoner unchanged.
                    this.positionPrisoners = this.ReferenceObject[this.prisonerPosCount].transform.position;
                    this.prisonerPosCount++;
                    attackCooldown = 2.5f;
                    break;
            }
        }
        else if (currentGameLevel == GameLevel.Medium)
        {
            // Medium and Hard take x and z from the marker but y from the prisoner prefab's own
            // position, and they do not set rotationPrisoner.
            switch (this.levelNumber)
            {
                case 1:
                    this.prisonersCount = 1;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    this.positionPrisoners = new Vector3(this.ReferenceObject[this.referenceIndex].transform.position.x, this.prisoner.transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    // Medium levels 1 and 2 show the hint object.
                    GameObject.Find("UIManager").GetComponent<UIManager>().hint.SetActive(true);
                    break;
                case 2:
                    this.prisonersCount = 1;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    this.positionPrisoners = new Vector3(this.ReferenceObject[this.referenceIndex].transform.position.x, this.prisoner.transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    GameObject.Find("UIManager").GetComponent<UIManager>().hint.SetActive(true);
                    break;
                case 3:
                    this.prisonersCount = 5;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    this.positionPrisoners = new Vector3(this.ReferenceObject[this.referenceIndex].transform.position.x, this.prisoner.transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    break;
                case 4:
                    this.prisonersCount = 8;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    this.positionPrisoners = new Vector3(this.ReferenceObject[this.referenceIndex].transform.position.x, this.prisoner.transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    this.hasShield = false;
                    break;
                case 5:
                    this.prisonersCount = 4;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    // Levels 5 to 7 enable police. policeCount equals prisonersCount on levels 6
                    // and 7 but is 2 on level 5, which sends the coroutine into different pairing
                    // branches.
                    this.canCreatePolice = true;
                    this.policeCount = 2;
                    this.positionPrisoners = new Vector3(this.ReferenceObject[this.referenceIndex].transform.position.x, this.prisoner.transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    this.isPoliceAvail = true;
                    this.hasShield = true;
                    break;
                case 6:
                    this.prisonersCount = 4;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    this.canCreatePolice = true;
                    this.policeCount = 4;
                    this.positionPrisoners = new Vector3(this.ReferenceObject[this.referenceIndex].transform.position.x, this.prisoner.transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    this.isPoliceAvail = true;
                    this.prisonhasBat = false;
                    this.hasShield = false;
                    break;
                case 7:
                    this.prisonersCount = 6;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    this.canCreatePolice = true;
                    this.policeCount = 6;
                    this.positionPrisoners = new Vector3(this.ReferenceObject[this.referenceIndex].transform.position.x, this.prisoner.transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    this.isPoliceAvail = true;
                    this.prisonhasBat = false;
                    this.hasShield = false;
                    break;
                case 8:
                    this.prisonersCount = 2;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    // Level 8 turns police creation off; separately, the spawn coroutine activates
                    // the gangster on any level numbered 8.
                    this.canCreatePolice = false;
                    this.positionPrisoners = new Vector3(this.ReferenceObject[this.referenceIndex].transform.position.x, this.prisoner.transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    break;
            }
        }
        else if (currentGameLevel == GameLevel.Hard)
        {
            // Every Hard case turns on the player's shield. Police follow the Medium pattern with
            // larger counts, such as 8 police for 8 prisoners on level 6.
            switch (this.levelNumber)
            {
                case 1:
                    this.prisonersCount = 1;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    this.positionPrisoners = new Vector3(this.ReferenceObject[this.referenceIndex].transform.position.x, this.prisoner.transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    this.hasShield = true;
                    GameObject.Find("UIManager").GetComponent<UIManager>().hint.SetActive(true);
                    break;
                case 2:
                    this.prisonersCount = 3;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    this.positionPrisoners = new Vector3(this.ReferenceObject[this.referenceIndex].transform.position.x, this.prisoner.transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    this.hasShield = true;
                    GameObject.Find("UIManager").GetComponent<UIManager>().hint.SetActive(true);
                    break;
                case 3:
                    this.prisonersCount = 7;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    this.positionPrisoners = new Vector3(this.ReferenceObject[this.referenceIndex].transform.position.x, this.prisoner.transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    this.hasShield = true;
                    break;
                case 4:
                    this.prisonersCount = 12;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    this.positionPrisoners = new Vector3(this.ReferenceObject[this.referenceIndex].transform.position.x, this.prisoner.transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    this.hasShield = true;
                    break;
                case 5:
                    this.prisonersCount = 6;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    this.canCreatePolice = true;
                    this.policeCount = 2;
                    this.positionPrisoners = new Vector3(this.ReferenceObject[this.referenceIndex].transform.position.x, this.prisoner.transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    this.isPoliceAvail = true;
                    this.hasShield = true;
                    break;
                case 6:
                    this.prisonersCount = 8;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    this.canCreatePolice = true;
                    this.policeCount = 8;
                    this.positionPrisoners = new Vector3(this.ReferenceObject[this.referenceIndex].transform.position.x, this.prisoner.transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    this.isPoliceAvail = true;
                    this.prisonhasBat = true;
                    this.hasShield = true;
                    break;
                case 7:
                    this.prisonersCount = 10;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    this.canCreatePolice = true;
                    this.policeCount = 10;
                    this.positionPrisoners = new Vector3(this.ReferenceObject[this.referenceIndex].transform.position.x, this.prisoner.transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    this.isPoliceAvail = true;
                    this.prisonhasBat = true;
                    this.hasShield = true;
                    break;
                case 8:
                    this.prisonersCount = 6;
                    canNavAgentMove = false;
                    canAIEnemyHit = true;
                    this.canCreatePolice = false;
                    this.positionPrisoners = new Vector3(this.ReferenceObject[this.referenceIndex].transform.position.x, this.prisoner.transform.position.y, this.ReferenceObject[this.referenceIndex].transform.position.z);
                    this.hasShield = true;
                    break;
            }
        }
    }

    /// <summary>
    /// Waits for the delay, then spawns and configures one prisoner. PrefabIndex is the prisoner's
    /// slot and picks its officer; time is the delay in seconds.
    /// </summary>
    private IEnumerator GeneratePrisonersPrefab(int PrefabIndex,float time)
    {


        yield return new WaitForSeconds(time);
        this.prisonerGenCount++;
        // Rolling again here gives each prisoner its own marker and, on Easy, its own x offset;
        // the results land in the shared fields read below.
        this.PrisonersPositions();
        if (this.hasShield)
        {
            this.Player.GetComponent<ActiveWeapon>().ShowShield();
        }
        // This uses the integer overload, so the speed is 2 or 3.
        float prisonerSpeed = UnityEngine.Random.Range(2,4);
        // Sized from the count PrisonersPositions just set, so PrefabIndex, which the loop in
        // Start keeps below that count, fits.
        spawnedPrisoners = new GameObject[prisonersCount];
        GameObject prefab = Instantiate(this.prisoner, this.positionPrisoners, this.rotationPrisoner) as GameObject;

        // Registers the new prisoner with the player's Radar component.
        this.Player.GetComponent<Radar>().createRadarObjects(prefab);
        spawnedPrisoners[PrefabIndex] = prefab;

        // Only the first coroutine to finish its delay creates police, because isPoliceCreated is
        // set later in this same call on every level.
        if (!this.isPoliceCreated && this.canCreatePolice)
        {
            this.spawnedPolice = new GameObject[this.policeCount];
            for (int i = 0; i < this.policeCount; i++)
            {
                
                    // Each officer lands at a random point up to 22 units toward +x and up to 22
                    // units toward -z from the chosen marker, at the prisoner prefab's height and
                    // rotation.
                    GameObject police = Instantiate(this.policeMan, new Vector3(UnityEngine.Random.Range(this.ReferenceObject[this.referenceIndex].transform.position.x, this.ReferenceObject[this.referenceIndex].transform.position.x + 22f), this.prisoner.transform.position.y, UnityEngine.Random.Range(this.ReferenceObject[this.referenceIndex].transform.position.z, this.ReferenceObject[this.referenceIndex].transform.position.z - 22f)), this.prisoner.transform.rotation) as GameObject;
                    this.spawnedPolice[i]=police;
                    police.SetActive(true);
                    // The officer's first two children and its HeroCamera and HeroCtrl components
                    // are disabled right after it is activated.
                    police.transform.GetChild(0).gameObject.SetActive(false);
                    police.transform.GetChild(1).gameObject.SetActive(false);
                    police.GetComponent<HeroCamera>().enabled = false;
                    police.GetComponent<HeroCtrl>().enabled = false;
                    this.CanDie = false;
               
            }
        }

        // With one officer per prisoner, prisoner i follows officer i; on Medium level 7 with 6 of
        // each, prisoner 4 follows officer 4.
        if (canCreatePolice && this.policeCount == prisonersCount)
        {

            print("EQUAL");
            spawnedPrisoners[PrefabIndex].GetComponent<NavAgentMove>().FollowObject = spawnedPolice[PrefabIndex];

  
        }
        else if (canCreatePolice && this.policeCount>1)
        {
            // Reached with two officers and more prisoners, as on Medium 5 (4 prisoners) or Hard 5
            // (6 prisoners). Even indices follow officer 0 and odd ones officer 1, so index 3
            // follows officer 1.
            print("GREATER");
           

                if (isPoliceAvail)
                {
                    if (PrefabIndex % 2 == 0)
                    {
                        
                        spawnedPrisoners[PrefabIndex].GetComponent<NavAgentMove>().FollowObject = spawnedPolice[0];
                    }
                    else
                    {
                       
                    spawnedPrisoners[PrefabIndex].GetComponent<NavAgentMove>().FollowObject = spawnedPolice[1];
                    }
                }


            
        }
        else if (canCreatePolice)
        {
            // Reached with a single officer: every prisoner already in the array follows officer
            // 0, and empty slots are skipped.
            print("OTHER");
            if (isPoliceAvail)
            {
                foreach (GameObject item in spawnedPrisoners)
                {
                    if(item != null)
                        item.GetComponent<NavAgentMove>().FollowObject = spawnedPolice[0];
                }
                
            }
        }

        // On levels 1 to 4 of any difficulty, a prisoner that is not an animal gets its random
        // idle animation.
        if (this.levelNumber == 1 || this.levelNumber == 2 || this.levelNumber == 3 || this.levelNumber == 4)
        {
            if (!prefab.GetComponent<NavAgentMove>().isAnimal)
            {
                prefab.GetComponent<RandomIdleAnim>().enabled = true;
            }
        }
        // Level 8 of any difficulty activates the scene's gangster at speed 6, and this repeats on
        // every spawn.
        if (this.levelNumber == 8)
        {

            Gangster.SetActive(true);
            Gangster.GetComponent<NavMeshAgent>().speed = 6f;

        }

        // From here on, no further police are created in this scene.
        this.isPoliceCreated = true;
        prefab.SetActive(true);
        prefab.GetComponent<AIEnemyHit>().enabled = this.canAIEnemyHit;
        print("PATROL "+this.canPatrol);
        prefab.GetComponent<NavAgentMove>().isPatrol = this.canPatrol;
        // With patrol and movement off, NavAgentMove is disabled, so the prisoner stays put apart
        // from its idle animation.
        prefab.GetComponent<NavAgentMove>().enabled = this.canPatrol || this.canNavAgentMove;
        // Easy uses the per-level cooldown from PrisonersPositions, while Medium and Hard use
        // fixed values. The gangster's cooldown is also set on every spawn, even when the gangster
        // is inactive.
        switch (currentGameLevel)
        {
            case GameLevel.Easy:
                prefab.GetComponent<AIEnemyHit>().attackCoolDown = attackCooldown;
                this.Gangster.GetComponent<AIEnemyHit>().attackCoolDown = 3f;
                break;
            case GameLevel.Medium:
                prefab.GetComponent<AIEnemyHit>().attackCoolDown = 2.5f;
                this.Gangster.GetComponent<AIEnemyHit>().attackCoolDown = 2f;
                break;
            case GameLevel.Hard:
                prefab.GetComponent<AIEnemyHit>().attackCoolDown = 2f;
                this.Gangster.GetComponent<AIEnemyHit>().attackCoolDown = 1.5f;
                break;
            default:
                prefab.GetComponent<AIEnemyHit>().attackCoolDown = 2f;
                this.Gangster.GetComponent<AIEnemyHit>().attackCoolDown = 3f;
                break;
        }
        prefab.GetComponent<NavMeshAgent>().speed = prisonerSpeed;
        // Set only on Hard levels 6 and 7, so only their prisoners change weapon state here.
        if (this.prisonhasBat)
        {
            prefab.GetComponent<ActiveWeapon>().ChangeEnemyWeaponState();
        }
    }

    /// <summary>
    /// All three difficulties do the same thing: they start HeroCtrl's NextWeapon coroutine by
    /// name, which needs a coroutine with exactly that name, and show the weapon. A value outside
    /// the three does nothing.
    /// </summary>
    private void CheckCurrentWeapons()
    {
        switch (currentGameLevel)
        {
            case GameLevel.Easy:
                Player.GetComponent<HeroCtrl> ().StartCoroutine("NextWeapon");
                Player.GetComponent<ActiveWeapon> ().ShowWeapon ();
                break;
            case GameLevel.Medium:
                Player.GetComponent<HeroCtrl> ().StartCoroutine("NextWeapon");
                Player.GetComponent<ActiveWeapon> ().ShowWeapon ();
                break;
            case GameLevel.Hard:
                Player.GetComponent<HeroCtrl> ().StartCoroutine("NextWeapon");
                Player.GetComponent<ActiveWeapon> ().ShowWeapon ();
                break;
        }
    }


    private void NumbersOfPrisoners()
    {
        this.prisonersCount = 1;
    }
}
