/*
 * These tests follow the path from the splash scene to the menu and then into the game. Each one
 * runs a set number of engine frames and checks Engine.sceneIndex before and after the expected
 * change. The menu tests drive the buttons through SendMessage("mainbuttonclick", index) and then
 * check the panel, logo and selection state that results.
 */
using UnityEngine;
using Xunit;

// The splash hands over to the menu, and the menu's buttons slide panels in and
// start the game.
public class StartTests
{
    [Fact]
    public void SplashLoadsTheMenuAfterItsDelay()
    {
        Harness.Boot();
        Engine.Run(340);
        Assert.Equal(0, Engine.sceneIndex);
        var logo = GameObject.Find("Logo Left").transform.localPosition;
        // A precision of 0 rounds both values to whole numbers, so the logo only has to be near x
        // 700.
        Assert.Equal(700, logo.x, 0);
        // The load happens on frame 341, one frame after the check above.
        Engine.Run(1);
        Assert.Equal(1, Engine.sceneIndex);
    }

    [Fact]
    public void PlayLoadsTheGameAboutOneAndAHalfSecondsLater()
    {
        menucreencamscript menu = Harness.Menu();
        menu.SendMessage("mainbuttonclick", 0);
        // Play sets the cueist logo's direction to 1.
        Assert.Equal(1, menu.cueistlogo.GetComponent<cueistlogoscript>().direction);
        Engine.Run(85);
        Assert.Equal(1, Engine.sceneIndex);
        // The load falls between frame 85 and frame 95 after the click.
        Engine.Run(10);
        Assert.Equal(2, Engine.sceneIndex);
        Assert.NotNull(GameObject.Find("Main Camera B"));
    }

    [Fact]
    public void ButtonsSlideTheirPanelInAndPutTheLastAway()
    {
        menucreencamscript menu = Harness.Menu();
        Engine.Run(130);
        Assert.Equal(1, menu.slidein);
        menu.SendMessage("mainbuttonclick", 3);
        Engine.Run(120);
        // Opening panel 2 with button 3 hides panel 0, which had slid in first.
        Assert.False(menu.slidingpanels[0].activeSelf);
        Assert.True(menu.slidingpanels[2].activeSelf);
        Assert.Equal(menu.slidestartpos.x, menu.slidingpanels[2].transform.localPosition.x, 0);
        // The menu's start button ends up as the EventSystem's selected object.
        Assert.Equal(menu.startbutton.gameObject, GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>().currentSelectedGameObject);
    }
}
