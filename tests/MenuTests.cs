/*
 * Checks the menu scene: which panel is shown, the star sprite and lock state of each level button
 * read from PlayerPrefs, which levels may be started, survival mode and the web-link buttons. A
 * panel counts as shown when its anchored y is 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    static MenuManager Menu { get { return Get<MenuManager>("MenuManager"); } }

    /// <summary>
    /// Returns the sprite of the Image child of button "Level" + button. Its name gives the saved
    /// rating.
    /// </summary>
    static Sprite StarOf(int button)
    {
        return Find("Level" + button).transform.FindChild("Image").GetComponent<Image>().sprite;
    }

    [Fact]
    public void MenuOpensOnMainPanelAndBackFromAGameOnTheLevelPanel()
    {
        Host.Load("menu");
        Assert.Equal(0f, Menu.MainMenu.anchoredPosition.y);
        Assert.NotEqual(0f, Menu.LevelMenu.anchoredPosition.y);
        Menu.ShowPanel(Menu.LevelMenu);
        Menu.HidePanel(Menu.MainMenu);
        Assert.Equal(0f, Menu.LevelMenu.anchoredPosition.y);
        Assert.NotEqual(0f, Menu.MainMenu.anchoredPosition.y);

        Play(2);
        // Returning from a game through LoadMenulLevel opens the level panel instead of the main
        // one and clears param_level.
        GM.LoadMenulLevel();
        Host.Step();
        Assert.Equal(0f, Menu.LevelMenu.anchoredPosition.y);
        Assert.NotEqual(0f, Menu.MainMenu.anchoredPosition.y);
        Assert.Equal(0, PlayerPrefs.GetInt("param_level"));
    }

    [Fact]
    public void LevelButtonsShowSavedStarsTheNextLevelAndLockedOnes()
    {
        // Levels 1 and 2 are finished with 3 and 1 stars, so level 3 is next and level 4 is
        // locked.
        PlayerPrefs.SetInt("LevelEnded", 2);
        PlayerPrefs.SetInt("lvl1", 3);
        PlayerPrefs.SetInt("lvl2", 1);
        Host.Load("menu");
        Assert.Equal("star3", StarOf(1).name);
        Assert.Equal("star1", StarOf(2).name);
        Assert.Equal("star0", StarOf(3).name);
        // The locked level shows star4, a blocked background and no text, while the next level
        // shows star0 with its text.
        Assert.Equal("star4", StarOf(4).name);
        Assert.Equal("blocked", Get<Image>("Level4").sprite.name);
        Assert.False(Find("Level4").transform.FindChild("Text").GetComponent<Text>().enabled);
        Assert.True(Find("Level3").transform.FindChild("Text").GetComponent<Text>().enabled);
    }

    [Fact]
    public void StartingAnUnlockedLevelSavesItAndLoadsTheGame()
    {
        Host.Load("menu");
        Menu.SetGameMode(2);
        Menu.LoadLevel(1);
        // The loading text appears as soon as LoadLevel is called. The game scene, with the saved
        // level and mode, arrives only after the next step.
        Assert.True(Get<Text>("Loading").enabled);
        Host.Step();
        Assert.Equal(1, PlayerPrefs.GetInt("LevelCurrent"));
        Assert.Equal(2, PlayerPrefs.GetInt("GAMEMODE"));
        Assert.Equal("FIND AND EAT 5 APPLES", Get<Text>("TEXTMISS").text);
    }

    [Fact]
    public void OnlyTheNextLevelUpToLevelMaxUnlocks()
    {
        PlayerPrefs.SetInt("LevelEnded", 2);
        Host.Load("menu");
        // With LevelEnded 2, level 4 is two ahead, so it is refused and the menu stays.
        Menu.LoadLevel(4);
        Host.Step();
        Assert.NotNull(Find("MenuManager"));
        Menu.playerInfo.LevelEnded = 9;
        // Level 10 is refused even when it comes right after 9, and the loading text stays hidden.
        Menu.LoadLevel(10);
        Host.Step();
        Assert.NotNull(Find("MenuManager"));
        Assert.False(Get<Text>("Loading").enabled);
        Menu.playerInfo.LevelEnded = 2;
        // Level 3 follows 2, so it loads, saves LevelCurrent 3 and replaces the menu.
        Menu.LoadLevel(3);
        Host.Step();
        Assert.Equal(3, PlayerPrefs.GetInt("LevelCurrent"));
        Assert.Null(Find("MenuManager"));
    }

    [Fact]
    public void SurvivalIsLevelTenWithTheMissionButtonHidden()
    {
        Host.Load("menu");
        // Survival starts level 10 and hides btnMis.
        Menu.LoadSurvival();
        Host.Step();
        Assert.Equal(10, PlayerPrefs.GetInt("LevelCurrent"));
        Assert.Equal("YOU MUST SURVIVE!", Get<Text>("TEXTMISS").text);
        Assert.False(Find("btnMis").activeSelf);
    }

    [Fact]
    public void WebLinksOpenAndShowOnlyWithTheirScreens()
    {
        Host.Load("menu");
        Menu.OpenGameURL("http://localhost/menu");
        Play(2);
        // Each OpenGameURL call prints OpenURL followed by the address. The last asserts read
        // these lines back from the captured console.
        GM.OpenGameURL("http://localhost/game");
        Assert.False(Find("btnUrlGame").activeSelf);
        // The link buttons follow PauseScreen one step later: they appear while it is active and
        // hide again once it is not.
        GM.ChangeState("Pause");
        Find("PauseScreen").SetActive(true);
        Host.Step();
        Assert.True(Find("btnUrlGame").activeSelf && Find("btnUrlMore").activeSelf);
        Get<BtnUrl>("btnUrlMore").OpenGameURL("http://localhost/more");
        Find("PauseScreen").SetActive(false);
        Host.Step();
        Assert.False(Find("btnUrlGame").activeSelf || Find("btnUrlMore").activeSelf);
        Assert.Contains("OpenURL http://localhost/menu", Printed);
        Assert.Contains("OpenURL http://localhost/game", Printed);
        Assert.Contains("OpenURL http://localhost/more", Printed);
    }
}
