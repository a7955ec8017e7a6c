/*
 * Checks the player's pickups, props, map, belly inventory, movement, health and sounds.
 * BrokenCrate breaks a crate of the given type with two hits and one frame. The walks here start
 * at Mum's place, (200, 0, 200), or at the World start, (500, 0, 400).
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using Object = UnityEngine.Object;

public class PlayerTests
{
    static Crate BrokenCrate(CrateType type)
    {
        var crate = Object.FindObjectsOfType<Crate>().First(c => c.crateType == type);
        // Two hits break a crate, as the two claw hits in J19 show.
        crate.TakeHit(2);
        Lines("");
        return crate;
    }

    [Fact]
    public void J20_HealthBoxHealsBelowMaxAndEndsTheHealingTutorial()
    {
        ToWorld();
        Assert.True(Shows("HealingTuto"));
        var box = BrokenCrate(CrateType.Health).HealthBox;
        Player.GetComponent<PlayerHealth>().TakeDamage(50);
        Player.transform.position = box.transform.position;
        Lines("", "");
        // 100 minus 50 is 50, and the box adds 20, giving 70.
        Assert.Equal(70, Health);
        Assert.True(box == null);
        Assert.False(Shows("HealingTuto"));
        Assert.Equal("GOT IT", Get<Animator>("GunUI").playing);
        Assert.Contains("PickupObject", PlayerSounds);
        Assert.Equal(1, Player.GetComponent<ParticleSystem>().plays);
    }

    [Fact]
    public void PickupsWaitForMissingHealthAndAWeaponWithAmmo()
    {
        ToWorld();
        var health = BrokenCrate(CrateType.Health).HealthBox;
        var ammo = BrokenCrate(CrateType.Ammo).AmmoBox;
        Player.transform.position = health.transform.position;
        // At full health the health box stays.
        Lines("", "");
        Assert.True(health != null);
        Player.transform.position = ammo.transform.position;
        // With only the claws, which use no ammo, the ammo box stays too.
        Lines("", "");
        Assert.True(ammo != null);
        // This spot picks up the shotgun, which removes its organ pickup and sets the wheel
        // tutorial's flag.
        Player.transform.position = new Vector3(500, 0, 412);
        Lines("", "");
        var weapons = Player.GetComponent<WeaponManager>();
        Assert.True(weapons.DOIHAVEWEAPONWITHAMMO && Player.GetComponent<MoletteTutoWeapon>().LaunchMoletteTuto);
        var shotgun = weapons.activeWeapons[1].GetComponent<Weapon>();
        Assert.Equal(Weapons.shotgunhand, shotgun.myWeapon.HandType);
        Assert.DoesNotContain(Object.FindObjectsOfType<OrganPickup>(), p => p.myOrgan.myOrganType == Organs.shotgunHand);
        Player.transform.position = ammo.transform.position;
        Lines("", "");
        // The crate's ammo is added to the shotgun's starting 10, and the claws in slot 0 get
        // none.
        Assert.Equal(10 + shotgun.myWeapon.AmmoInCrate, shotgun.myAmmoCount);
        Assert.Equal(0, weapons.activeWeapons[0].GetComponent<Weapon>().myAmmoCount);
        Assert.True(ammo == null);
    }

    [Fact]
    public void J21_UsingAPropTicksItOnTheList()
    {
        WithClaws();
        Lines("scene SuperMarkets", "", "Use", "");
        var tracker = Player.GetComponent<IngredientTracker>();
        Assert.True(tracker.GotSoup && Shows("CheckSoup"));
        Assert.DoesNotContain(Object.FindObjectsOfType<Prop>(), p => p.PropName == Props.Soup);
        // The player turns 90° to the next prop. Milk is never used, so it stays unticked.
        Lines("Mouse X=1 *25", "Use", "");
        Assert.True(tracker.GotMeatBalls && Shows("CheckMeatballs"));
        Assert.False(tracker.GotMilk || Shows("CheckMilk"));
    }

    [Fact]
    public void J22_MapButtonTogglesMapAndHidesWeapons()
    {
        WithClaws();
        Lines("Map");
        Assert.True(Shows("Map") && Shows("MapUI"));
        Assert.False(Shows("Weapons"));
        Assert.Contains("MapOutIn", PlayerSounds);
        // After the further presses the map and its UI are expected closed and the weapons shown
        // again.
        Lines("", "Map *3");
        Assert.False(Shows("Map") || Shows("MapUI"));
        Assert.True(Shows("Weapons"));
        // Firing while the map is open is expected to close it.
        Lines("scene World", "", "Map", "Fire", "");
        Assert.False(Shows("Map"));
    }

    [Fact]
    public void J23_InventoryButtonOpensAndClosesTheBelly()
    {
        ToMum();
        Lines("Inventory");
        Assert.True(Shows("Belly"));
        // The belly turns off movement, input, head bob and interaction, frees the cursor and
        // resets the camera's local position.
        Assert.False(Player.GetComponent<PlayerController>().enabled || Player.GetComponent<InputManager>().enabled || Player.GetComponent<HeadBoby>().enabled);
        Assert.False(Get<InteractCast>("Main Camera").enabled);
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
        Assert.Equal(Vector3.zero, GameObject.Find("Main Camera").transform.localPosition);
        Lines("Vertical=1 *10");
        // Walking input is ignored, so the player stays at Mum's start.
        Assert.Equal(new Vector3(200, 0, 200), Player.transform.position);
        Lines("Inventory");
        Assert.False(Shows("Belly"));
        Assert.True(Player.GetComponent<PlayerController>().enabled && Get<InteractCast>("Main Camera").enabled);
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
    }

    [Fact]
    public void J24_AxesMoveAndTurnThePlayerAndTheCameraBobs()
    {
        ToMum();
        var cam = GameObject.Find("Main Camera").transform;
        Lines("Vertical=1 *50");
        // 50 forward frames take z from 200 to 206, 0.12 per frame, and the camera bobs away from
        // its rest height of 1.6.
        Assert.Equal(206, Player.transform.position.z, 1);
        Assert.NotEqual(1.6f, cam.localPosition.y, 3);
        Lines("Mouse X=1 *25");
        Assert.Equal(90, Player.transform.eulerAngles.y, 1);
        // Turning without walking lets the bob settle back to 1.6.
        Assert.Equal(1.6f, cam.localPosition.y, 2);
        Lines("Horizontal=1 *50");
        // After the 90° turn, strafing right moves along -z, so the 6 units walked before are
        // undone and x stays at 200.
        Assert.Equal(200, Player.transform.position.x, 1);
        Assert.Equal(200, Player.transform.position.z, 1);
    }

    [Fact]
    public void J25_HealthStartsFullFloorsAtZeroAndGetLifeStopsAtMax()
    {
        ToMum();
        var health = Player.GetComponent<PlayerHealth>();
        Assert.Equal(100, Health);
        health.TakeDamage(30);
        Assert.Equal(70, Health);
        // Healing caps at 100, damage floors at 0, and healing works from 0.
        health.GetLife(50);
        Assert.Equal(100, Health);
        health.TakeDamage(130);
        Assert.Equal(0, Health);
        health.GetLife(20);
        Assert.Equal(20, Health);
    }

    [Fact]
    public void J26_EachEventPlaysItsOwnClipAndEnemiesUseTheirOwnSource()
    {
        ToWorld();
        Lines("Fire");
        // The SwitchGun clip is from taking the claws, and the claw attack adds its own clip.
        Assert.Equal(new[] { "SwitchGun", "AttackGunClaw" }, PlayerSounds);
        var worm = Enemy(EnemyType.worm);
        var goose = Enemy(EnemyType.goose);
        worm.TakeDamage(1);
        // Each enemy plays its hit clip on its own AudioSource, leaving the other's empty.
        Assert.Equal(new[] { "Hitworm" }, Played(worm.GetComponent<AudioSource>()));
        Assert.Empty(Played(goose.GetComponent<AudioSource>()));
        goose.TakeDamage(1);
        Assert.Equal(new[] { "Hitgoose" }, Played(goose.GetComponent<AudioSource>()));
    }
}
