using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// State machine run from Update: the handler for _state runs each frame, and handlers or their
/// coroutines move it on. Death and hits are checked first and override it. Needs scene objects
/// named Player and EnemyManager.
/// </summary>
public class Enemy : MonoBehaviour
{
    // all stats of the enemy
    public EnemyData enemyData;

    /// <summary>
    /// Starts at enemyData.maxHealth; TakeDamage lowers it with no floor, and any value at or below
    /// 0 sends the enemy to DIE.
    /// </summary>
    public float health;

    // navmesh ai agent script
    public NavMeshAgent navMeshAgent;

    // mesh parent
    public GameObject myVisuals;

    /// <summary>
    /// Written every frame by EnemyManager from the active scene; while true no state runs and the
    /// agent is off.
    /// </summary>
    public bool disabled;

    // base states
    public enum State
    {
        /// <summary>
        /// WAIT and PATROLLING are the home states, picked from myEnemyBehaviorType at start and
        /// again on reaching home.
        /// </summary>
        WAIT,
        PATROLLING,
        PURSUIT,
        RESET,
        ATTACK,
        GETHIT,
        DETECT,
        DIE
    }
    // places enum
    public State _state;

    // get the player
    public GameObject Player;

    // bool for distances
    public bool resetingback;
    /// <summary>
    /// playerDetected stops DETECT from firing again while chasing and is cleared on giving up; the
    /// other two latch a coroutine so it starts once.
    /// </summary>
    public bool playerDetected;
    public bool alreadyCooldownAttack;
    public bool alreadyDoingDetected;


    // script for determining is player is in front
    public EnemyPlayerDetection PlayerAttackHitBox;
    /// <summary>
    /// Keeps melee damage to one hit per attack; cleared when the attack cooldown ends.
    /// </summary>
    public bool didHitThePlayer;

    // initial position of enemy
    public Vector3 InitialPosition;

    // animation manager
    public Animator myAnimator;
    public Animator[] myAnimatorWing;

    // ground attack
    public Animator myAnimatorAttackGround;

    // homming shoot missile
    public GameObject[] HomingMissileStartingPoint;
    public GameObject HomingMissilePrefab;

    public bool attackOnceMassiveGround;

    // patrolling type
    public EnemyBehaviorType myEnemyBehaviorType;
    public PatrolPath myPatrolPath;
    /// <summary>
    /// Index of the PatrolPath child walked toward; wraps to 0 after the last child.
    /// </summary>
    public int destinationIndex;
    private Vector3 destination;


    // variable for help to enter inside getHit
    public bool didIJustGetHit;

    // only happen once
    public bool doGetHitOnce;

    // for onipham
    public bool attackOnceOphanim;


    // particle manager
    public GameObject emitorPointParticle;

    // clean track when reaching in world to remvoe all attackerss
    public bool MusicStopReset;




    // AUDIO SOURCES
    public AudioSource _audioSourceEnemyHit, _audioSourceEnemyDeath, _audioSourceEnemyAttack, _audioSourceEnemyMusicAndSound;

    // help with sound duplication
    public bool waitToNotPlay8TimesSounds;


    // VFX
    public GameObject VFXSand, VFXSandWorm, WalkingVFXPoint;
    /// <summary>
    /// Latch for spawnVFXOnIntervals, so moving states spawn sand at most once every 0.15 s.
    /// </summary>
    public bool walkingVFXOn;

    // Start is called before the first frame update
    void Start()
    {
        // health is the amount in scripteble object
        health = enemyData.maxHealth;

        // Found by name, so a scene object called Player must exist when this starts.
        Player = GameObject.Find("Player");
        PlayerAttackHitBox.gameObject.SetActive(false);

        // behaviors
        if (myEnemyBehaviorType == EnemyBehaviorType.Wait)
        {
            // Other behaviour types keep the enum default, which is also WAIT.
            _state = State.WAIT;
        }
        if (myEnemyBehaviorType == EnemyBehaviorType.Patrol)
        {
            _state = State.PATROLLING;
        }

    }


    // help for the posistion
    // used by the enemy manager
    public void Setup()
    {
        // EnemyFactory calls this right after placing the enemy and before Start, so
        // InitialPosition is the spawn point RESET walks back to.
        navMeshAgent.enabled = true;
        InitialPosition = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // if enemy is not disabled
        if (!disabled)
        {
            // Turned back on every frame because EnemyManager can flip disabled at any time.
            navMeshAgent.enabled = true;
            myVisuals.SetActive(true);

            // if health dropped to 0, enemy dies
            if (health <= 0)
            {
                // If a killing hit also sets didIJustGetHit, GETHIT wins below, so DIE only runs
                // once WaitToShowGetHit clears the flag 0.3 s later.
                _state = State.DIE;
            }

            // same in case we did get hit
            if (didIJustGetHit == true)
            {
                _state = State.GETHIT;
            }
            // Handlers run every frame while in their state, so one-time work inside them is
            // guarded by a bool latch.
            switch (_state)
            {
                // wait for a player walking in front      
                case State.WAIT:

                    WaitState();
                    break;
                // continue to patrol in front of player        
                case State.PATROLLING:
                    PatrolState();
                    break;
                // if we push start button we or enemy is activated, we start pursuing the player

                // in pursuit enemies will be able to attack and to reset himself back             
                case State.PURSUIT:
                    PursuitState();
                    break;
                // if enemie reset himself back
                case State.RESET:
                    ResetState();
                    break;
                //attack if enemy is close enough
                case State.ATTACK:
                    AttackState();
                    break;
                // if we get hit, it will go to this
                case State.GETHIT:
                    GetHitState();
                    break;
                // if enemy life drop bellow 0, he is in die state
                case State.DIE:
                    Die();
                    break;
                // if enemy is in a detect state
                case State.DETECT:
                    DetectedState();
                    break;
                default:
                    break;
            }

        }
        else
        {
            // if its disabled, set visuals off        
            myVisuals.SetActive(false);

            // disable navmesh for the enemy
            navMeshAgent.enabled = false;

        }
    }

    // detect if player is in front
    public void WaitState()
    {
        // Stands idle until the player is within detectionRange, but not while walking home or
        // already chasing.
        myAnimator.Play("Idle");

        if (myAnimatorWing.Length != 0 && enemyData.myEnemyType == EnemyType.Onipham)
        {
            for (int i = 0; i < myAnimatorWing.Length; i++)
            {
                myAnimatorWing[i].Play("OphanimWingIdle");
            }
        }


        // if the player is close to the enemys with his perimeters of detection
        if (Vector3.Distance(transform.position, Player.transform.position) < enemyData.detectionRange && resetingback == false && playerDetected == false)
        {
            // detect player
            _state = State.DETECT;
        }
    }

    // parcour
    public void PatrolState()
    {
        // Loops through the PatrolPath children in order; EnemyFactory assigns myPatrolPath only
        // for Patrol spawners with a matching ID.
        myAnimator.Play("Run");

        if (myAnimatorWing.Length != 0 && enemyData.myEnemyType == EnemyType.Onipham)
        {
            for (int i = 0; i < myAnimatorWing.Length; i++)
            {
                myAnimatorWing[i].Play("OphanimWingFast");
            }
        }

        // Starts a new sand puff as soon as the last coroutine ends, one every 0.15 s while this
        // state runs.
        if (walkingVFXOn == false)
        {
            walkingVFXOn = true;
            StartCoroutine(spawnVFXOnIntervals());
        }

        // chemin alternatif
        destination = myPatrolPath.transform.GetChild(destinationIndex).position;

        // closeness to the waypoints
        if (Vector3.Distance(transform.position, destination) < 5f)
        {
            // increase index to target
            destinationIndex++;

            // reset list counter
            if (destinationIndex > myPatrolPath.transform.childCount - 1)
            {
                // With 3 waypoints the order is 0, 1, 2, 0. On the frame the index advances no
                // destination is set; the next frame sets it.
                destinationIndex = 0;
            }
        }
        else
        {
            // will be the next waypoints;
            navMeshAgent.SetDestination(destination);

        }

        // if the player is close to the enemys with his perimeters of detection
        if (Vector3.Distance(transform.position, Player.transform.position) < enemyData.detectionRange && resetingback == false && playerDetected == false)
        {
            // detect player
            _state = State.DETECT;
        }
    }

    // chase player
    public void PursuitState()
    {
        // Several checks below can each set _state this frame and the last one that fires wins,
        // e.g. RESET overrides ATTACK.
        myAnimator.Play("Run");

        if (myAnimatorWing.Length != 0 && enemyData.myEnemyType == EnemyType.Onipham)
        {
            for (int i = 0; i < myAnimatorWing.Length; i++)
            {
                myAnimatorWing[i].Play("OphanimWingFast");
            }
        }

        if (walkingVFXOn == false)
        {
            walkingVFXOn = true;
            StartCoroutine(spawnVFXOnIntervals());
        }

        // if we are close enough
        if (Vector3.Distance(transform.position, Player.transform.position) < enemyData.attackRange)
        {
            // if the player is close eneough
            // disable navmesh
            navMeshAgent.isStopped = true;
            // attack activate
            _state = State.ATTACK;

        }
        else
        {

            // deplace navmeshagent to the player position
            navMeshAgent.isStopped = false;
            // The agent is stopped on entering attack range and resumed here, so it stays stopped
            // through ATTACK.
            navMeshAgent.SetDestination(Player.transform.position);
        }

        // if player is inside attack range of close attack, activate attack ground
        if (Vector3.Distance(transform.position, Player.transform.position) < enemyData.attackRangeCloseCerbere && attackOnceMassiveGround == false && enemyData.myEnemyType == EnemyType.Cerbere)
        {

            // a bool for not repeting
            attackOnceMassiveGround = true;

            // attack action
            AttackGround();

            // cooldown
            StartCoroutine(cooldownAOEAttack());

        }

        // reset if player go to far, or escapes
        if (Vector3.Distance(transform.position, InitialPosition) > enemyData.distanceToSpawnMax && resetingback == false)
        {
            // reset
            playerDetected = false;
            // we set bool on false
            _state = State.RESET;

        }

        // update for detecting distance is if we are close enough to the player
        if (Vector3.Distance(transform.position, GameObject.Find("Player").transform.position) > 250)
        {
            // Gives up beyond distanceToSpawnMax (default 100) from home or 250 from the player;
            // clearing playerDetected lets the home state detect again.
            playerDetected = false;
            _state = State.RESET;
        }
    }

    // attack player
    public void AttackState()
    {
        // add to mangaebmetn list for sencing all enemies
        GameObject.Find("Player").GetComponent<EnemyTracker>().AddEnemiesToTracking(this);

        // always turn to face player
        FaceTarget(GameObject.Find("Player").transform.position);

        // for onipham
        if (enemyData.myEnemyType == EnemyType.Onipham && attackOnceOphanim == false)
        {
            // Runs every frame while attacking: the tracker add ignores duplicates and the sound
            // call repeats. The latch limits Onipham missiles to one volley per attackCooldown.
            attackOnceOphanim = true;
            StartCoroutine(AttackOnipham());
        }

        // atack animation
        myAnimator.Play("Attack");

        // sounds
        GameObject.Find("Player").GetComponent<SoundManager>().SoundAttackEnemy(_audioSourceEnemyAttack, enemyData.myEnemyType);

        // if the player is in front of the attack box, do damage to player if not damaeg already done to the player
        if (PlayerAttackHitBox.PlayerInFront == true && didHitThePlayer == false)
        {

            // PlayerInFront comes from the hit box trigger; didHitThePlayer holds until the
            // cooldown clears it, so one hit per attack.
            didHitThePlayer = true;
            GameObject.Find("Player").GetComponent<PlayerHealth>().TakeDamage(enemyData.Damage);
        }

        // attack cooldown once script if build for onll once, this bool we activate cooldown one time
        if (alreadyCooldownAttack == false)
        {
            // The cooldown coroutine ends the attack: after attackCooldown seconds (default 1) it
            // sets PURSUIT whatever _state is by then.
            alreadyCooldownAttack = true;
            StartCoroutine(waitBeforeRunningAgainAfterAttack());
        }

        // ground attack
        // if player is inside attack range of close attack, activate attack ground
        if (Vector3.Distance(transform.position, Player.transform.position) < enemyData.attackRangeCloseCerbere && attackOnceMassiveGround == false && enemyData.myEnemyType == EnemyType.Cerbere)
        {
            // a bool for not repeting
            attackOnceMassiveGround = true;

            // attack action
            AttackGround();

            // cooldown
            StartCoroutine(cooldownAOEAttack());
        }

        // reset if player go to far, or escapes
        if (Vector3.Distance(transform.position, GameObject.Find("Player").transform.position) > 250)
        {
            // reset
            playerDetected = false;
            // we set bool on false
            _state = State.RESET;

        }
    }

    // when we get hit
    public void GetHitState()
    {

        // if it detected, reset everything so it will get back right away aggro
        if(playerDetected == false && resetingback == true)
        {
            // A hit while walking home cancels the retreat and re-aggroes at once, skipping
            // DETECT.
            resetingback = false;
            playerDetected = true;
            MusicStopReset = false;
        }

        // get hit animation
        myAnimator.Play("HIT");

        // for ophanim, more ect
        if (myAnimatorWing.Length != 0 && enemyData.myEnemyType == EnemyType.Onipham)
        {
            for (int i = 0; i < myAnimatorWing.Length; i++)
            {
                myAnimatorWing[i].Play("OphanimWingBack");
            }
        }

        if (walkingVFXOn == false)
        {
            walkingVFXOn = true;
            StartCoroutine(spawnVFXOnIntervals());
        }

        // if we are not in the get hit state
        if (doGetHitOnce == false)
        {
            // The stun coroutine starts once; hits during its 0.3 s still lower health but do not
            // extend it.
            doGetHitOnce = true;

            StartCoroutine(WaitToShowGetHit());
        }

    }

    // racall back to initial place
    public void ResetState()
    {
        // Walks back to InitialPosition; within 3 units it returns to its home state.
        myAnimator.Play("Run");


        if (myAnimatorWing.Length != 0 && enemyData.myEnemyType == EnemyType.Onipham)
        {
            for (int i = 0; i < myAnimatorWing.Length; i++)
            {
                myAnimatorWing[i].Play("OphanimWingFast");
            }
        }

        if (walkingVFXOn == false)
        {
            walkingVFXOn = true;
            StartCoroutine(spawnVFXOnIntervals());
        }
        // WHEN REACHING BASE

        // if the enemy is close to the spawn (3f close i decide for more smoothness), i set him back on his bydefault mode
        if (Vector3.Distance(transform.position, InitialPosition) <= 3f)
        {
            // setting back basic
            resetingback = false;

            // base statess
            if (myEnemyBehaviorType == EnemyBehaviorType.Wait)
            {
                _state = State.WAIT;
            }
            if (myEnemyBehaviorType == EnemyBehaviorType.Patrol)
            {
                _state = State.PATROLLING;
            }

            // set off bool for track stop
            MusicStopReset = false;

        }


        // enemy will reset his position
        else
        {
            // Marks the walk home; PursuitState skips its home-distance check and GetHitState
            // re-aggroes while this is set.
            resetingback = true;

            // navmesh deplace to spawn, resuming an agent stopped by an attack
            navMeshAgent.isStopped = false;
            navMeshAgent.SetDestination(InitialPosition);

            // Leaves the player's tracker once per trip home; the flag is cleared on arrival or when
            // a hit turns it back.
            if (MusicStopReset == false)
            {
                MusicStopReset = true;
                // add track removal to the enemy tracker system to the player
                GameObject.Find("Player").GetComponent<EnemyTracker>().RemoveEnemiesTracking(this);
            }
        }
    }

    // for showing offenssive
    public void DetectedState()
    {

        // Stays in DETECT until the coroutine switches to PURSUIT after 0.7 s; the latch keeps
        // tracker add, sound and coroutine to one run.
        playerDetected = true;


        if (alreadyDoingDetected == false)
        {
            alreadyDoingDetected = true;

            // add pont to music
            GameObject.Find("Player").GetComponent<EnemyTracker>().AddEnemiesToTracking(this);

            // detect sound
            GameObject.Find("Player").GetComponent<SoundManager>().SoundDetected();

            // start show animation
            StartCoroutine(waitForShowingDetectedAnimation());


        }
    }

    // if player hit with bullet the enemy, will receive damage
    public void TakeDamage(int amount)
    {
        // Ignored while disabled. Each hit spawns EnemyFactory.deathVFX at the emitter point,
        // found through the object named EnemyManager.
        if (!disabled)
        {
            // less life
            health -= amount;
            didIJustGetHit = true;


            // instantiate particle on point of collision in enemy
            GameObject dv = Instantiate(GameObject.Find("EnemyManager").GetComponent<EnemyFactory>().deathVFX);
            dv.transform.position = emitorPointParticle.transform.position;

            // prevent sound dupes from plaing 8 time
            if (waitToNotPlay8TimesSounds == false)
            {
                // The hit sound plays at most once per 0.05 s, so a burst of hits plays it once.
                waitToNotPlay8TimesSounds = true;

                // sound
                GameObject.Find("Player").GetComponent<SoundManager>().SoundHitEnemy(_audioSourceEnemyHit, enemyData.myEnemyType);

                // wait a little when sound playerd to reactivate
                StartCoroutine(waitForSounds());
            }
        }
    }



    // turn in the direction of the player
    private void FaceTarget(Vector3 destination)
    {
        // turn in the direction of the player
        Vector3 lookPos = destination - transform.position;
        // Flattening y keeps the enemy upright when the player stands higher or lower.
        lookPos.y = 0;
        Quaternion rotation = Quaternion.LookRotation(lookPos);
        // Covers half the remaining angle per call: 90° off becomes 45°, then 22.5°.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 0.5f);
    }


    // ENEMY IS DIED NOW
    private void Die()
    {
        // Runs once, since Destroy removes the object at the end of this frame. The ragdoll is
        // optional per EnemyData and copies the enemy's pose.
        if (enemyData.MyDeathRagdoll != null)
        {
            GameObject ragdoll = Instantiate(enemyData.MyDeathRagdoll);
            ragdoll.transform.position = transform.position;
            ragdoll.transform.rotation = transform.rotation;
        }

        // instantiate particle
        GameObject dv = Instantiate(GameObject.Find("EnemyManager").GetComponent<EnemyFactory>().deathVFX);
        dv.transform.position = emitorPointParticle.transform.position;


        // enemy manager remove from list
        if (GameObject.Find("EnemyManager").GetComponent<EnemyManager>().AllSpawnedEnemies.Contains(this))
        {
            // Dropping it from AllSpawnedEnemies stops EnemyManager writing to a destroyed enemy.
            GameObject.Find("EnemyManager").GetComponent<EnemyManager>().AllSpawnedEnemies.Remove(this);
        }

        // sound
        GameObject.Find("Player").GetComponent<SoundManager>().SoundDeathEnemy(_audioSourceEnemyDeath, enemyData.myEnemyType);

        // remove from tracker aggro enemy
        GameObject.Find("Player").GetComponent<EnemyTracker>().RemoveEnemiesTracking(this);

        // destroy
        Destroy(gameObject);
    }

    // shoot homing missiles
    private void ShootHoominMissiles()
    {
        // One missile per starting point, using that point's position and rotation; an empty array
        // fires none.
        for (int i = 0; i < HomingMissileStartingPoint.Length; i++)
        {
            GameObject HM = Instantiate(HomingMissilePrefab);
            HM.transform.position = HomingMissileStartingPoint[i].transform.position;
            HM.transform.rotation = HomingMissileStartingPoint[i].transform.rotation;

        }
        // for onipham
        if (myAnimatorWing.Length != 0 && enemyData.myEnemyType == EnemyType.Onipham)
        {
            for (int i = 0; i < myAnimatorWing.Length; i++)
            {
                myAnimatorWing[i].Play("OphanimWingUpDown");
            }
        }
    }

    // ground attack
    private void AttackGround()
    {
        myAnimatorAttackGround.Play("CloseAttackActivate");
    }

    // cooldown on attack
    IEnumerator waitBeforeRunningAgainAfterAttack()
    {
        // wait a bit after attack
        yield return new WaitForSeconds(enemyData.attackCooldown);

        // reset attack hitbox
        PlayerAttackHitBox.PlayerInFront = false;

        // activate attack again
        didHitThePlayer = false;

        // we no longer setup attack back
        alreadyCooldownAttack = false;

        FaceTarget(Player.transform.position);


        // we run til we are close enough again
        _state = State.PURSUIT;
    }

    // show detect enemy animation with time, so we have a fluid thing
    IEnumerator waitForShowingDetectedAnimation()
    {
        myAnimator.Play("PlayerDetected");

        if (myAnimatorWing.Length != 0 && enemyData.myEnemyType == EnemyType.Onipham)
        {
            for (int i = 0; i < myAnimatorWing.Length; i++)
            {
                myAnimatorWing[i].Play("OphanimWingInside");
            }
        }

        // The latch is cleared only after the switch, so DETECT cannot start a second run
        // meanwhile.
        yield return new WaitForSeconds(0.7f);
        _state = State.PURSUIT;
        alreadyDoingDetected = false;
    }

    // when we get hit we have kind of stun
    IEnumerator WaitToShowGetHit()
    {
        myAnimator.Play("PlayerDetected");

        if (myAnimatorWing.Length != 0 && enemyData.myEnemyType == EnemyType.Onipham)
        {
            for (int i = 0; i < myAnimatorWing.Length; i++)
            {
                myAnimatorWing[i].Play("OphanimWingInside");
            }
        }

        // Stun length; afterwards the chase resumes even if the hit came in WAIT or PATROLLING.
        yield return new WaitForSeconds(0.3f);
        didIJustGetHit = false;
        _state = State.PURSUIT;
        // reactivate for combat timer again
        doGetHitOnce = false;
    }

    // attack coroutine to make the attack not doing 5000 times
    IEnumerator AttackOnipham()
    {
        // Fires after 0.05 s, then keeps attackOnceOphanim set for attackCooldown, giving one
        // volley per cooldown.
        yield return new WaitForSeconds(0.05f);

        ShootHoominMissiles();
        // wating
        yield return new WaitForSeconds(enemyData.attackCooldown);

        // reactive shoot
        attackOnceOphanim = false;
    }

    // attack once
    IEnumerator cooldownAOEAttack()
    {

        // we wait a little and then we reactivate
        yield return new WaitForSeconds(enemyData.attackRangeCloseCerbereCoolDown);

        // reset ground attack
        attackOnceMassiveGround = false;
    }
    // generate VFX

    IEnumerator spawnVFXOnIntervals()
    {
        // to the ground
        GameObject S = Instantiate(VFXSand);
        S.transform.position = WalkingVFXPoint.transform.position;

        // for worm we eman
        if (enemyData.myEnemyType == EnemyType.worm)
        {
            // to the air
            GameObject S2 = Instantiate(VFXSandWorm);
            // Random.Range with ints excludes the max, so each offset axis is -1 or 0.
            S2.transform.position = WalkingVFXPoint.transform.position + new Vector3(Random.Range(-1, 1), Random.Range(-1, 1), Random.Range(-1, 1));

        }

        // wait for across the walking animation the vfx
        yield return new WaitForSeconds(0.15f);

        // reset "cooldown"
        walkingVFXOn = false;
    }

    // wait for sounds to reactivate sounds so no 8 time duplication
    IEnumerator waitForSounds()
    {
        yield return new WaitForSeconds(0.05f);
        waitToNotPlay8TimesSounds = false;
    }
}
