/*
 * Checks shooting, reloading, weapon switching and crates by driving the game through Play's input
 * lines and reading the objects it builds. Each test starts a fresh game with a helper such as
 * WithShotgun or ToWorld, then feeds lines like "Fire" or "wait 0.9" and asserts the state
 * afterwards. The shotgun starts with 2 rounds in the cartridge and 10 in reserve, which most of
 * the counts below follow from. VFX and decals are found by the "(Clone)" suffix that
 * instantiation gives their names.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using Object = UnityEngine.Object;

public class CombatTests
{
    static GameObject Cam => GameObject.Find("Main Camera");
    static Crate CrateOf(CrateType type) => Object.FindObjectsOfType<Crate>().First(c => c.crateType == type);
    /// <summary>
    /// Spawned effects are matched through their DestroyAfterSec component, so only clones that
    /// still exist are counted.
    /// </summary>
    static DestroyAfterSec[] Spawned(string name) => Object.FindObjectsOfType<DestroyAfterSec>().Where(d => d.name == name + "(Clone)").ToArray();

    [Fact]
    public void J16_ShotgunFireSpendsARoundKicksAndHitsCrateAndEnemy()
    {
        WithShotgun();
        var crate = CrateOf(CrateType.Ammo);
        Lines("Fire");
        // One of the two loaded rounds is spent.
        Assert.Equal(1, Active.myAmmoInCartridge);
        // The kick widens the view to 80 at once and is expected to settle at 85 by 0.1 s later.
        Assert.Equal(80, Cam.GetComponent<Camera>().fieldOfView);
        Assert.False(Cam.GetComponent<Animator>().enabled);
        // A single blast is expected to use up all of the crate's hits, where one claw hit in J19
        // leaves it at 1.
        Assert.True(crate.CurrentHitCount <= 0);
        Assert.NotEmpty(Spawned("shotgunhandHitVFX"));
        Assert.NotEmpty(Spawned("shotgunhandDecal"));
        Lines("wait 0.1");
        Assert.Equal(85, Cam.GetComponent<Camera>().fieldOfView);
        var worm = Enemy(EnemyType.worm);
        // The worm is moved 9 units straight ahead of the player at (500, 0, 400). After 0.1 + 0.9
        // s the cooldown is over, so the second shot lands, and its health falls below 50.
        worm.transform.position = new Vector3(500, 0, 409);
        Lines("wait 0.9", "Fire");
        Assert.True(worm.health < 50);
    }

    [Fact]
    public void ShootingNeedsWorldALoadedCartridgeAndTheCooldown()
    {
        WithShotgun();
        // Twenty Fire lines in a row spend a single round, because the cooldown holds back the
        // rest.
        Lines("Fire *20");
        Assert.Equal(1, Active.myAmmoInCartridge);
        Lines("wait 0.9", "Fire", "wait 0.9");
        Assert.Equal(0, Active.myAmmoInCartridge);
        // With an empty cartridge, a shot plays the NeedReload state instead of firing.
        Lines("Fire", "");
        Assert.Equal("NeedReload", Active.weaponAnim.playing);
        Assert.Equal(0, Active.myAmmoInCartridge);
        Active.myAmmoInCartridge = 2;
        // The Player persists across the load, so the 2 rounds set above are still there, and
        // firing outside World spends none.
        Lines("scene MumsPlace", "", "Fire");
        Assert.Equal(2, Active.myAmmoInCartridge);
    }

    [Fact]
    public void MissedShotSpawnsATracerAtRange()
    {
        WithShotgun();
        // Turning 180° points the shot away from every target, so it must miss.
        Player.transform.rotation = Quaternion.Euler(0, 180, 0);
        Lines("Fire");
        var tracers = Spawned("shotgunhandHitVFX");
        Assert.NotEmpty(tracers);
        // A miss puts the tracer at the weapon's range, about 20 units from the camera.
        Assert.All(tracers, t => Assert.InRange(Vector3.Distance(t.transform.position, Cam.transform.position), 19.5f, 20.5f));
        Assert.Empty(Spawned("shotgunhandDecal"));
        // a miss within Range of the world's origin is a miss too
        Player.transform.position = new Vector3(0, 0, 10);
        Lines("wait 1", "Fire");
        Assert.Empty(Spawned("shotgunhandDecal"));
        Assert.All(Spawned("shotgunhandHitVFX"), t => Assert.InRange(Vector3.Distance(t.transform.position, Cam.transform.position), 19.5f, 20.5f));
    }

    [Fact]
    public void J17_ReloadRefillsTheCartridgeAfterReloadTimeAndEndsTheTutorial()
    {
        ToMum(); // World with no weapon yet
        // Console output is captured only while World loads without a weapon, and restored before
        // asserting, so that xunit's own output is not swallowed.
        var output = System.Console.Out;
        var log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        Lines("scene World", "");
        System.Console.SetOut(output);
        Assert.DoesNotContain("NullReferenceException", log.ToString());
        WithShotgun();
        // The two rounds are fired with cooldowns between them, leaving the cartridge empty, which
        // brings up the reload tutorial.
        Lines("Fire", "wait 0.9", "Fire", "wait 0.9");
        Assert.True(Shows("ReloadTuto"));
        Lines("Reload");
        // Reload empties nothing new and fills nothing at once: the cartridge stays at 0 until the
        // reload time has passed.
        Assert.Equal(0, Active.myAmmoInCartridge);
        Lines("");
        Assert.False(Shows("ReloadTuto"));
        Assert.Contains("Reload", PlayerSounds);
        Lines("wait 1");
        Assert.Equal(2, Active.myAmmoInCartridge);
        // Reserve 10 minus the 2 rounds moved into the cartridge gives 8.
        Assert.Equal(8, Active.myAmmoCount);
    }

    [Fact]
    public void ReloadWithAShortReserveTakesWhatIsLeft()
    {
        WithShotgun();
        Active.myAmmoInCartridge = 0;
        Active.myAmmoCount = 1;
        // Reserve 1 can fill only one slot: the cartridge goes to 1 and the reserve to 0. A second
        // reload with no reserve leaves it at 1.
        Lines("Reload", "wait 1.1");
        Assert.Equal(1, Active.myAmmoInCartridge);
        Assert.Equal(0, Active.myAmmoCount);
        Lines("Reload", "wait 1.1");
        Assert.Equal(1, Active.myAmmoInCartridge);
    }

    [Fact]
    public void J18_WheelCyclesWeaponsBothWaysAndTheHudFollows()
    {
        ToWorld();
        // Walking forward for 100 frames picks up the shotgun, which brings up the wheel tutorial.
        Lines("Vertical=1 *100");
        Assert.True(Shows("MoletteTuto"));
        Lines("Map");
        // SwitchGun clips are counted from here, so the four scrolls below must add exactly four.
        int switches = PlayerSounds.Count(s => s == "SwitchGun");
        Lines("Mouse ScrollWheel=1", "wait 0.1");
        Assert.False(Shows("MoletteTuto"));
        Assert.False(Shows("Map"));
        Assert.Equal(Weapons.shotgunhand, Active.myWeapon.HandType);
        Assert.True(Shows("AmmoBackground"));
        // The HUD shows reserve then cartridge: 10 and 2.
        Assert.Equal(("10", "2"), (Get<UnityEngine.UI.Text>("AmmoCount").text, Get<UnityEngine.UI.Text>("CartridgeAmmo").text));
        // With only two weapons, scrolling either way alternates between claws and shotgun.
        Lines("Mouse ScrollWheel=1", "wait 0.1");
        Assert.Equal(Weapons.Claws, Active.myWeapon.HandType);
        Assert.False(Shows("AmmoBackground"));
        Lines("Mouse ScrollWheel=-1", "wait 0.1");
        Assert.Equal(Weapons.shotgunhand, Active.myWeapon.HandType);
        Lines("Mouse ScrollWheel=-1", "wait 0.1");
        Assert.Equal(Weapons.Claws, Active.myWeapon.HandType);
        Assert.Equal(switches + 4, PlayerSounds.Count(s => s == "SwitchGun"));
    }

    [Fact]
    public void J19_CrateCountsHitsAndBreaksOnce()
    {
        ToWorld();
        var crate = CrateOf(CrateType.Ammo);
        // At this distance the claws reach the crate, and one hit leaves CurrentHitCount at 1.
        Player.transform.position = new Vector3(500, 0, 403.5f);
        Lines("Fire");
        Assert.Equal(1, crate.CurrentHitCount);
        Assert.Equal("CrateMove", crate.myAnimatorCrate.playing);
        // The hit sound's pitch is randomised within 0.7 to 1.3.
        Assert.InRange(crate._audioSource.pitch, 0.7f, 1.3f);
        // 0.6 s is past the claw cooldown, so the second hit lands and breaks the crate.
        Lines("wait 0.6", "Fire");
        Assert.False(crate.CrateBox.activeSelf);
        Assert.True(crate.CrateBoxDestroyed.activeSelf && crate.AmmoBox.activeSelf && !crate.HealthBox.activeSelf);
        Assert.False(crate.GetComponent<BoxCollider>().enabled);
        Assert.Equal("PlayerSpeedBoost", Player.GetComponent<Animator>().playing);
        Assert.All(crate.AllFallingParts, p => Assert.NotEqual(Vector3.zero, p.GetComponent<Rigidbody>().velocity));
        // A further hit on the broken crate must not play CrateBreak again: Assert.Single demands
        // exactly one such clip.
        crate.TakeHit(1);
        Lines("wait 6");
        Assert.Single(Played(crate._audioSource), "CrateBreak");
        Assert.All(crate.AllFallingParts, p => Assert.False(p.activeSelf));
        Lines("scene SuperMarkets", "");
        // The crate persists across loads but is hidden outside World, and it comes back still
        // broken, with its ammo box untaken.
        Assert.True(crate.disabled && !crate.Parent.activeSelf && !crate.AmmoBox.activeInHierarchy);
        Lines("scene World", "");
        Assert.True(crate.Parent.activeSelf && crate.AmmoBox.activeInHierarchy && !crate.CrateBox.activeInHierarchy);
    }
}
