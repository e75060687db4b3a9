/*
 * Drives the InGame host through xunit: each test loads a level built from Key=Value and move
 * lines, steps or plays it, and checks the HUD, the popups, the saved PlayerPrefs and the facebook
 * requests. The scene, the prefs and the requests are all static, so they are shared across tests.
 */
using System.Linq;
using UnityEngine;
using Facebook.Unity;
using Xunit;

// the HUD through the InGame scene, then the branches it rests on; each test on a fresh scene, one at a time
public class InGameTests
{
    static InGameHudManager hud => InGame.hud;

    public InGameTests()
    {
        // Load clears the scene but not these, so keys and requests from an earlier test would
        // leak in.
        PlayerPrefs.values.Clear();
        FB.requests.Clear();
    }

    static string[] Level(params string[] lines)
    {
        // Later lines override these because SetInt overwrites; the marks make 400 points the top
        // of the bar.
        return new[] { "CurrentLevel=1", "mark1points=100", "mark2points=200", "mark3points=400" }.Concat(lines).ToArray();
    }

    static GameObject Child(GameObject slot, string name)
    {
        return slot.transform.FindChild(name).gameObject;
    }

    [Fact]
    public void LevelStartHidesZeroGoalsAndLaysOutTheOthersAndTheMarks()
    {
        InGame.Load(Level("Moves=5", "Candy1N=2", "Candy3N=1", "Sugar2=1"));
        Assert.False(InGame.slots[1].activeSelf);
        // five hidden: odd offsets
        Assert.Equal(new float[] { 50, -60, 160 }, new[] { 0, 2, 7 }.Select(i => InGame.slots[i].GetComponent<RectTransform>().anchoredPosition.x));
        Assert.Equal(-45, InGame.slots[0].GetComponent<RectTransform>().anchoredPosition.y);
        // Each mark sits at its points over the top mark's 400, times the bar's 300 width: 100
        // gives 75 and 200 gives 150.
        Assert.Equal(new float[] { 75, 150, 300 }, new[] { hud.mark1, hud.mark2, hud.mark3 }.Select(m => m.anchoredPosition.x));
        Assert.Equal(5, hud.movesLeft);
    }

    [Fact]
    public void CandiesAndSugarsCountTowardTheirOwnGoals()
    {
        InGame.Load(Level("Moves=5", "Candy1N=2", "Candy2N=1", "Sugar1=1", "Sugar2=2"));
        // Candy pieces are zero-based, 0 for Candy1 and 1 for Candy2, while s2 is Sugar2 on slot
        // 8; Sugar1 is untouched and still shows 1.
        InGame.Step("move 10 0 1 1 s2");
        Assert.Equal("1", hud.candy1Qtd.text);
        Assert.True(hud.candy2Check.activeSelf);
        Assert.Equal("1", hud.candy7Qtd.text);
        Assert.Equal("1", hud.candy8Qtd.text);
    }

    [Fact]
    public void HudShowsPointsMovesProgressAndGoalCountOrCheck()
    {
        InGame.Load(Level("Moves=5", "Candy1N=2"));
        InGame.Step("move 100 0");
        Assert.Equal("100", hud.points.text);
        // Moves are 5 minus one; progress is 100 of the 400 top mark.
        Assert.Equal("4", hud.moves.text);
        Assert.Equal(0.25f, hud.progressBar.fillAmount);
        Assert.True(hud.candy1Qtd.gameObject.activeSelf);
        Assert.False(hud.candy1Check.activeSelf);
        // The second candy 0 meets Candy1N=2, so the count hides and the check shows.
        InGame.Step("move 0 0");
        Assert.False(hud.candy1Qtd.gameObject.activeSelf);
        Assert.True(hud.candy1Check.activeSelf);
    }

    [Fact]
    public void CompletedGoalsPlayTheOverlayUntilDisableAnimHidesIt()
    {
        InGame.Load(Level("Moves=5", "Candy1N=1"));
        InGame.Frames(1);
        Assert.False(InGame.animacao.activeSelf);
        InGame.Step("move 10 0");
        Assert.True(InGame.animacao.activeSelf);
        Assert.Equal("New Animation", InGame.animacao.GetComponent<Animator>().state);
        Assert.True(GameManager.instance.animationIsPlaying);
        // Step's second of frames plus this one make the two seconds that HideAnim waits.
        InGame.Frames(1);
        Assert.False(InGame.animacao.activeSelf);
        Assert.False(GameManager.instance.animationIsPlaying);
    }

    [Fact]
    public void LevelEndWaitsWhileTheBoardIsBusy()
    {
        InGame.Load(Level("Moves=1", "Candy1N=1"));
        GameManager.instance.isBusy = true;
        InGame.Step("move 10 0");
        InGame.Frames(20);
        Assert.False(InGame.Ended());
        GameManager.instance.isBusy = false;
        InGame.Frames(1);
        Assert.True(hud.successPopup.gameObject.activeSelf);
        Assert.False(hud.failPopup.gameObject.activeSelf);
    }

    [Fact]
    public void SuccessSavesProgressAndShowsStarsAndPoints()
    {
        InGame.Play(Level("Moves=1", "Candy1N=1", "move 250 0"));
        // 250 clears the 100 and 200 marks but not 400, so stars 1 and 2 are saved as 1 and star 3
        // as 0.
        Assert.Equal(1, PlayerPrefs.values["LastUnlockedLevel"]);
        Assert.Equal(250, PlayerPrefs.values["Level1Score"]);
        Assert.Equal(new[] { 1, 1, 0 }, new[] { 1, 2, 3 }.Select(n => PlayerPrefs.values["Level1Candy" + n]));
        var popup = hud.successPopup;
        Assert.Equal(new[] { true, true, false }, new[] { popup.star1, popup.star2, popup.star3 }.Select(s => s.activeSelf));
        Assert.Equal("250", popup.points.text);
    }

    [Fact]
    public void LowerSecondWinKeepsSavedProgress()
    {
        InGame.Play(Level("LastUnlockedLevel=3", "Level1Score=500", "Level1Candy3=1", "Moves=1", "Candy1N=1", "move 150 0"));
        Assert.Equal(3, PlayerPrefs.values["LastUnlockedLevel"]);
        Assert.Equal(500, PlayerPrefs.values["Level1Score"]);
        // A star flag stays at 1 once earned, while star 2, never earned, is written as 0; the
        // popup shows only this play's stars.
        Assert.Equal(new[] { 1, 0, 1 }, new[] { 1, 2, 3 }.Select(n => PlayerPrefs.values["Level1Candy" + n]));
        Assert.False(hud.successPopup.star2.activeSelf);
    }

    [Fact]
    public void SuccessSendsTheSumOfSavedScoresToFacebook()
    {
        // CurrentLevel=2 overrides Level's 1, and the facebook line must come before the move; 550
        // is level 1's saved 300 plus this level's 250.
        InGame.Play(Level("CurrentLevel=2", "LastUnlockedLevel=1", "Level1Score=300", "Moves=1", "Candy1N=1", "facebook", "move 250 0"));
        Assert.Equal(new[] { "POST /me/scores score=550" }, FB.requests);
    }

    [Fact]
    public void NoScoreIsSentWithoutFacebook()
    {
        InGame.Play(Level("Moves=1", "Candy1N=1", "move 250 0"));
        Assert.True(hud.successPopup.gameObject.activeSelf);
        Assert.Empty(FB.requests);
    }

    [Fact]
    public void FailScreenLaysOutTheGoalsCheckedOrFailed()
    {
        // Candy piece 3 meets Candy4N=1, but Candy1N=2 stays unmet when the only move is spent.
        InGame.Play(Level("Moves=1", "Candy1N=2", "Candy4N=1", "move 10 3"));
        Assert.False(hud.successPopup.gameObject.activeSelf);
        Assert.True(hud.failPopup.gameObject.activeSelf);
        Assert.False(InGame.failSlots[1].activeSelf);
        // six hidden: even offsets
        Assert.Equal(new float[] { 0, 110 }, new[] { 0, 3 }.Select(i => InGame.failSlots[i].GetComponent<RectTransform>().anchoredPosition.x));
        Assert.Equal(-110, InGame.failSlots[0].GetComponent<RectTransform>().anchoredPosition.y);
        // The unmet goal shows its Fail marker and the met one its Check.
        Assert.True(Child(InGame.failSlots[0], "candy1Fail").activeSelf);
        Assert.False(Child(InGame.failSlots[0], "candy1Check").activeSelf);
        Assert.True(Child(InGame.failSlots[3], "candy4Check").activeSelf);
        Assert.False(Child(InGame.failSlots[3], "candy4Fail").activeSelf);
    }
}
