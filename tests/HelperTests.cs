/*
 * Checks the small helper behaviours: billboards, look-at, spinning, text-box sizing, timed
 * destruction, bullets, pixelation and patrol gizmos. Each test sets up a scene through Play and
 * reads transforms, components or the stubs' records of blits and gizmos. Pickup and Hand find an
 * organ pickup or a weapon's data by type.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;
using Object = UnityEngine.Object;

public class HelperTests
{
    static OrganPickup Pickup(Organs organ) => Object.FindObjectsOfType<OrganPickup>().First(p => p.myOrgan.myOrganType == organ);
    static WeaponHand Hand(Weapons type) =>
        Player.GetComponent<WeaponManager>().weaponsGameObjects.Select(w => w.GetComponent<Weapon>().myWeapon).First(h => h.HandType == type);

    [Fact]
    public void J27_BillboardFacesTheCameraOnItsFreeAxes()
    {
        ToWorld();
        var sprite = Pickup(Organs.sniperHand).transform.GetChild(0);
        Lines("");
        Vector3 e = sprite.eulerAngles;
        // Precision 1 rounds both angles to one decimal: a yaw of 90 is expected, with pitch and
        // roll held at 0.
        Assert.Equal(90, e.y, 1);
        Assert.Equal(0, e.x, 1);
        Assert.Equal(0, e.z, 1);
    }

    [Fact]
    public void J28_LookAtTurnsMumToThePlayer()
    {
        ToMum();
        Player.transform.position = new Vector3(204, 0, 204);
        Lines("");
        // With the player at (204, 0, 204), Mum is expected to face exactly +x.
        Assert.Equal(Vector3.right, GameObject.Find("Mum").transform.forward);
    }

    [Fact]
    public void J29_RotateSpinsByRotPerSecond()
    {
        ToWorld();
        var pickup = Pickup(Organs.sniperHand).transform;
        float before = pickup.eulerAngles.y;
        Lines("wait 0.5");
        // 45° in 0.5 s is 90° per second. The modulo covers wrapping, so a start of 330 expects
        // 15.
        Assert.Equal((before + 45) % 360, pickup.eulerAngles.y, 1);
    }

    [Fact]
    public void J30_TalkBoxFollowsItsTextPlus5()
    {
        ToMum();
        var box = Get<RectTransform>("TalkBox");
        Assert.Equal(0, box.sizeDelta.x);
        Lines("Use", "wait 0.2");
        // After the text is typed, the box is 205 wide and 30 high.
        Assert.Equal(205, box.sizeDelta.x);
        Assert.Equal(30, box.sizeDelta.y);
    }

    [Fact]
    public void J31_DestroyAfterSecWaitsSecOrTheTimeSetBeforeStart()
    {
        ToWorld();
        var vfx = Object.Instantiate(Hand(Weapons.Claws).VFXOnHit);
        var quick = Object.Instantiate(Hand(Weapons.Claws).VFXOnHit);
        // SetTime is called in the same frame as instantiation, before Start, and cuts the
        // lifetime to 0.1 s. The untouched copy outlives 0.2 s but is gone by 0.6 s.
        quick.GetComponent<DestroyAfterSec>().SetTime(0.1f);
        Lines("wait 0.2");
        Assert.True(quick == null);
        Assert.True(vfx != null);
        Lines("wait 0.4");
        Assert.True(vfx == null);
    }

    [Fact]
    public void J32_AGunShotFiresABulletThatFliesUntilItTouchesSomethingNotPlayer()
    {
        WithShotgun();
        var cam = GameObject.Find("Main Camera").transform;
        Lines("Fire");
        var bullet = Assert.Single(Object.FindObjectsOfType<Bullet>());
        // The bullet starts within 0.1 units of the camera.
        Assert.True(Vector3.Distance(cam.position, bullet.transform.position) < 0.1f);
        Lines("", "");
        // Two frames later it has moved more than 1 unit ahead in z, and 5 frames after that it
        // has hit something and is gone.
        Assert.True(bullet != null && bullet.transform.position.z > cam.position.z + 1);
        Lines("*5");
        Assert.True(bullet == null);
        // After switching to the claws and waiting out the cooldown, a swing makes no bullet.
        Lines("Mouse ScrollWheel=1", "wait 1", "Fire", "");
        Assert.Equal(Weapons.Claws, Active.myWeapon.HandType);
        Assert.Empty(Object.FindObjectsOfType<Bullet>());
    }

    [Fact]
    public void J33_PixelationSetsBlocksFromTheAspectAndBlits()
    {
        ToMum();
        int blits = Graphics.blits;
        Lines("");
        // Exactly one blit is made per frame.
        Assert.Equal(blits + 1, Graphics.blits);
        var m = Graphics.lastBlitMaterial;
        // A 16:9 view with 72 block rows gives 72 × 16 / 9 = 128 columns, and each block is 1/72
        // of the height.
        Assert.Equal((128f, 72f), (m.vectors["BlockCount"].x, m.vectors["BlockCount"].y));
        Assert.Equal(1f / 72, m.vectors["BlockSize"].y, 5);
    }

    [Fact]
    public void J34_PatrolPathDrawsASphereEachAndLoopsItsLines()
    {
        ToWorld();
        Lines("");
        var points = GameObject.Find("PatrolPath1").GetComponent<PatrolPath>().transform;
        var at = Enumerable.Range(0, 3).Select(i => points.GetChild(i).position).ToArray();
        Assert.Equal(at, Gizmos.spheres.Select(s => s.center));
        // Lines join the three waypoints in order, and the last line closes the loop from 2 back
        // to 0.
        Assert.Equal(new[] { (at[0], at[1]), (at[1], at[2]), (at[2], at[0]) }, Gizmos.lines);
    }
}
