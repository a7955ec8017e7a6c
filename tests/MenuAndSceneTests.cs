/*
 * Checks the flow between scenes: the menu, the intro and outro with their skip keys, the teardown
 * and rebuild of the persistent objects, and the reload trigger in World. Scene reads the active
 * scene's name after each step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class MenuAndSceneTests
{
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void J1_JumpLoadsInitAndCancelQuits()
    {
        Game.Start();
        Lines("Jump");
        Assert.Equal("Init", Scene);
        Game.Start();
        // The second Game.Start returns to the menu, so Cancel there requests quitting.
        Lines("Cancel");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void J2_IntroHidesPlayerThenLoadsMumsPlace()
    {
        ToIntro();
        Assert.Equal("Intro", Scene);
        Assert.False(Player.activeSelf);
        // The intro starts its animation through the PlayStart bool, and after 5 s it loads
        // MumsPlace with the player shown again.
        Assert.True(Get<Animator>("AnimationStart").GetBool("PlayStart"));
        Lines("wait 5");
        Assert.Equal("MumsPlace", Scene);
        Assert.True(Player.activeSelf);
    }

    [Fact]
    public void J2_CancelSkipsAndTheTimerLoadsNothingMore()
    {
        ToIntro();
        Lines("Cancel", "");
        Assert.Equal("MumsPlace", Scene);
        // Once skipped, the intro's timer loads no other scene: World stays active past the 5 s.
        Lines("scene World", "wait 5");
        Assert.Equal("World", Scene);
    }

    [Fact]
    public void J3_OutroHidesPlayerAndCancelOrJumpLeaves()
    {
        ToMum();
        Lines("scene Outro", "");
        Assert.False(Player.activeSelf);
        var end = Get<Animator>("AnimationEND");
        Lines("Cancel");
        Assert.True(end.GetBool("STOP"));
        Assert.Equal("MainMenu", Scene);
        ToMum();
        Lines("scene Outro", "", "Jump");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void J4_MenuDeletesThePersistentObjectsAndInitBuildsThemAnew()
    {
        ToMum();
        var first = Player;
        Lines("scene MainMenu", "");
        // Going to the menu destroys the Player and the EnemyManager, and Jump builds a new
        // Player.
        Assert.True(first == null);
        Assert.Null(GameObject.Find("EnemyManager"));
        Lines("Jump", "");
        Assert.True(Player != null && Player != first);
        // A second game after the outro, left with Jump, looks like the first.
        Lines("Cancel", "", "Mouse X=1 *25", "Use", "", "scene World", "wait 0.1");
        var second = Player;
        // This replays a whole second game from the outro. Afterwards World must hold one player,
        // 5 enemies and 2 crates, with no copies left over from the first game.
        Lines("scene Outro", "", "Jump", "Jump", "", "", "Cancel", "", "Mouse X=1 *25", "Use", "", "scene World", "wait 0.1");
        Assert.True(second == null);
        Assert.Single(Object.FindObjectsOfType<PlayerHealth>());
        Assert.Equal(5, Object.FindObjectsOfType<Enemy>().Length);
        Assert.Equal(2, Object.FindObjectsOfType<Crate>().Length);
    }

    [Fact]
    public void J5_EnteringReloadLevelReloadsTheScene()
    {
        ToWorld();
        int loads = 0;
        // The handler counts scene loads from here, so stepping onto the trigger must reload World
        // exactly once.
        SceneManager.sceneLoaded += (s, m) => loads++;
        Player.transform.position = new Vector3(420, 0, 400);
        Lines("");
        Assert.Equal(1, loads);
        Assert.Equal("World", Scene);
        // The reload puts the player back at the World start, (500, 0, 400).
        Assert.Equal(new Vector3(500, 0, 400), Player.transform.position);
    }
}
