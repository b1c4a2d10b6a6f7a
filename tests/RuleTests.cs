/*
 * Each test starts the game fresh with Start, drives it with scripted Run commands such as tap,
 * wait and hit, and sometimes sets fields directly before checking speed, ads, challenge rewards,
 * chunk order or saved PlayerPrefs values. Crash ends a run so the game-over branches can be
 * checked.
 */
using System.Linq;
using UnityEngine;
using VacuumShaders.CurvedWorld;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void SpeedStopsRisingAtTheFirstStepPastEighty()
    {
        Start();
        Run("tap UIController.nextFromMainMenu");
        // Starting at 77, the 7.1 second wait brings speed to 81, and a second wait of the same
        // length leaves it at 81.
        Game.speed = 77f;
        Run("wait 7.1");
        Assert.Equal(81f, Game.speed);
        Run("wait 7.1");
        Assert.Equal(81f, Game.speed);
    }

    [Theory]
    [InlineData(1, false, false)]
    [InlineData(2, false, true)]
    [InlineData(3, true, false)]
    [InlineData(10, false, true)]
    public void GameOverShowsAnAdEveryThirdTimeAndRateUsOnTheSecondAndTenth(int gameOver, bool ad, bool rateUs)
    {
        Start();
        // The counter is preset to one less than the game-over number under test. With 3 it starts
        // at 2, and that case expects only the interstitial.
        UIController.counter = gameOver - 1;
        Run("tap UIController.nextFromMainMenu");
        Crash();

        Assert.Equal(ad, Printed.Contains("Ads: interstitial shown"));
        Assert.Equal(rateUs, Printed.Contains("Ads: rate-us pop-up shown"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void GameOverOffersTheChallengeRestartOnlyAfterAChallengeRun(bool challenge)
    {
        Start();
        // The plain run issues look in place of choosing a challenge, then starts from the main
        // menu.
        Run(challenge ? "tap GameManager.Challenge 1" : "look", challenge ? "tap GameManager.OnChallengePlay" : "tap UIController.nextFromMainMenu");
        Crash();

        Assert.Equal(challenge, Ui.ChallengeRestartButton.activeSelf);
        Assert.Equal(!challenge, Ui.SimpleRestartButton.activeSelf);
        // chID reads 0 after the crash whether or not a challenge was played.
        Assert.Equal(0, PlayerPrefs.GetInt("chID"));
        if (challenge)
        {
            Run("tap UIController.Challengerestart");
            Assert.True(Ui.ChallengePanel.activeSelf);
            Assert.False(Ui.MenuPanel.activeSelf);
        }
    }

    [Theory]
    [InlineData(50, 7)]
    [InlineData(51, 0)]
    public void ScoreChallengePaysOnlyAtItsExactScoreAndOnlyOnce(int score, int gems)
    {
        Start();
        Run("tap GameManager.Challenge 1", "tap GameManager.OnChallengePlay");
        // Two zones passed within one physics step skip a score.
        Game.scoreValue = score;
        // After 0.1 seconds a score of exactly 50 pays 7 gems, while 51 pays nothing. The later
        // wait checks that the 7 is not paid twice.
        Run("wait 0.1");
        Assert.Equal(gems, PlayerPrefs.GetInt("GemsStore"));
        Assert.Equal(gems > 0, Game.ChallengeCompletePanel.activeSelf);
        Run("wait 1");
        Assert.Equal(gems, PlayerPrefs.GetInt("GemsStore"));
    }

    [Fact]
    public void LastChallengeNeedsBothItsScoreAndItsTime()
    {
        Start();
        // After 300.1 seconds the challenge is still not complete until the score reaches 100, and
        // then it pays 50 gems.
        Run("tap GameManager.Challenge 10", "tap GameManager.OnChallengePlay", "wait 300.1");
        Assert.False(Game.ChallengeCompletePanel.activeSelf);
        Game.scoreValue = 100;
        Run("wait 0.1");
        Assert.True(Game.ChallengeCompletePanel.activeSelf);
        Assert.Equal(50, PlayerPrefs.GetInt("GemsStore"));
    }

    [Fact]
    public void ChallengeWonDuringABoostEndsTheBoost()
    {
        Start();
        Run("tap GameManager.Challenge 1", "tap GameManager.OnChallengePlay", "hit Booster");
        Game.scoreValue = 50;
        Run("wait 0.1");

        // The win stops the boost, sets speed to 0 and disables the ball's collider, so the later
        // hurdle hit does not open game over.
        Assert.False(Cube_Controller.Boosted);
        Assert.Equal(0f, Game.speed);
        Assert.False(Ball.GetComponent<Collider>().enabled);
        Run("hit Hurdle");
        Assert.False(Ui.GameOverPanel.activeSelf);
    }

    [Fact]
    public void ChunkPrefabsCycleOneToTenThenWrapToZeroEachShowingOneProp()
    {
        Start();
        Run("tap UIController.nextFromMainMenu");
        var names = Chunks.Select(c => c.gameObject.name).ToList();
        // The engine steps one frame at a time, and a name is recorded each time lastChunk
        // changes. Every new chunk must have exactly one active prop.
        while (names.Count < 12)
        {
            GameObject last = GameManager.lastChunk;
            Engine.Step();
            if (GameManager.lastChunk != last)
            {
                names.Add(GameManager.lastChunk.name);
                Assert.Single(GameManager.lastChunk.GetComponent<RuntimeObjects>().Objects, prop => prop.activeSelf);
            }
        }

        // The first ten chunks are Chunk1 through Chunk10, then the sequence wraps to Chunk0 and
        // back to Chunk1.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 0, 1 }.Select(i => "Chunk" + i + "(Clone)"), names);
    }

    [Fact]
    public void ChallengeStorageIsMadeOnceAndStatusReadsOnlyTheSavedKey()
    {
        Start();
        JustGameData data = Game.justGameData;
        // Calling Start a second time must keep the same 10-entry storage.
        Start();
        Assert.Equal(10, data.boolTest.Length);

        // Setting ChallengeStatus directly does not change GetStatus. Status(5) saves "Done" under
        // Completed5, and GetStatus(5) then reads true.
        data.ChallengeStatus[2] = true;
        Assert.False(data.GetStatus(2));
        data.Status(5);
        Assert.True(data.GetStatus(5));
        Assert.Equal("Done", PlayerPrefs.GetString("Completed5"));
    }

    [Fact]
    public void GemsPurchasesAndChallengesSurviveASceneReload()
    {
        Start(50);
        Run("tap GameManager.TextureChanged 2", "tap GameManager.FootballChangeTextureCheck 1",
            "tap GameManager.Challenge 4", "tap GameManager.OnChallengePlay", "wait 20.1", "tap UIController.Home");

        // After returning home, the gem count reads 7, the bought items' gem markers are hidden,
        // the chosen textures stay applied, and challenge 4, at index 3, reads Completed.
        Assert.True(Ui.MenuPanel.activeSelf);
        Assert.Equal("7", Ball.Gems.text);
        Assert.False(Game.EnglandGems.activeSelf);
        Assert.False(Game.GemsArray[1].activeSelf);
        Assert.Equal("Team2", Game.listMaterials[0].mainTexture.name);
        Assert.Equal("Ball1", Ball.GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal("Completed", Game.challengeTexts[3].text);
    }
}
