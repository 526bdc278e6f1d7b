/*
 * Tests the game's UI panels through the Host command interpreter ("open", "click", "set", "wait",
 * "key", "drag"). Each test checks the results in Engine.objects, PlayerPrefs, Time.timeScale, the
 * current culture and the active scene. xUnit builds a new instance per test, so the constructor
 * resets the shared state before every test. Parallel runs are turned off because all tests share
 * these statics. The helpers look scene objects up by their exact name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives the panels through the example's scene building and commands, from cleared PlayerPrefs.
public class PanelTests
{
    /// <summary>
    /// Resets what earlier tests may have changed: saved keys, the pause that opening Controls
    /// sets, and the scene, so "none" means no load has happened yet.
    /// </summary>
    public PanelTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        SceneManager.LoadScene("none");
    }

    /// <summary>
    /// Commands run in the order given, so a "wait" only covers time after the commands before it.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string c in commands)
        {
            Host.Command(c);
        }
    }

    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
    /// <summary>
    /// activeInHierarchy is false when any parent is inactive, so this checks what is actually
    /// visible, not only the object's own flag.
    /// </summary>
    static bool Shown(string name) => Find(name).activeInHierarchy;
    static string Label(string name) => Find(name).GetComponent<Text>().text;
    static Sprite SpriteOf(string name) => Find(name).GetComponent<Image>().sprite;
    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Gives an empty string when nothing has been saved yet, so before and after snapshots can
    /// still be compared.
    /// </summary>
    static string Saved() => File.Exists(PlayerPrefs.file) ? File.ReadAllText(PlayerPrefs.file) : "";

    [Fact]
    public void CompleteOpensWithTheCoinsAndHalfTheRaceReward()
    {
        PlayerPrefs.SetInt("Coins", 250);
        // A reward of 400 must show as 200, half of it, next to the saved 250 coins.
        Run("set RaceUI.doublereward 400", "open Complete");
        Assert.Equal("250", Label("_coinstext"));
        Assert.Equal("200", Label("doublerewardtext"));
    }

    [Theory]
    [InlineData("Home", 1)]
    [InlineData("Next", 2)]
    public void CompleteHomeAndNextLoadTheMenuAfterHalfASecond(string button, int menuopen)
    {
        // After 0.4 s the scene is still "none" and after 0.6 s it is "Menu", so the load happens
        // between those times; level is also reset to -1.
        Run("set ModeSelection.level 4", "open Complete", "click CompleteActions " + button, "wait 0.4");
        Assert.Equal(-1, ModeSelection.level);
        Assert.Equal(menuopen, Menu.menuopen);
        Assert.Equal("none", Scene);
        Run("wait 0.2");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void CompleteRetryLoadsLoadingAndShopShowsTheShop()
    {
        // Retry and Shop are clicked in the same run: after 0.6 s the scene is Loading and the
        // shop panel is shown.
        Run("open Complete", "click CompleteActions Retry", "click CompleteActions Shop", "wait 0.6");
        Assert.Equal("Loading", Scene);
        Assert.True(Shown("_shopanel"));
    }

    [Fact]
    public void CompleteRewardedVideosAddCoins()
    {
        PlayerPrefs.SetInt("Coins", 100);
        // Double adds half the reward (100 + 200 = 300) and then disables its button so it can't
        // pay twice; Video adds the full 500 (300 → 800).
        Run("set RaceUI.doublereward 400", "open Complete", "click CompleteActions Double");
        Assert.Equal(300, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("300", Label("_coinstext"));
        Assert.False(Find("_doublereward").GetComponent<Button>().interactable);
        Run("click CompleteActions Video");
        Assert.Equal(800, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void PurchasesStayUnpaid()
    {
        // The saved file is read after opening, so the unlock clicks that follow must leave it
        // unchanged to the byte.
        Run("open Complete");
        string saved = Saved();
        Run("click CompleteActions UnlockLevels", "click CompleteActions UnlockBikes");
        Assert.Equal(saved, Saved());
        // With clevel 1, level 5 is locked, so clicking it must keep clevel at 1 and load nothing
        // within 0.6 s.
        Run("set LevelSelection.clevel 1", "open LevelSelection");
        saved = Saved();
        Run("click LActions UnlockLevels", "click LevelActions 5", "wait 0.6");
        Assert.Equal(saved, Saved());
        Assert.Equal(1, LevelSelection.clevel);
        Assert.Equal("none", Scene);
    }

    [Theory]
    [InlineData(1, "Tilt")]
    [InlineData(2, "Touch")]
    public void ControlsPauseUntilASteeringChoice(int choice, string type)
    {
        // Opening Controls saves Steer = 1 and pauses time; choice 1 saves Tilt, choice 2 saves
        // Touch, and both resume time and hide the panel.
        Run("open Controls");
        Assert.Equal(1, PlayerPrefs.GetInt("Steer"));
        Assert.Equal(0, Time.timeScale);
        Run("click ControlActions " + choice);
        Assert.Equal(type, PlayerPrefs.GetString("MobileControlType"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("Controls"));
    }

    [Fact]
    public void ControlsAutoRaceTogglesTheButton()
    {
        // Auto flips between 1 and 2 on each click: 1 shows togglebutton and 2 hides it, and the
        // static Controls.autorace follows the saved value.
        PlayerPrefs.SetInt("Auto", 1);
        Run("open Controls");
        Assert.True(Shown("togglebutton"));
        Assert.Equal(1, Controls.autorace);
        Run("click AutoRace");
        Assert.Equal(2, PlayerPrefs.GetInt("Auto"));
        Assert.False(Shown("togglebutton"));
        Assert.Equal(2, Controls.autorace);
        Run("click AutoRace");
        Assert.Equal(1, PlayerPrefs.GetInt("Auto"));
        Assert.True(Shown("togglebutton"));
        Assert.Equal(1, Controls.autorace);
    }

    [Fact]
    public void ControlsAutoRaceWithNoAutoSavedChangesNothing()
    {
        // With no Auto key saved, the click must not create one.
        Run("open Controls", "click AutoRace");
        Assert.False(PlayerPrefs.HasKey("Auto"));
        Assert.False(Shown("togglebutton"));
    }

    [Theory]
    [InlineData("DailyReward")]
    [InlineData("DailyReward_Naperville")]
    public void DailyClaimAddsTheDaysCoinsOnceThenShowsVehicleSelection(string script)
    {
        // On a first open, day 1 is highlighted with 100 coins.
        Run("open " + script);
        Assert.True(Shown(script));
        Assert.True(Shown("daytex 1"));
        Assert.False(Shown("daytex 2"));
        Assert.Equal("100", Label("coinstexts 1"));
        // Claiming twice still adds only 100, and vehicle selection appears between 0.4 and 0.6 s
        // with both coin labels updated.
        Run("click DailyClaim", "click DailyClaim", "wait 0.4");
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("RewardClaimed"));
        Assert.False(Shown("_vehiclese"));
        Run("wait 0.2");
        Assert.True(Shown("_vehiclese"));
        Assert.False(Shown(script));
        Assert.Equal("100", Label("vehicleselection coins"));
        Assert.Equal("100", Label("menu coins"));
    }

    [Theory]
    [InlineData("DailyReward")]
    [InlineData("DailyReward_Naperville")]
    public void FirstClaimAddsTheDaysCoinsAndShowsThePanel(string script)
    {
        // menuobj shows first; FirstClaim adds the day's 100 coins, hides it and shows the reward
        // panel.
        Run("open " + script);
        Assert.True(Shown("menuobj"));
        Run("click FirstClaim", "wait 0.6");
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("100", Label("coinstext"));
        Assert.False(Shown("menuobj"));
        Assert.True(Shown(script));
    }

    [Theory]
    [InlineData("DailyReward")]
    [InlineData("DailyReward_Naperville")]
    public void DayCheckReadsThePlayDateAfterTheDateFormatChanges(string script)
    {
        // Builds a culture with two-letter month names and a "dd MMMM yyyy" short date, so the
        // PlayDate written by the claim is in a different format from the one used to read it
        // later.
        CultureInfo before = CultureInfo.CurrentCulture;
        CultureInfo other = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        other.DateTimeFormat.MonthNames = other.DateTimeFormat.MonthGenitiveNames = new[] { "Ja", "Fe", "Ma", "Ap", "My", "Jn", "Jl", "Au", "Se", "Oc", "No", "De", "" };
        other.DateTimeFormat.ShortDatePattern = "dd MMMM yyyy";
        // finally puts back the original culture even if a command throws, since later tests run
        // on the same thread and culture.
        try
        {
            CultureInfo.CurrentCulture = other;
            Run("open " + script, "click DailyClaim", "wait 0.6");
        }
        finally
        {
            CultureInfo.CurrentCulture = before;
        }
        // Reopening under the restored culture must read that date as today, already claimed, and
        // go straight to vehicle selection.
        Run("open " + script);
        Assert.True(Shown("_vehiclese"));
    }

    /// <summary>
    /// Stores a returning player's state: streak totalDays, claimed, last played daysBack days ago.
    /// PlayDate is written with the current culture's default format, the same one
    /// Convert.ToDateTime reads back below.
    /// </summary>
    static void SeedDaily(int daysBack, int totalDays)
    {
        PlayerPrefs.SetInt("FF", 1);
        PlayerPrefs.SetInt("Daily", 1);
        PlayerPrefs.SetInt("TotalDays", totalDays);
        PlayerPrefs.SetInt("RewardClaimed", 1);
        PlayerPrefs.SetString("PlayDate", DateTime.Now.AddDays(-daysBack).ToString());
    }

    [Theory]
    [InlineData("DailyReward")]
    [InlineData("DailyReward_Naperville")]
    public void DayCheckSameDayClaimedGoesStraightToVehicleSelection(string script)
    {
        // A visit on the same day after claiming skips the panel and leaves the 50 coins and the
        // 2-day streak as they were.
        SeedDaily(0, 2);
        PlayerPrefs.SetInt("Coins", 50);
        Run("open " + script);
        Assert.False(Shown(script));
        Assert.True(Shown("_vehiclese"));
        Assert.Equal("50", Label("vehicleselection coins"));
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(2, PlayerPrefs.GetInt("TotalDays"));
    }

    [Theory]
    [InlineData("DailyReward", 1, 3, 4)]
    [InlineData("DailyReward", 2, 3, 1)]
    [InlineData("DailyReward", 1, 7, 7)]
    [InlineData("DailyReward_Naperville", 1, 3, 4)]
    [InlineData("DailyReward_Naperville", 2, 3, 1)]
    [InlineData("DailyReward_Naperville", 1, 7, 7)]
    public void DayCheckGoesOnWithTheStreakRestartsItOrCapsIt(string script, int daysBack, int totalDays, int day)
    {
        // 1 day back with 3 days continues the streak to 4; 2 days back restarts it at 1; 1 day
        // back with 7 days stays at 7.
        SeedDaily(daysBack, totalDays);
        Run("open " + script);
        Assert.Equal(day, PlayerPrefs.GetInt("TotalDays"));
        // Each new day clears the claim and stamps PlayDate with now. The day's label is day ×
        // 100, so day 4 shows "400".
        Assert.Equal(0, PlayerPrefs.GetInt("RewardClaimed"));
        Assert.True(DateTime.Now - Convert.ToDateTime(PlayerPrefs.GetString("PlayDate")) < TimeSpan.FromMinutes(1));
        Assert.True(Shown(script));
        Assert.True(Shown("daytex " + day));
        Assert.Equal((day * 100).ToString(), Label("coinstexts " + day));
    }

    [Theory]
    [InlineData("Energy")]
    [InlineData("Energy_Naperville")]
    public void EnergyKeyASpendsAPointThatComesBackTenSecondsLater(string script)
    {
        // From cleared prefs, energy starts at 10. Key A spends one (9 after 8 s), and it comes
        // back by 10.5 s.
        Run("open " + script, "key A", "wait 8");
        Assert.Equal(9, PlayerPrefs.GetInt("TotalEnergy"));
        Run("wait 2.5");
        Assert.Equal(10, PlayerPrefs.GetInt("TotalEnergy"));
    }

    [Theory]
    [InlineData("Help")]
    [InlineData("Help_Naperville")]
    public void HelpShowsOnTheFirstLaunchOnly(string script)
    {
        // After Continue hides the panel, opening it again must not show it.
        Run("open " + script);
        Assert.True(Shown(script));
        Run("click Continue");
        Assert.False(Shown(script));
        Run("open " + script);
        Assert.False(Shown(script));
    }

    [Fact]
    public void LevelCompletePageScalesEverythingIn()
    {
        // Buttons start at scale zero, and after 2 s all three of each group have reached scale
        // one.
        Run("open LevelCompletePage");
        Assert.Equal(Vector3.zero, Find("RightSideButtons 1").transform.localScale);
        Run("wait 2");
        foreach (string name in new[] { "PlayerPositions", "RightSideButtons" })
        {
            for (int i = 1; i <= 3; i++)
            {
                Assert.Equal(Vector3.one, Find(name + " " + i).transform.localScale);
            }
        }
    }

    [Fact]
    public void LevelSelectionOpensTheThemesLevelsWithTheirPlaces()
    {
        // For theme 4, the places saved under Position11 to Position13 must appear on the first
        // three buttons. Level 4 is open ("Select") and level 5 is locked ("Lock").
        PlayerPrefs.SetInt("ThemeSelected", 4);
        PlayerPrefs.SetInt("Position11", 1);
        PlayerPrefs.SetInt("Position12", 2);
        PlayerPrefs.SetInt("Position13", 3);
        Run("open LevelSelection");
        LevelSelection panel = (LevelSelection)Host.script;
        Assert.Equal(new[] { "1st Position", "2nd Position", "3rd Position", "Select", "Lock" },
            new[] { Label("_levels 1 status"), Label("_levels 2 status"), Label("_levels 3 status"), Label("_levels 4 status"), Label("_levels 5 status") });
        // Completed, open and locked levels each get their own sprite, and a locked level hides
        // its number.
        Assert.Equal(panel.compimg, SpriteOf("_levels 3"));
        Assert.Equal(panel.openimg, SpriteOf("_levels 4"));
        Assert.Equal(panel.lockimg, SpriteOf("_levels 5"));
        Assert.True(Find("_levels 4 number").GetComponent<Text>().enabled);
        Assert.False(Find("_levels 5 number").GetComponent<Text>().enabled);
    }

    [Fact]
    public void LevelSelectionOpensAtMostFifteenLevels()
    {
        PlayerPrefs.SetInt("ThemeSelected", 20);
        // Console output is captured so that a logged exception can be found; the original writer
        // is restored before the asserts.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        Run("open LevelSelection");
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", log.ToString());
        // A theme as high as 20 still opens without an exception, with level 15 shown as open.
        Assert.Equal(((LevelSelection)Host.script).openimg, SpriteOf("_levels 15"));
    }

    [Fact]
    public void LevelSelectionPlaysAnOpenLevelAndGoesBack()
    {
        PlayerPrefs.SetInt("ThemeSelected", 3);
        // Level 3 is open in theme 3. It is selected at once and Loading loads between 0.4 and 0.6
        // s; Back then shows the previous page after 0.6 s.
        Run("open LevelSelection", "click LevelActions 3", "wait 0.4");
        Assert.Equal(3, LevelSelection.clevel);
        Assert.Equal("none", Scene);
        Run("wait 0.2");
        Assert.Equal("Loading", Scene);
        Run("click LActions Back", "wait 0.6");
        Assert.True(Shown("_previouspage"));
        Assert.False(Shown("LevelSelection"));
    }

    [Fact]
    public void LevelSelectionDragMovesTheHolderBetweenItsStops()
    {
        // Each drag settles the holder on a stop: -30 gives -300 (compared after rounding to whole
        // numbers), -100 gives -750, and 100 goes back to 0.
        Run("open LevelSelection", "drag -30 1");
        Assert.Equal(-300, Find("holder").transform.localPosition.x, 0);
        Run("drag -100 1");
        Assert.Equal(-750, Find("holder").transform.localPosition.x);
        Run("drag 100 1");
        Assert.Equal(0, Find("holder").transform.localPosition.x);
    }

    [Fact]
    public void LoadingShowsTheModeAndLoadsALocation()
    {
        // Mode 2 shows t2 only. After 0.1 s the bar is partly filled and the text is the truncated
        // percent (0.456 → "45 %"). By 0.4 s one of the two locations has loaded.
        Run("set ModeSelection.modeselected 2", "open Loading", "wait 0.1");
        Assert.True(Shown("t2"));
        Assert.False(Shown("t1"));
        float fill = Find("loadingbar").GetComponent<Image>().fillAmount;
        Assert.InRange(fill, 0.1f, 0.8f);
        Assert.Equal((int)(fill * 100) + " %", Label("loadingtext"));
        Run("wait 0.3");
        Assert.Contains(Scene, new[] { "Location_1", "Location_2" });
    }

    [Theory]
    [InlineData(1, "Mode1")]
    [InlineData(3, "Mode3")]
    public void LoadingLevelIsOneUntilTheModeIsSaved(int mode, string key)
    {
        // Until ModeN is saved, level is always 1. Afterwards, 30 opens must stay within 1 to 15
        // and give more than one value, which a random pick would almost surely do.
        Run("set ModeSelection.modeselected " + mode, "open Loading");
        Assert.True(Shown("t" + mode));
        Assert.Equal(1, ModeSelection.level);
        PlayerPrefs.SetInt(key, 1);
        HashSet<int> levels = new HashSet<int>();
        for (int i = 0; i < 30; i++)
        {
            Run("open Loading");
            levels.Add(ModeSelection.level);
        }
        Assert.All(levels, level => Assert.InRange(level, 1, 15));
        Assert.True(levels.Count > 1);
    }

    [Theory]
    [InlineData("dummyfailtext")]
    [InlineData("dummyfailtext_Naperville")]
    public void FailTextShowsOneOfItsLines(string script)
    {
        Run("open " + script);
        // Reads the public failtext array by reflection from whichever script was opened, and the
        // shown line must be one of its entries.
        Assert.Contains(Label("_failtextobj"), (string[])Host.script.GetType().GetField("failtext").GetValue(Host.script));
    }
}
