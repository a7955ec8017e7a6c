/*
 * xUnit tests that enter a scene through the static Play helpers, then check that enemies, crates,
 * organ pickups and ingredient props exist where their spawners sit, with the spawner's type. Some
 * tests also send scene commands through Lines and check what changes or stays after leaving and
 * re-entering.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static Play;

public class SpawningTests
{
    [Fact]
    public void J9_EnemiesSpawnOnceInWorldAndAreDisabledElsewhere()
    {
        ToWorld();
        var enemies = Get<EnemyManager>("EnemyManager").AllSpawnedEnemies;
        var spawners = Object.FindObjectsOfType<EnemySpawner>();
        Assert.Equal(spawners.Length, enemies.Count);
        // Zip pairs items by index, so this relies on the enemy list and FindObjectsOfType listing
        // spawners in the same order.
        foreach (var (enemy, spawner) in enemies.Zip(spawners))
        {
            Assert.Equal(spawner.transform.position, enemy.InitialPosition);
            Assert.Equal(spawner.enemyBehaviorType, enemy.myEnemyBehaviorType);
        }
        Assert.Same(GameObject.Find("PatrolPath1").GetComponent<PatrolPath>(), Enemy(EnemyType.goose).myPatrolPath);
        Assert.Equal(EnemyType.Cerbere, Enemy(EnemyType.Cerbere).enemyData.myEnemyType);
        Lines("scene MumsPlace", "", "");
        // The same enemy objects stay in the list while away, but every one must be disabled,
        // hidden and without an active NavMeshAgent.
        Assert.All(enemies, e => Assert.True(e.disabled && !e.myVisuals.activeSelf && !e.GetComponent<NavMeshAgent>().enabled));
        Lines("scene World", "", "");
        // Still five after coming back, so re-entering World must not spawn a second set.
        Assert.Equal(5, enemies.Count);
        Assert.All(enemies, e => Assert.True(!e.disabled && e.myVisuals.activeSelf));
    }

    [Fact]
    public void J10_CratesSpawnAtEachPointAndMarkersHide()
    {
        ToWorld();
        var crates = Object.FindObjectsOfType<Crate>();
        foreach (var point in Object.FindObjectsOfType<CrateSpawnPoint>())
        {
            // Single demands exactly one crate of the point's type at the point's position.
            Assert.Single(crates, c => c.crateType == point.crateType && c.transform.position == point.transform.position);
            Assert.False(point.DebugCube.activeSelf);
        }
        Lines("scene MumsPlace", "scene World", "");
        // After leaving and re-entering World, exactly two crates exist.
        Assert.Equal(2, Object.FindObjectsOfType<Crate>().Length);
    }

    [Fact]
    public void J11_OrgansSpawnAtTheirSpawners()
    {
        ToWorld();
        var pickups = Object.FindObjectsOfType<OrganPickup>();
        Assert.Equal(2, pickups.Length);
        foreach (var spawner in Object.FindObjectsOfType<OrganSpawner>())
            Assert.Single(pickups, p => p.myOrgan.myOrganType == spawner.myOrgan && p.transform.position == spawner.transform.position);
    }

    [Fact]
    public void J12_IngredientsSpawnInSuperMarkets()
    {
        ToMum();
        Assert.Empty(Object.FindObjectsOfType<Prop>());
        Lines("scene SuperMarkets", "", "scene MumsPlace", "scene SuperMarkets", "");
        var props = Object.FindObjectsOfType<Prop>();
        // The names are sorted before comparing, so the expected array must be listed in that
        // sorted order.
        Assert.Equal(new[] { Props.Soup, Props.Meatballs, Props.Milk }, props.Select(p => p.PropName).OrderBy(p => p));
        foreach (var spawner in Object.FindObjectsOfType<IngredientSpawner>())
            Assert.Contains(props, p => p.PropName == spawner.myProp && p.transform.position == spawner.transform.position);
    }
}
