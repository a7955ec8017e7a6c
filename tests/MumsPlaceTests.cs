/*
 * Checks MumsPlace: taking the claws, Mum's dialogue and the interact tutorial. Talk reads the
 * HUD's typed text, which these tests compare with the monologue.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MumsPlaceTests
{
    static string Talk => Get<AnimatedText>("HUD").textUI.text;

    [Fact]
    public void J6_UsingTheClawsGivesThemAndLocksTheDoor()
    {
        ToMum();
        var scenario = Get<BeginningScenario>("DontDestroyOnLoadGameData");
        Assert.True(scenario.Mapa.activeSelf && scenario.Clawsa.activeSelf);
        Assert.False(Get<BoxCollider>("DoorAtMumInside").enabled);
        // 25 Mouse X frames turn the player 90°, as J24 shows, toward the claws. Use then takes
        // them as the scenario's start weapon, and the door locks within 1.1 s.
        Lines("Mouse X=1 *25", "Use");
        Assert.False(scenario.Clawsa.activeSelf);
        Assert.Equal(Weapons.Claws, Active.myWeapon.HandType);
        Assert.Same(scenario.startWeapon, Active.myWeapon);
        Lines("wait 1.1");
        Assert.True(Get<BoxCollider>("DoorAtMumInside").enabled);
    }

    [Fact]
    public void J7_DialogueTypesFinishesHidesAndRestarts()
    {
        ToMum();
        string story = Get<DialogueHolder>("Mum").Monologue.StoryText;
        Assert.True(Shows("TalkUI"));
        Lines("Use *3", "wait 0.2"); // held, it starts typing and doesn't finish
        Assert.True(Talk.Length > 0 && Talk.Length < story.Length && story.StartsWith(Talk));
        // More presses finish the text and then leave it whole, and it hides after 3.1 s.
        Lines("Use *5");
        Assert.Equal(story, Talk);
        Lines("Use *5");
        Assert.Equal(story, Talk);
        Lines("wait 3.1");
        Assert.False(Shows("TalkUI"));
        // Use starts the dialogue again from the beginning.
        Lines("Use", "");
        Assert.True(Shows("TalkUI"));
        Assert.True(Talk.Length < story.Length);
        Lines("Mouse X=1 *25");
        // Looking away clears the text.
        Assert.Equal("", Talk);
    }

    [Fact]
    public void J8_InteractTutorialShowsWhileLookingAtSomethingUsableUntilFirstUse()
    {
        ToMum();
        Assert.False(Shows("InteractTuto"));
        Lines("Mouse X=1 *25", "");
        Assert.True(Shows("InteractTuto"));
        Lines("Use", "");
        Assert.False(Shows("InteractTuto"));
        Lines("scene SuperMarkets", "wait 0.1");
        // The tutorial's flag stays set in another scene, but the prompt is not shown there.
        Assert.True(Player.GetComponent<TutoInteract>().LaunchInteractTuto);
        Assert.False(Shows("InteractTuto"));
    }
}
