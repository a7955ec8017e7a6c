using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the program joins it: typed input lines, frames, and the game's objects.
static class Play
{
    public static void Lines(params string[] lines) { foreach (var l in lines) Game.Play(l); }
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static GameObject Player => Game.Player;
    public static bool Shows(string name) => GameObject.Find(name) != null;

    public static void ToIntro() { Game.Start(); Random.InitState(1); Lines("Jump", "", ""); }
    public static void ToMum() { ToIntro(); Lines("Cancel", ""); }
    public static void WithClaws() { ToMum(); Lines("Mouse X=1 *25", "Use", ""); }
    public static void ToWorld() { WithClaws(); Lines("scene World", "wait 0.1"); }

    // In World with the shotgun picked up and in hand, facing the ammo crate.
    public static void WithShotgun() { ToWorld(); Lines("Vertical=1 *100", "Mouse ScrollWheel=1", "wait 0.1"); Player.transform.position = new Vector3(500, 0, 400); }

    public static Enemy Enemy(EnemyType type) =>
        Get<EnemyManager>("EnemyManager").AllSpawnedEnemies.First(e => e.enemyData.myEnemyType == type);

    public static Weapon Active => Player.GetComponent<WeaponManager>().activeWeapon.GetComponent<Weapon>();
    public static float Health => Player.GetComponent<PlayerHealth>().GetCurrentHealth();
    public static string[] Played(AudioSource source) => source.played.Select(c => c.name).ToArray();
    public static string[] PlayerSounds => Played(Player.GetComponent<AudioSource>());
}
