/*
 * Checks the main menu through the Host: the logo fade, Load Game enabled only by a save, panel
 * switching, Quit, a language that is kept in PlayerPrefs across starts, and the Menu button. A
 * new game must reset credits and the tutorial but keep profiles saved by earlier players.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuOpensInStoredLanguageAndOffersLoadOnlyWithASave()
    {
        Assert.Contains("Load Game: [button, off]", Host.Screen());
        // GameTest clears LogoFade's static faded flag, so every test starts with the logo at
        // alpha 0.
        Assert.Contains("Logo: <Logo> alpha 0.00", Host.Screen());
        Assert.Contains("Logo: <Logo> alpha 1.00", Play("wait 1"));
        // The logo reaches full alpha after 1 s and is gone 2.1 s later.
        Assert.DoesNotContain("Logo", Play("wait 2.1"));

        NewGame("Ana");
        SaveSystem.Save_Game();
        // The "Language" key is read at the next Host.Start, so the rebuilt menu shows Polish
        // labels.
        PlayerPrefs.SetString("Language", "Polish");
        string screen = Host.Start();

        Assert.Contains("Menu/Main/Load Game: [button]", screen);
        Assert.Contains("\"Wczytaj grę\"", screen);
    }

    [Fact]
    public void PanelsSwitchAndQuitEnds()
    {
        string screen = Play("click Language");
        Assert.Contains("Menu/Language Panel/Greek", screen);
        Assert.DoesNotContain("Menu/Main", screen);

        screen = Play("click Back", "click New Game");
        Assert.Contains("Menu/New Game Panel/Name: [input: ]", screen);
        Assert.DoesNotContain("Menu/Language Panel", screen);

        Play("click Back", "click Quit");
        Assert.True(Host.Quit);
    }

    [Fact]
    public void LanguageChoiceTranslatesAtOnceAndHoldsForTheNextStart()
    {
        // Choosing Spanish relabels the open panel at once.
        Assert.Contains("Menu/Language Panel/Back/Label: \"Atrás\"", Play("click Language", "click Spanish"));

        // The test sets no PlayerPrefs here, so the Spanish label on restart proves the choice was
        // stored.
        Assert.Contains("Menu/Main/New Game/Label: \"Nueva partida\"", Host.Start());
    }

    [Fact]
    public void NewGameOpensTheGameWithStartingCreditsAndKeepsSavedProfiles()
    {
        string screen = NewGame("Ana");

        Assert.Contains("Canvas/HUD/Money: \"10000\"", screen);
        Assert.Contains("Tutorial/Step 1/Text", screen);
        Assert.DoesNotContain("Tutorial/Step 2", screen);
        Assert.Equal("Ana", Player.Instance.PlayerData.Name);

        Player.Instance.AddMoney(500);
        Player.Instance.AddAssesmentProfile();
        SaveSystem.Save_Game();
        Play("click Menu", "wait 1");
        // Bo's new game must start from 10000 credits again with the tutorial, while Ana's saved
        // profile stays listed.
        NewGame("Bo");

        Assert.Equal(10000, Player.Instance.Money);
        Assert.True(Player.Instance.PlayerData.FirstTime);
        Assert.Equal("Ana", Assert.Single(Player.Instance.AssesmentProfiles).PlayerData.Name);
    }

    [Fact]
    public void MenuButtonReturnsToTheMainMenu()
    {
        NewGame("Ana");

        string screen = Play("click Menu");

        Assert.Contains("Menu/Main/New Game", screen);
        Assert.DoesNotContain("Canvas/HUD", screen);
    }
}
