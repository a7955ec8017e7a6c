/*
 * Checks enemy states, from waiting and patrolling through detection, pursuit, attack and return,
 * along with damage, death and the ranged and ring attacks. Near starts a World game and places
 * the player a given distance straight behind an enemy along z. Until steps empty frames until a
 * condition holds, up to a frame limit, and fails if it never does. Health starts at 100 and worms
 * at 50, so the expected numbers below are plain subtractions.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using EState = Enemy.State;
using Object = UnityEngine.Object;

public class EnemyTests
{
    static void Until(Func<bool> done, int frames = 1000)
    {
        // done is evaluated once more after the loop, so a condition reached on the last frame
        // still passes.
        for (int i = 0; i < frames && !done(); i++) Lines("");
        Assert.True(done());
    }

    static Enemy Near(EnemyType type, float distance)
    {
        ToWorld();
        var enemy = Enemy(type);
        Player.transform.position = enemy.transform.position - new Vector3(0, 0, distance);
        return enemy;
    }

    [Fact]
    public void J13_EnemyDetectsChasesAttacksOncePerCooldownAndGivesUp()
    {
        // At 25 units the worm detects the player, while at 31 in the next test it does not, so
        // the detection range lies between the two.
        var worm = Near(EnemyType.worm, 25);
        Lines("", "");
        Assert.Equal(EState.DETECT, worm._state);
        Assert.Contains(worm, Player.GetComponent<EnemyTracker>().AllEnemiesAttackingMe);
        Assert.Contains("Detected", PlayerSounds);
        Lines("wait 0.7");
        Assert.Equal(EState.PURSUIT, worm._state);
        Until(() => worm._state == EState.ATTACK);
        Lines("", "");
        // Once the attack lands it takes 10. It must not land again 0.5 s later, but it lands by
        // 1.1 s, which bounds the cooldown.
        Assert.Equal(90, Health);
        Lines("wait 0.5");
        Assert.Equal(90, Health);
        Lines("wait 0.6");
        Assert.Equal(80, Health);
        // Far out of reach, the worm gives up within 1.1 s and leaves the tracker's list.
        Player.transform.position = new Vector3(470, 0, 800);
        Lines("wait 1.1");
        Assert.Equal(EState.RESET, worm._state);
        Assert.DoesNotContain(worm, Player.GetComponent<EnemyTracker>().AllEnemiesAttackingMe);
        Until(() => worm._state == EState.WAIT);
        Assert.True(Vector3.Distance(worm.transform.position, worm.InitialPosition) <= 3);
        // past its spawn limit with the player in reach, it still walks home
        Player.transform.position = worm.transform.position - new Vector3(0, 0, 25);
        // The player 25 units away sets off detection, and the 0.8 s wait takes the worm past its
        // 0.7 s detect state into pursuit.
        Lines("", "wait 0.8");
        // 101 units from home is past its spawn limit, so RESET wins even with the player 2 units
        // away.
        worm.transform.position = worm.InitialPosition + new Vector3(0, 0, 101);
        Player.transform.position = worm.transform.position + new Vector3(0, 0, 2);
        Lines("");
        Assert.Equal(EState.RESET, worm._state);
        Lines("wait 0.5");
        Assert.True(Vector3.Distance(worm.transform.position, worm.InitialPosition) < 100);
    }

    [Fact]
    public void EnemyOutsideDetectionRangeKeepsWaitingAndPatrolWalksTheWaypoints()
    {
        var worm = Near(EnemyType.worm, 31);
        var goose = Enemy(EnemyType.goose);
        Lines("wait 1");
        Assert.Equal(EState.WAIT, worm._state);
        Assert.Equal(EState.PATROLLING, goose._state);
        // The index wraps from the last waypoint, 2, back to 0, and at that moment the goose is
        // still within 5 units of waypoint 2.
        Until(() => goose.destinationIndex == 2);
        Until(() => goose.destinationIndex == 0);
        Assert.True(Vector3.Distance(goose.transform.position, goose.myPatrolPath.transform.GetChild(2).position) < 5);
    }

    [Fact]
    public void EnemyIsStunnedWhenHitThenChasesAndDiesAtZero()
    {
        var worm = Near(EnemyType.worm, 40);
        var source = worm.GetComponent<AudioSource>();
        // 50 minus 10 leaves 40, and the hit stuns the worm for less than 0.3 s before it chases.
        worm.TakeDamage(10);
        Lines("");
        Assert.Equal(EState.GETHIT, worm._state);
        Assert.Equal(40, worm.health);
        Assert.Contains("Hitworm", Played(source));
        Lines("wait 0.3");
        Assert.Equal(EState.PURSUIT, worm._state);
        Player.GetComponent<EnemyTracker>().AddEnemiesToTracking(worm);
        // The remaining 40 brings it to 0. Within 0.4 s it is destroyed, it compares equal to null
        // through UnityEngine.Object's equality, and it is dropped from both lists.
        worm.TakeDamage(40);
        Lines("wait 0.4");
        Assert.True(worm == null);
        Assert.DoesNotContain(worm, Get<EnemyManager>("EnemyManager").AllSpawnedEnemies);
        Assert.DoesNotContain(worm, Player.GetComponent<EnemyTracker>().AllEnemiesAttackingMe);
        Assert.Contains("Deathworm", Played(source));
        Assert.NotNull(GameObject.Find("wormRagdoll(Clone)"));
        Assert.NotNull(GameObject.Find("DeathVFX(Clone)"));
    }

    [Fact]
    public void J14_AttackingOniphamFiresAMissilePerPointThatHurtsThePlayer()
    {
        var onipham = Near(EnemyType.Onipham, 8);
        Until(() => Object.FindObjectsOfType<HomingMissile>().Length > 0);
        Assert.Equal(EState.ATTACK, onipham._state);
        var missiles = Object.FindObjectsOfType<HomingMissile>();
        // One missile is fired for each starting point.
        Assert.Equal(onipham.HomingMissileStartingPoint.Length, missiles.Length);
        Until(() => Health < 100, 200);
        // Any health lost is a whole number of missile hits.
        Assert.Equal(0, (100 - Health) % onipham.enemyData.homingMissileDamage);
        var missile = Object.FindObjectsOfType<HomingMissile>()[0];
        // A collider placed on the missile destroys it within 0.1 s.
        var wall = new GameObject("Wall");
        wall.transform.position = missile.transform.position;
        wall.AddComponent<BoxCollider>();
        Lines("wait 0.1");
        Assert.True(missile == null);
    }

    [Fact]
    public void J15_CerbereGroundAttackRepeatsAfterCooldownAndItsRingHurtsWithin5()
    {
        var cerbere = Near(EnemyType.Cerbere, 4);
        var ring = cerbere.myAnimatorAttackGround.transform.GetChild(0).gameObject;
        Until(() => ring.activeSelf);
        Lines("wait 0.1"); // its melee hit lands meanwhile, then cools down for a second
        float before = Health;
        // For 5 frames the active ring costs ringDeathDamage on every frame.
        Lines("*5");
        Assert.Equal(before - 5 * cerbere.enemyData.ringDeathDamage, Health);
        Lines("wait 0.3");
        Assert.False(ring.activeSelf);
        before = Health;
        Lines("*5");
        Assert.Equal(before, Health);
        // After the ring goes off it stays off past 3.5 s and is back within 0.2 s more, so the
        // ground attack repeats.
        Lines("wait 3.5");
        Assert.False(ring.activeSelf);
        Lines("wait 0.2");
        Assert.True(ring.activeSelf);
        // At 30 units the player is outside the ring's 5-unit reach and takes no damage.
        Player.transform.position = cerbere.transform.position + new Vector3(0, 0, 30);
        before = Health;
        Lines("*5");
        Assert.Equal(before, Health);
    }
}
