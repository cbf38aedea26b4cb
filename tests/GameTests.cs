/*
 * Plays the game scene as a player would and checks the panels shown, the labels and what is
 * saved. Each test begins with Fresh, so nothing saved carries over, then drives Core by the
 * button names Scene.Run takes, by taps, waits and Steer. Panels are read by name through Showing,
 * and plug-in calls by the console text Output captures.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Play;

public class GameTests
{
    [Fact]
    public void Start_ShowsTheSavedFigures_500CrystalsAtFirst()
    {
        Fresh();
        // A first start, with nothing saved, shows 500 crystals.
        Assert.Equal("500", core.mc_StartMenu_GUI.crystal_label.text);
        SaveManager.GetInstance().SaveParamsData(3, SaveManager.SaveTypeData.GAMES);
        SaveManager.GetInstance().SaveParamsData(42, SaveManager.SaveTypeData.SCORE);
        SaveManager.GetInstance().SaveParamsData(7, SaveManager.SaveTypeData.CRYSTAL);
        Scene.Load();
        Assert.Equal("Games played: 3", core.mc_StartMenu_GUI.games_played_label.text);
        Assert.Equal("Best score: 42", core.mc_StartMenu_GUI.best_touch_score_label.text);
        Assert.Equal("7", core.mc_StartMenu_GUI.crystal_label.text);

        // The saves come in after Core has started: the figures load once they do.
        typeof(SaveManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // With no SaveManager instance, Core's load can only show the value saved next once the
        // new SaveManager exists and frames pass.
        typeof(Core).GetMethod("LoadParamsData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(core, null);
        PlayerPrefs.SetInt("CRYSTAL", 9);
        new GameObject("Save").AddComponent<SaveManager>();
        Frames(0.1f);
        Assert.Equal("9", core.mc_StartMenu_GUI.crystal_label.text);
    }

    [Fact]
    public void Play_TapTurnsAndScores_PathMovesOn_CrystalCollected()
    {
        Fresh();
        // HideStartMenu sets the ball rolling RIGHT, along +x; the tap turns it LEFT, along +z,
        // and scores 1.
        Scene.Run("Core.HideStartMenu");
        Assert.Equal("Game_GUI", Showing());
        Assert.Equal("Score: 0", core.mc_Game_GUI.touch_score_label.text);
        Scene.Run("tap");
        Assert.Equal(UserMotor.DirectMotionType.LEFT, ball.currentMotion);
        Assert.Equal("Score: 1", core.mc_Game_GUI.touch_score_label.text);

        // After 15 seconds on the second path the ball keeps its height of 0.86, so it never fell.
        Steer(15f, true);
        Vector3 pos = ball.transform.position;
        Assert.Equal(0.86f, pos.y, 3);
        Assert.True(pos.x + pos.z > 20f);
        // ReachCube pairs ElementExhaust with AddLevelElement(1), so the counts stay at 31 and 30.
        Assert.Equal(31, level.listLevelElementsInWork.Count);
        Assert.Equal(30, level.listLevelElementsInWork2.Count);
        Vector3 oldest = level.listLevelElementsInWork[0].pos;
        // Cubes are 0.79 apart, so the oldest lying within 2 units behind means at most two or
        // three cubes remain behind.
        Assert.True(oldest.x + oldest.z > pos.x + pos.z - 2f);

        RaycastHit ahead;
        // The third cube of the second path, found from one unit above it, gets its first crystal
        // switched on.
        Physics.Raycast(level.listLevelElementsInWork2[2].pos + new Vector3(0f, 1f, 0f), Vector3.down, out ahead);
        GameObject cristal = ahead.collider.GetComponent<CubeInfo>().bonus_cristals[0];
        cristal.SetActive(true);
        int crystals = core.crystals;
        Steer(1.2f, true);
        Assert.False(cristal.activeSelf);
        Assert.True(core.crystals > crystals);
    }

    [Fact]
    public void Progress_BonusAt100_SkinAt150_ColourChangesAndSettles()
    {
        Fresh();
        Scene.Run("Core.HideStartMenu");
        // 99 plus a tap is 100, a multiple of 100, so the path recolours and crystals go from 500
        // to 510.
        core.touch_scores = 99;
        Scene.Run("tap");
        Assert.Equal(510, core.crystals);
        Assert.Equal("Game_GUI TitlePopController", Showing());
        Assert.Equal("Progress 100 scores!", core.mc_Message_GUI.title.text);

        core.touch_scores = 149;
        Scene.Run("tap");
        Assert.Equal("Skin opened!", core.mc_Message_GUI.reward.text);
        Assert.False(core.mc_Shop_GUI.skin_locks[22].activeSelf);

        // After 15 seconds the recolouring is done: the oldest top has a random colour, and one
        // set by hand stays.
        Frames(15f);
        Color top = level.listLevelElementsInWork[0].spr_top.color;
        Assert.Contains(level.listRandomColors, c => c == top);
        level.listLevelElementsInWork[1].spr_top.color = Color.white;
        Frames(0.1f);
        Assert.True(level.listLevelElementsInWork[1].spr_top.color == Color.white);

        // Skin 22's saved flag keeps it open after a reload; skin 24 stays locked.
        Scene.Load();
        Assert.False(core.mc_Shop_GUI.skin_locks[22].activeSelf);
        Assert.True(core.mc_Shop_GUI.skin_locks[24].activeSelf);
    }

    [Fact]
    public void Fall_OffersContinueAtItsCost_PaysAndRollsOnAlongThePath()
    {
        Fresh();
        Scene.Run("Core.HideStartMenu");
        // Steered for 5 seconds, then left alone for 6, the ball falls; the offer costs
        // touch_scores / 20, so 60 gives 3.
        Steer(5f);
        core.touch_scores = 60;
        Frames(6f);
        Assert.Equal("Game_GUI Keepgame_GUI", Showing());
        Assert.Equal("3", core.mc_Keepgame_GUI.cristal_count.text);
        Assert.Equal(UserMotor.DirectMotionType.STOP, ball.currentMotion);

        // Paying takes 3 of 500 crystals, and the ball restarts on the last cube's centre, turned
        // the other way, and rolls on.
        Scene.Run("Core.ContinueGame");
        Assert.Equal(497, core.crystals);
        Assert.Equal("Game_GUI", Showing());
        Vector3 from = ball.transform.position;
        Frames(0.4f);
        Vector3 moved = ball.transform.position - from;
        Assert.Equal(0.86f, ball.transform.position.y, 3);
        Assert.True(moved.x + moved.z > 0.7f);
    }

    [Fact]
    public void GameOver_ShowsScoreAndBest_SavesFigures_AdsAtThirdThenEveryFourth()
    {
        Fresh();
        // Round one taps from 6 to 7, the rest from 0 to 1, so the best stays 7.
        bool[] ads = new bool[7];
        for (int i = 0; i < 7; i++)
        {
            Scene.Run("Core.HideStartMenu");
            core.touch_scores = i == 0 ? 6 : 0;
            Scene.Run("tap");
            // Ads show on rounds three and seven, caught by their printed line.
            ads[i] = Output(() => Scene.Run("Core.GameOver 0")).Contains("Interstitial");
            Assert.Equal("GameOver_GUI", Showing());
            Assert.Equal(i == 0 ? "7" : "1", core.mc_GameOver_GUI.curr_touch_score_label.text);
            Assert.Equal("7", core.mc_GameOver_GUI.best_touch_score_label.text);
            Scene.Run("Core.RetryGame");
        }
        Assert.Equal(new[] { false, false, true, false, false, false, true }, ads);

        Scene.Load();
        Assert.Equal("Games played: 7", core.mc_StartMenu_GUI.games_played_label.text);
        Assert.Equal("Best score: 7", core.mc_StartMenu_GUI.best_touch_score_label.text);

        // With Ads saved as 1, three more game overs print no interstitial.
        PlayerPrefs.SetInt("Ads", 1);
        string printed = "";
        for (int i = 0; i < 3; i++)
        {
            printed += Output(() => Scene.Run("Core.GameOver 0"));
        }
        Assert.DoesNotContain("Interstitial", printed);
    }

    [Fact]
    public void Retry_BringsBackStartMenu_NewLevel_BallAndCamera_ThenPlaysAgain()
    {
        Fresh();
        Vector3 camera = Camera.main.transform.position;
        Scene.Run("Core.HideStartMenu");
        Steer(5f);
        Frames(6f);
        Scene.Run("Core.GameOver 0");
        // Retry rebuilds the level from the start element and puts the ball at (0.5, 0.86, 0.5)
        // and the camera where it began.
        Scene.Run("Core.RetryGame");
        Assert.Equal("StartMenu_GUI", Showing());
        Assert.Equal("Games played: 1", core.mc_StartMenu_GUI.games_played_label.text);
        Assert.Same(level.start_element, level.listLevelElementsInWork[0]);
        Assert.True(level.start_element.gameObject.activeSelf);
        Assert.Equal(31, level.listLevelElementsInWork.Count);
        Assert.Equal(30, level.listLevelElementsInWork2.Count);
        Assert.True(ball.transform.position == new Vector3(0.5f, 0.86f, 0.5f));
        Assert.True(Camera.main.transform.position == camera);

        Scene.Run("Core.HideStartMenu");
        Steer(5f);
        Assert.Equal(0.86f, ball.transform.position.y, 3);
    }

    [Fact]
    public void Level_StepsOf079_FallenCubesReused_CrystalKindFollowsScore()
    {
        Fresh();
        // Both paths, the first past its start element, step 0.79 along x or z from the corner
        // (1.6, 0, 1.6).
        foreach (var path in new[] { level.listLevelElementsInWork.Skip(1), level.listLevelElementsInWork2 })
        {
            Vector3 last = new Vector3(1.6f, 0f, 1.6f);
            foreach (CubeInfo cube in path)
            {
                Assert.True(cube.pos - last == new Vector3(0.79f, 0f, 0f) || cube.pos - last == new Vector3(0f, 0f, 0.79f));
                last = cube.pos;
            }
        }

        CubeInfo oldest = level.listLevelElementsInWork2[0];
        // After falling, the second path's oldest cube waits in the buffer and the start element
        // is hidden; AddLevelElement(1) reuses it as the first path's newest.
        level.ElementExhaust();
        Frames(1f);
        Assert.Contains(oldest, level.listBufferElements);
        Assert.False(level.start_element.gameObject.activeSelf);
        level.AddLevelElement(1);
        Assert.Same(oldest, level.listLevelElementsInWork[^1]);

        CubeInfo kind = level.listLevelElementsInWork[1];
        // The active crystal's index is score / 100 by integer division: 150 gives 1, 450 gives 4,
        // and 0 shows none.
        foreach (int score in new[] { 0, 150, 450 })
        {
            core.touch_scores = score;
            level.InitCristal(kind);
            Assert.Equal(score == 0 ? -1 : score / 100, kind.bonus_cristals.FindIndex(c => c.activeSelf));
            level.DisableCristals(kind);
        }
    }

    [Fact]
    public void Menus_ShopAndCrystalPanel_GoBackWhereTheyCameFrom()
    {
        Fresh();
        // The shop and the crystal panel each close back to the start menu.
        Scene.Run("Core.OpenShop");
        Assert.Equal("Shop_GUI", Showing());
        Scene.Run("Core.CloseShop");
        Scene.Run("Core.OpenCristalPanel");
        Assert.Equal("Cristal_panel", Showing());
        Scene.Run("Core.CloseCristalPanel");
        Assert.Equal("StartMenu_GUI", Showing());

        Scene.Run("Core.HideStartMenu");
        core.touch_scores = 60;
        Frames(6f);
        Scene.Run("Core.OpenCristalPanel");
        Assert.Equal("Game_GUI Cristal_panel", Showing());
        Scene.Run("Core.CloseCristalPanel");
        Assert.Equal("Game_GUI Keepgame_GUI", Showing());
        // With 2 crystals, 1 short of the price, continuing opens the crystal panel, which closes
        // back to the unchanged offer of 3.
        core.crystals = 2;
        Scene.Run("Core.ContinueGame");
        Assert.Equal("Game_GUI Cristal_panel", Showing());
        Scene.Run("Core.CloseCristalPanel");
        Assert.Equal("Game_GUI Keepgame_GUI", Showing());
        Assert.Equal("3", core.mc_Keepgame_GUI.cristal_count.text);
    }

    [Fact]
    public void OutsideCalls_ShareLikeMoreGames_PurchasesLeftUnpaid()
    {
        Fresh();
        core.best_touch_scores = 12;
        string printed = Output(() =>
        {
            foreach (string button in new[] { "Core.SocialShare_btn", "Core.Like_btn", "Core.MoreGame_btn", "Core.RemoveAd_btn", "Cristal_panel.BuyCristal crystals_100" })
            {
                Scene.Run(button);
            }
        });
        // Sharing carries the best score of 12; liking opens the game's store page, more games a
        // store search.
        Assert.Contains("My best score / My record score in 'Zig Zag Glow' 12 https://play.google.com", printed);
        Assert.Contains("OpenURL: market://details?id=com.DalreVia.ZigZagGlow", printed);
        Assert.Contains("OpenURL: market://search", printed);
        Assert.Contains("remove_ad: not paid", printed);
        Assert.Contains("crystals_100: not paid", printed);
        // Neither purchase pays, so crystals stay 500 and Ads stays 0.
        Assert.Equal(500, core.crystals);
        Assert.Equal(0, PlayerPrefs.GetInt("Ads", 0));

        CultureInfo culture = CultureInfo.CurrentUICulture;
        // A Russian UI culture gives Russian share text; the former culture is restored before the
        // assert.
        CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
        printed = Output(() => Scene.Run("Core.SocialShare_btn"));
        CultureInfo.CurrentUICulture = culture;
        Assert.Contains("Мой рекорд / Мой рекорд в 'Zig Zag Glow' 12", printed);
    }

    [Fact]
    public void ScreenPlacement_PutsAnObjectAtEachAnchor()
    {
        Fresh();
        GameObject placed = new GameObject("Placed");
        placed.transform.position = new Vector3(0f, 0f, 3f);
        // Column is anchor % 3 and row anchor / 3, so LowerRight (8) must land at x 710, y 20; the
        // depth stays 3.
        foreach (ScreenPosition anchor in Enum.GetValues<ScreenPosition>())
        {
            placed.ScreenPlacement(anchor, new Vector2(10f, 20f));
            Vector3 screen = Camera.main.WorldToScreenPoint(placed.transform.position);
            Assert.Equal(new[] { 10f, 370f, 710f }[(int)anchor % 3], screen.x, 2);
            Assert.Equal(new[] { 1260f, 620f, 20f }[(int)anchor / 3], screen.y, 2);
            Assert.Equal(3f, placed.transform.position.z, 3);
        }
    }

    [Fact]
    public void Effects_ScaleToScreen_FadeAlongCurve_ButtonPress_FinishedParticlesRemoved()
    {
        Fresh();
        XScaleModifayer scaler = UnityEngine.Object.FindObjectsOfType<XScaleModifayer>()[0];
        // The scaler fits its object to the screen's width, even with scaleDownOnly and a 200 cap.
        Assert.Equal(Screen.width, PreviewScreenUtil.getObjectBounds(scaler.gameObject).width, 1);
        scaler.scaleDownOnly = true;
        scaler.XMaxSize = 200f;
        scaler.Calculate();
        Assert.Equal(Screen.width, PreviewScreenUtil.getObjectBounds(scaler.gameObject).width, 1);

        // The message starts transparent, is fully shown after 1 second and gone again 2 seconds
        // later.
        CanvasGroup message = core.mc_Message_GUI.GetComponent<CanvasGroup>();
        core.mc_Message_GUI.gameObject.SetActive(true);
        Assert.Equal(0f, message.alpha);
        Frames(1f);
        Assert.Equal(1f, message.alpha);
        Frames(2f);
        Assert.Equal(0f, message.alpha);

        ButtonSize button = UnityEngine.Object.FindObjectsOfType<ButtonSize>()[0];
        // A press shrinks the button to 0.9, release restores 1.
        button.OnPointerDown(null);
        Assert.Equal(0.9f, button.transform.localScale.x);
        button.OnPointerUp(null);
        Assert.Equal(1f, button.transform.localScale.x);

        // A 0.5-second effect still exists after 0.3 seconds and is removed by 0.8.
        GameObject effect = new GameObject("Effect");
        effect.AddComponent<ParticleSystem>().duration = 0.5f;
        effect.AddComponent<DestroyOnFinish>();
        Frames(0.3f);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<DestroyOnFinish>());
        Frames(0.5f);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<DestroyOnFinish>());
    }
}
