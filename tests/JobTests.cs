/*
 * Drives the game through Host command lines ("tap Class.Method args", "wait seconds", "pass",
 * "hit Tag", "drag x") and checks the scene objects, PlayerPrefs values and printed lines that
 * follow. A test seeds PlayerPrefs when it needs to, then calls Start, which can store a gem count
 * before Host.Start runs. Most tests then tap nextFromMainMenu to begin a run. Objects are reached
 * through GameTest's Game, Ball, Ui and Chunks accessors, and private fields through reflection.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Utility;
using VacuumShaders.CurvedWorld;
using Xunit;

/// <summary>One test for each job of the game, driven as the start drives it.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartLaysTheTrackAndRestoresTheSavedState()
    {
        // These keys are written before Start so that the game finds them while it builds the
        // scene. Start(40) then adds the 40 saved gems.
        PlayerPrefs.SetInt("highScoreValue", 12);
        PlayerPrefs.SetInt("England", 1);
        PlayerPrefs.SetInt("id", 2);
        PlayerPrefs.SetInt("Floor1", 1);
        PlayerPrefs.SetInt("Floorid", 1);
        PlayerPrefs.SetInt("Ball1", 1);
        PlayerPrefs.SetInt("TextureKey", 1);
        PlayerPrefs.SetString("Completed3", "Done");
        Start(40);

        // Five chunks are expected along negative x, 50 units apart, with the first at the origin.
        Assert.Equal(new[] { 0f, -50f, -100f, -150f, -200f }, Chunks.Select(c => c.transform.position.x));
        Assert.Equal("12", Game.HighScoreText.text);
        Assert.Equal("40", Ball.Gems.text);
        // The saved id 2 is expected to pick the Team2 texture for the first material. Floorid 1
        // is expected to pick Floor1 and the Background1 material, and TextureKey 1 the Ball1
        // texture.
        Assert.Equal("Team2", Game.listMaterials[0].mainTexture.name);
        Assert.Equal("Floor1", Game.listMaterials[2].mainTexture.name);
        Assert.Equal("Background1", Game.rend.material.name);
        Assert.Equal("Ball1", Ball.GetComponent<Renderer>().material.mainTexture.name);
        // With England, Floor1 and Ball1 saved as 1, their gem price markers are expected hidden,
        // while the unsaved Germany marker stays shown.
        Assert.False(Game.EnglandGems.activeSelf);
        Assert.False(Game.FloorGems.activeSelf);
        Assert.False(Game.GemsArray[1].activeSelf);
        Assert.True(Game.GermanyGems.activeSelf);
        // Completed3 set to Done is expected to turn the fourth challenge text, at index 3, into
        // Completed, while the first stays empty.
        Assert.Equal("Completed", Game.challengeTexts[3].text);
        Assert.Equal(string.Empty, Game.challengeTexts[0].text);
        Assert.True(Ui.MenuPanel.activeSelf);
        Assert.Equal(0f, Game.speed);
    }

    [Fact]
    public void PlayFromTheMenu()
    {
        Start();
        // Leaving the menu is expected to set the run speed to 45, show the trail and the curving
        // object, and enable dragging on the ball.
        Run("tap UIController.nextFromMainMenu");

        Assert.False(Ui.MenuPanel.activeSelf);
        Assert.True(Ball.Trail.activeSelf);
        Assert.True(Ui.Curving.activeSelf);
        Assert.True(Ball.GetComponent<TicketDragHandler>().MouseDrag);
        Assert.Equal(45f, Game.speed);
    }

    [Fact]
    public void TrackScrollsAndRecyclesItsChunks()
    {
        Start();
        Run("tap UIController.nextFromMainMenu");
        MoveElement_Chunk first = Chunks[0];
        float x = first.transform.position.x;
        // At speed 45, half a second is expected to move the first chunk 45 × 0.5 = 22.5 units
        // along +x.
        Run("wait 0.5");
        Assert.Equal(x + 22.5f, first.transform.position.x, 0.01f);

        GameObject last = GameManager.lastChunk;
        // Steps single frames until lastChunk changes; the loop has no limit, so it only ends once
        // a new last chunk is set.
        while (GameManager.lastChunk == last)
        {
            Engine.Step();
        }
        // The first chunk is then expected to be destroyed, so it converts to false. The count
        // stays five, the new last chunk sits 50 units beyond the old one, and exactly one of its
        // props is active.
        Assert.False(first);
        Assert.Equal(5, Chunks.Length);
        Assert.Equal(last.transform.position.x - 50f, GameManager.lastChunk.transform.position.x, 0.001f);
        Assert.Single(GameManager.lastChunk.GetComponent<RuntimeObjects>().Objects, prop => prop.activeSelf);
    }

    [Fact]
    public void SpeedRisesEverySevenSeconds()
    {
        Start();
        // Speed is expected to rise by 4 every seven seconds. It is still 45 at 6.9 s and 49 at
        // 7.1 s. By 30.1 s the steps at 7, 14, 21 and 28 s give 45 + 4 × 4 = 61.
        Run("tap UIController.nextFromMainMenu", "wait 6.9");
        Assert.Equal(45f, Game.speed);
        Run("wait 0.2");
        Assert.Equal(49f, Game.speed);
        Run("wait 23");
        Assert.Equal(61f, Game.speed);
    }

    [Fact]
    public void DraggingSteersTheBallAcrossTheTrackWithinItsEdges()
    {
        Start();
        // A drag before the run starts is expected to leave the ball at z 0.
        Run("drag 640");
        Assert.Equal(0f, Ball.transform.localPosition.z);

        Run("tap UIController.nextFromMainMenu", "drag 640");
        // Once the run starts, x 640 is expected to give z 1, x 0 to give -0.556, and x 2000 to
        // stop at 1.3. Only the first of these is compared to three decimals; the other two must
        // match exactly.
        Assert.Equal(1f, Ball.transform.localPosition.z, 0.001f);
        Run("drag 0");
        Assert.Equal(-0.556f, Ball.transform.localPosition.z);
        Run("drag 2000");
        Assert.Equal(1.3f, Ball.transform.localPosition.z);
    }

    [Fact]
    public void TenScoringZonesGiveAGemAndAPopUp()
    {
        Start();
        Run("tap UIController.nextFromMainMenu");
        GameObject[] popUps = { Ball.Amazing, Ball.Great, Ball.Awesome, Ball.Super, Ball.Brilliant, Ball.bamboozled,
            Ball.groovy, Ball.yourock, Ball.wowzers, Ball.Stunning, Ball.lit, Ball.Spunky };
        // Each pass is expected to add one to the score. After ten passes one gem is saved and
        // shown on all four gem labels.
        for (int i = 1; i <= 10; i++)
        {
            Run("pass");
            Assert.Equal(i, Game.scoreValue);
        }

        Assert.Equal(1, PlayerPrefs.GetInt("GemsStore"));
        Assert.All(GemLabels, label => Assert.Equal("1", label));
        // Exactly one of the twelve pop-ups is expected to be showing, and every one is hidden
        // again within 0.6 s.
        Assert.Single(popUps, p => p.activeSelf);
        Run("wait 0.6");
        Assert.DoesNotContain(popUps, p => p.activeSelf);
    }

    [Fact]
    public void BoosterSpeedsUpForFiveSeconds()
    {
        Start();
        // A booster is expected to raise the speed from 45 to 65, put the second default material
        // on the ball, and hide the trail.
        Run("tap UIController.nextFromMainMenu", "hit Booster");
        Assert.Equal(65f, Game.speed);
        Assert.Same(Ball.footballDefault[1], Ball.GetComponent<Renderer>().material);
        Assert.False(Ball.Trail.activeSelf);

        // After a second booster a second later, the camera's field of view is expected above 67
        // and the ball's own Speed at 45. Five more seconds are expected to restore the speed, the
        // first material and the trail, and to clear the static Boosted flag.
        Run("wait 1", "hit Booster");
        Assert.True(Camera.main.fieldOfView > 67f);
        Assert.Equal(45f, Ball.Speed);
        Run("wait 5");
        Assert.Equal(45f, Game.speed);
        Assert.Same(Ball.footballDefault[0], Ball.GetComponent<Renderer>().material);
        Assert.True(Ball.Trail.activeSelf);
        Assert.False(Cube_Controller.Boosted);
    }

    [Fact]
    public void BoostedBallSmashesAHurdle()
    {
        Start();
        Run("tap UIController.nextFromMainMenu", "hit Booster");
        // Hurdles are counted before and after the hit, so the boosted hit is seen to remove
        // exactly one. It also scores one, leaves a single Plus2Destroy that is gone within 0.8 s,
        // and prints a 50 ms vibration through the Vibration stub.
        int hurdles = Hurdles();
        Run("hit Hurdle");

        Assert.Equal(hurdles - 1, Hurdles());
        Assert.Equal(1, Game.scoreValue);
        Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(Plus2Destroy)));
        Assert.Contains("Vibration: 50 ms", Printed);
        Run("wait 0.8");
        Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(Plus2Destroy)));
    }

    /// <summary>
    /// Counts the colliders tagged Hurdle among those that FindObjectsOfType returns.
    /// </summary>
    static int Hurdles() => UnityEngine.Object.FindObjectsOfType(typeof(Collider)).Count(c => ((Collider)c).gameObject.tag == "Hurdle");

    [Fact]
    public void UnboostedHurdleEndsTheRun()
    {
        Start();
        // Three passes give a score of 3. The unboosted hit is expected to stop the track, save 3
        // as the high score, print the leaderboard post and enable the camera's SmoothFollow.
        Run("tap UIController.nextFromMainMenu", "pass", "pass", "pass", "hit Hurdle");
        Assert.Equal(0f, Game.speed);
        Assert.Equal(3, PlayerPrefs.GetInt("highScoreValue"));
        Assert.Contains("Leaderboard: score 3 posted", Printed);
        Assert.True(Camera.main.GetComponent<SmoothFollow>().enabled);

        // Two seconds after the hit, the fader alpha is expected between 0.35 and 0.4, with the
        // game-over panel and restart button shown. The time scale is still 1 at 6.4 s and 0 by
        // 6.6 s.
        Run("wait 2");
        Assert.InRange(ScreenFaderSB.SF_Instance.FaderImage.color.a, 0.35f, 0.4f);
        Assert.True(Ui.GameOverPanel.activeSelf);
        Assert.True(Ui.SimpleRestartButton.activeSelf);
        Run("wait 4.4");
        Assert.Equal(1f, Time.timeScale);
        Run("wait 0.2");
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void RestartStartsANewRun()
    {
        Start();
        Run("tap UIController.nextFromMainMenu");
        // Crash waits 2 s and five more follow, so Restart comes 7 s after the hit, after the time
        // scale has dropped to 0 in the unboosted-hurdle test. Restart is expected to bring it
        // back to 1, with speed 45 and the menu hidden.
        Crash();
        Run("wait 5", "tap UIController.Restart");

        Assert.False(Ui.MenuPanel.activeSelf);
        Assert.Equal(45f, Game.speed);
        Assert.Equal(1f, Time.timeScale);
        Run("wait 0.3");
        // Within 0.3 s the static isRestart flag is expected to be clear and the in-game score
        // shown.
        Assert.False(UIController.isRestart);
        Assert.True(Ui.GameScore.activeSelf);
    }

    [Fact]
    public void HomeGoesBackToTheMenu()
    {
        Start();
        Run("tap UIController.nextFromMainMenu");
        Crash();
        // The controller is kept so that Home can be seen to rebuild the scene: a different
        // UIController, the menu open, the game-over panel shut and the track stopped.
        UIController before = Ui;
        Run("tap UIController.Home");

        Assert.NotSame(before, Ui);
        Assert.True(Ui.MenuPanel.activeSelf);
        Assert.False(Ui.GameOverPanel.activeSelf);
        Assert.Equal(0f, Game.speed);
    }

    [Fact]
    public void SurvivalChallengePaysItsGemsAtItsTime()
    {
        Start();
        // Challenge 4 is expected to be the 20-second survival challenge. Its panel stays shut at
        // 19.9 s and opens by 20.1 s, paying 7 gems and setting chID back to 0.
        Run("tap GameManager.Challenge 4");
        Assert.Equal("Survive 20 seconds.", Game.ChallengeText.text);
        Run("tap GameManager.OnChallengePlay", "wait 19.9");
        Assert.False(Game.ChallengeCompletePanel.activeSelf);

        Run("wait 0.2");
        Assert.True(Game.ChallengeCompletePanel.activeSelf);
        Assert.Equal(7, PlayerPrefs.GetInt("GemsStore"));
        Assert.Equal(0, PlayerPrefs.GetInt("chID"));
        // A second Start reads the saved state again, and the fourth challenge text is expected to
        // read Completed.
        Start();
        Assert.Equal("Completed", Game.challengeTexts[3].text);
    }

    [Fact]
    public void TeamIsBoughtThenPickedForFreeAndRefusedWhenShort()
    {
        // With 35 gems saved, buying team 2 is expected to leave 0 gems, hide its price marker and
        // apply Team2.
        Start(35);
        Run("tap GameManager.TextureChanged 2");
        Assert.Equal(0, PlayerPrefs.GetInt("GemsStore"));
        Assert.False(Game.EnglandGems.activeSelf);
        Assert.Equal("Team2", Game.listMaterials[0].mainTexture.name);

        // With no gems left, picking team 0 and then team 2 again is expected to keep Team2 and
        // save id 2, so an owned team is chosen without a charge.
        Run("tap GameManager.TextureChanged 0", "tap GameManager.TextureChanged 2");
        Assert.Equal("Team2", Game.listMaterials[0].mainTexture.name);
        Assert.Equal(2, PlayerPrefs.GetInt("id"));

        // Team 6 with no gems is expected to be refused. The not-enough panel and team message
        // show, a 30 ms vibration is printed, Team2 stays on, and the Russia key stays 0.
        Run("tap GameManager.TextureChanged 6");
        Assert.True(Game.NotEnoughDiamonds.activeSelf);
        Assert.Equal("Collect more diamonds\n to unlock new teams.", Game.NotEnoughDiamondText.text);
        Assert.Contains("Vibration: 30 ms", Printed);
        Assert.Equal("Team2", Game.listMaterials[0].mainTexture.name);
        Assert.Equal(0, PlayerPrefs.GetInt("Russia"));
    }

    [Fact]
    public void RoadIsBoughtThenPickedForFreeAndRefusedWhenShort()
    {
        // With 20 gems saved, road 1 is expected to cost all of them, hide its marker, and set
        // both the Floor1 texture and Mat[1] on the renderer.
        Start(20);
        Run("tap GameManager.FloorTexture 1");
        Assert.Equal(0, PlayerPrefs.GetInt("GemsStore"));
        Assert.False(Game.FloorGems.activeSelf);
        Assert.Equal("Floor1", Game.listMaterials[2].mainTexture.name);
        Assert.Same(Game.Mat[1], Game.rend.material);

        Run("tap GameManager.FloorTexture 0", "tap GameManager.FloorTexture 1");
        Assert.Same(Game.Mat[1], Game.rend.material);
        Assert.Equal(1, PlayerPrefs.GetInt("Floorid"));

        // Road 2 with no gems is expected to be refused, with the road message and a 30 ms
        // vibration, and Mat[1] kept.
        Run("tap GameManager.FloorTexture 2");
        Assert.True(Game.NotEnoughDiamonds.activeSelf);
        Assert.Equal("Collect more diamonds\n to unlock new roads.", Game.NotEnoughDiamondText.text);
        Assert.Contains("Vibration: 30 ms", Printed);
        Assert.Same(Game.Mat[1], Game.rend.material);
    }

    [Fact]
    public void BallIsBoughtThenPickedForFreeAndRefusedWhenShort()
    {
        // With 15 gems saved, ball 1 is expected to cost all of them and save both Football1 and
        // Ball1 as 1. Picking 0 and then 1 again keeps Ball1 and saves TextureKey 1. Ball 2 is
        // refused and stays unsaved.
        Start(15);
        Run("tap GameManager.FootballChangeTextureCheck 1");
        Assert.Equal(0, PlayerPrefs.GetInt("GemsStore"));
        Assert.Equal(1, PlayerPrefs.GetInt("Football1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Ball1"));
        Assert.False(Game.GemsArray[1].activeSelf);
        Assert.Equal("Ball1", Ball.GetComponent<Renderer>().material.mainTexture.name);

        Run("tap GameManager.FootballChangeTextureCheck 0", "tap GameManager.FootballChangeTextureCheck 1");
        Assert.Equal("Ball1", Ball.GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal(1, PlayerPrefs.GetInt("TextureKey"));

        Run("tap GameManager.FootballChangeTextureCheck 2");
        Assert.True(Game.NotEnoughDiamonds.activeSelf);
        Assert.Equal("Collect more diamonds\n to unlock new balls", Game.NotEnoughDiamondText.text);
        Assert.Contains("Vibration: 30 ms", Printed);
        Assert.Equal(0, PlayerPrefs.GetInt("Ball2"));
    }

    [Fact]
    public void RewardedVideoAddsFiveGemsAndTheRewardPanelOpens()
    {
        // No wait runs between the tap and the checks. The 12 saved gems plus the video's 5 make
        // 17, on the store and on every gem label.
        Start(12);
        Run("tap GameManager.ShowRewardedVideo");
        Assert.Equal(17, PlayerPrefs.GetInt("GemsStore"));
        Assert.All(GemLabels, label => Assert.Equal("17", label));

        Run("tap UIController.RewardsPanel");
        Assert.True(Ui.RewardPanel.activeSelf);
        Assert.False(Ui.MenuPanel.activeSelf);
        Assert.Equal(0f, Game.speed);
    }

    [Fact]
    public void RemoveAdsIsAnsweredUnpaid()
    {
        Start();
        // The purchase is expected to be printed as answered unpaid. The private OnItemPurchased
        // field of AdsManager.Instance, read by reflection, must be null, and RemoveAds must not
        // be saved as "true".
        Run("tap UIController.RemoveAds");

        Assert.Contains("Billing: purchase of remove_ads asked, answered unpaid", Printed);
        Assert.Null(typeof(AdsManager).GetField("OnItemPurchased", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .GetValue(AdsManager.Instance));
        Assert.NotEqual("true", PlayerPrefs.GetString("RemoveAds"));
    }

    [Fact]
    public void MuteSilencesBothSourcesAndTheListener()
    {
        Start();
        // Mute is expected to disable both audio sources, pause the AudioListener and set its
        // volume to 0. UnMute is expected to undo all four.
        Run("tap UIController.Mute");
        Assert.False(Ui.Source.enabled);
        Assert.False(Ball.audioSource.enabled);
        Assert.True(AudioListener.pause);
        Assert.Equal(0f, AudioListener.volume);

        Run("tap UIController.UnMute");
        Assert.True(Ui.Source.enabled);
        Assert.True(Ball.audioSource.enabled);
        Assert.False(AudioListener.pause);
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void LinksAreOpened()
    {
        Start();
        Run("tap UIController.ShowPrivacyPolicy", "tap UIController.FaceBookLink");

        Assert.Contains("Open URL: https://example.com/privacy-policy", Printed);
        Assert.Contains("Open URL: https://m.facebook.com/", Printed);
    }

    [Fact]
    public void WorldBendsTowardANewTargetAndTheFogColourSteps()
    {
        Start();
        // Twelve seconds into the run, "Change path" is expected on exactly two printed lines, and
        // the private yPathValue target within -15 to 14.
        Run("tap UIController.nextFromMainMenu", "wait 12");
        var curvedWorld = UnityEngine.Object.FindObjectOfType<CurvedWorld_GlobalController>();
        int target = (int)typeof(EnvironmentHandling).GetField("yPathValue", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .GetValue(UnityEngine.Object.FindObjectOfType<EnvironmentHandling>());
        Assert.Equal(2, Printed.Split('\n').Count(line => line.Trim() == "Change path"));
        Assert.InRange(target, -15, 14);
        float bend = curvedWorld._V_CW_Y_Bend_Size_GLOBAL;
        // After 0.1 s the global Y bend is expected to equal Mathf.MoveTowards from its earlier
        // value toward the target with a step of 5 × 0.001 = 0.005, so it moves 0.005 or lands on
        // a closer target.
        Run("wait 0.1");
        Assert.Equal(Mathf.MoveTowards(bend, target, 5 * 0.001f), curvedWorld._V_CW_Y_Bend_Size_GLOBAL, 0.0001f);

        // Each ChangeColor 1 0.5 0.2 tap is expected to put 0.005 on all three channels: 0.005
        // after the first tap and 0.01 after the second. Color has no Equals of its own, so its
        // fields are compared exactly.
        Run("tap EnvironmentHandling.ChangeColor 1 0.5 0.2");
        Assert.Equal(new Color(0.005f, 0.005f, 0.005f), RenderSettings.fogColor);
        Assert.Equal(new Color(0.005f, 0.005f, 0.005f), curvedWorld._V_CW_Fog_Color_GLOBAL);
        Run("tap EnvironmentHandling.ChangeColor 1 0.5 0.2");
        Assert.Equal(new Color(0.01f, 0.01f, 0.01f), RenderSettings.fogColor);
    }

    [Fact]
    public void ScreenDimsOnACrashAndFadesOutStepByStep()
    {
        Start();
        Run("tap UIController.nextFromMainMenu");
        Crash();
        // After Crash the fader alpha lies between 0.35 and 0.4 and is expected to hold for
        // another second. Only the FadeOut tap lowers it, by at least 0.01.
        float alpha = ScreenFaderSB.SF_Instance.FaderImage.color.a;
        Assert.InRange(alpha, 0.35f, 0.4f);
        Run("wait 1");
        Assert.Equal(alpha, ScreenFaderSB.SF_Instance.FaderImage.color.a);

        Run("tap ScreenFaderSB.FadeOut");
        Assert.True(ScreenFaderSB.SF_Instance.FaderImage.color.a <= alpha - 0.01f);
    }
}
