/*
 * Drives the menu and the play loop through the SceneTest helpers: each test feeds Run text
 * commands such as 'send MainMenu SetSound' or 'frames 150', then asserts on which objects are
 * active, on label texts, on stored PlayerPrefs values and on script fields. MenuTests checks the
 * start-up state, the sound switch and panel changes; PlayTests checks level entry, throwing,
 * scoring, lost lives, the fail countdown, level buttons, pause and going home. Play and Miss are
 * chained within a test, so counts such as lives left follow from the misses before them.
 */
using DG.Tweening;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// With nothing stored, start-up shows 0 coins and leaves the sound off (volume 0, SoundOn
    /// image); Spinner goes through Program.Find and activeSelf because GameObject.Find skips
    /// inactive objects.
    /// </summary>
    [Fact]
    public void Start_saves_the_levels_creates_the_ad_receiver_and_fills_the_menu()
    {
        Assert.Equal(2, Get<LevelManager>("LevelManager")._allLevels.Count);
        Assert.False(Active("Level0"));
        Assert.False(Program.Find("Spinner").activeSelf);
        Assert.Same(AndroidCustomAPI.instance, Get<AndroidCustomAPI>("AndroidCustomAPI"));
        Assert.True(Active("Balls/Classic"));
        Assert.False(Active("Balls/Fire"));
        Assert.Equal("0", Label("MainMenu/Coin"));
        Assert.True(Active("SoundOn"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("no price", Label("Purchaser/heart3e1"));
    }

    /// <summary>
    /// The Sound pref, the volume and the images move together: the first call gives pref 1, volume
    /// 1 and SoundOff, the second returns to pref 0, volume 0 and SoundOn.
    /// </summary>
    [Fact]
    public void SetSound_flips_the_stored_sound_the_volume_and_the_images()
    {
        Run("send MainMenu SetSound");
        Assert.Equal(1, Pref("Sound"));
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Active("SoundOff"));
        Assert.False(Active("SoundOn"));
        Run("send MainMenu SetSound");
        Assert.Equal(0, Pref("Sound"));
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Active("SoundOn"));
    }

    [Fact]
    public void Menu_buttons_switch_the_panels()
    {
        Run("send MainMenu SettingsButton");
        Assert.True(Active("SettingsPanel"));
        Assert.False(Active("MainMenu/MainPanel"));
        Run("send MainMenu BackSettings");
        Assert.False(Active("SettingsPanel"));
        Run("send MainMenu Go_ShopButton");
        Assert.True(Active("Shop/ShopPanel"));
        Assert.False(Active("MainMenu/MainPanel"));
        // BACK from the shop hides the whole Shop object, not only its panel.
        Run("send Shop BACK");
        Assert.False(Active("Shop"));
        Assert.True(Active("MainMenu/MainPanel"));
        Run("send MainMenu Go_ShopButton", "send MainMenu BackShop");
        Assert.False(Active("Shop"));
        Run("send MainMenu SettingsButton", "send MainMenu MainButton");
        Assert.True(Active("MainMenu/MainPanel"));
    }
}

public class PlayTests : SceneTest
{
    /// <summary>
    /// Stored level 1 shows as 2 on the label, one more than the pref; after 150 frames the ball
    /// sits at its spawn point (-5, 1) with 3 lives.
    /// </summary>
    [Fact]
    public void Play_flies_the_stored_level_in_then_sets_a_fresh_ball_at_its_spawn_point()
    {
        PlayerPrefs.SetInt("level", 1);
        Run("send MainMenu PlayButton");
        Assert.False(Active("MainMenu"));
        Assert.True(Active("GameMenu/HUD"));
        Assert.True(Active("Level1"));
        Assert.False(Active("Level0"));
        Run("frames 150");
        Assert.Equal(new Vector3(-5, 1), Ball.transform.position);
        Assert.Equal(3, Ball._currentLife);
        Assert.True(Ball._active);
        Assert.Equal("2", Label("LevelLabel"));
        Assert.Equal(Pos("Heart0"), Get<GameMenu>("GameMenu").temp_pos_heart[0]);
    }

    /// <summary>
    /// Right-hand pieces start at x 15 and left-hand ones at -15, the higher ones at y 15; after 60
    /// frames the ball still waits, and by 150 the Spinner rests at (-2, 2) and the Slider's
    /// physics is back on.
    /// </summary>
    [Fact]
    public void Pieces_start_off_screen_by_side_and_height_and_the_ball_waits_until_all_settle()
    {
        Run("send MainMenu PlayButton");
        Assert.Equal(new Vector3(15, 2), Pos("Level0/Basket"));
        Assert.Equal(new Vector3(-15, 2), Pos("Spinner"));
        Assert.Equal(new Vector3(15, 15), Pos("BallSwingHolder"));
        Assert.Equal(new Vector3(-15, 15), Pos("Door"));
        Assert.True(Get<Rigidbody>("Slider").isKinematic);
        Run("frames 60");
        Assert.False(Ball._active);
        Run("frames 90");
        Assert.Equal(new Vector3(-2, 2), Pos("Spinner"));
        Assert.False(Get<Rigidbody>("Slider").isKinematic);
        Assert.True(Ball._active);
    }

    [Fact]
    public void A_swipe_throws_the_ball_once_drops_the_trigger_pieces_and_pauses_the_ball_swing()
    {
        Play();
        var swing = Program.Find("BallSwing").transform;
        // A drag from (100, 100) to (300, 250) is a (200, 150) delta and gives velocity (4, 3),
        // the same direction scaled down; the later swipe must leave that velocity untouched.
        Run("swipe 100 100 300 250");
        Assert.True(Ball._wait);
        Assert.Equal(new Vector3(4, 3), Get<Rigidbody>("Classic").velocity);
        Run("frames 1");
        // The swing's position one frame after the throw must hold through 30 more frames.
        var held = swing.localPosition;
        Assert.False(Get<Rigidbody>("Drop").isKinematic);
        Run("swipe 0 0 100 0", "frames 30");
        Assert.Equal(new Vector3(4, 3), Get<Rigidbody>("Classic").velocity);
        Assert.Equal(held, swing.localPosition);
    }

    /// <summary>
    /// The scoring ball keeps all 3 lives, so it pays 3000 coins, 5 diamonds and 1 heart, and level
    /// 0 advances to 1, shown as '1    2'; the success panel is up by frame 120, with touch back
    /// on.
    /// </summary>
    [Fact]
    public void A_ball_entering_the_basket_pays_out_and_shows_the_success_panel()
    {
        Play();
        Run("swipe 0 0 10 10", "enter Basket Classic");
        Assert.False(Active("Classic"));
        Assert.True(Active("Level0/Basket/Animated"));
        Assert.False(Active("Level0/Basket/Mesh"));
        Assert.Equal("durum1", Get<Animator>("Level0/Basket/Animated").state);
        Assert.False(Get<touch_control>("TouchPanel").enabled);
        Assert.Equal(0, Get<BallManager>("Balls")._resetTime);
        Run("frames 40");
        Assert.Equal("5", Label("DiamondText2"));
        Run("frames 80");
        Assert.True(Active("SuccesPanel"));
        Assert.Equal(3000, Pref("coin"));
        Assert.Equal(5, Pref("diamond"));
        Assert.Equal(1, Pref("heart"));
        Assert.Equal(1, Pref("level"));
        Assert.Equal("1    2", Label("LevelSuccesText"));
        Assert.Equal("3000", Label("CoinText2"));
        Assert.True(Get<touch_control>("TouchPanel").enabled);
        Assert.Contains("SDKAssist.showWin", log.ToString());
    }

    /// <summary>
    /// Pay-out is 1000 coins per life left: 1 life gives 1000, then 3 more lives bring the total to
    /// 4000; diamonds and a heart come only with 3 lives, and the label shows the second argument
    /// and one more, 4 and 5.
    /// </summary>
    [Fact]
    public void Succes_pays_1000_coins_a_life_and_a_heart_and_5_diamonds_only_with_3_lives()
    {
        var menu = Get<GameMenu>("GameMenu");
        menu.Succes(1, 4);
        Assert.Equal(1000, Pref("coin"));
        Assert.Equal(0, Pref("diamond"));
        Assert.Equal(0, Pref("heart"));
        Assert.Equal("0", Label("SuccesPanel/DiamondText"));
        menu.Succes(3, 4);
        Assert.Equal(4000, Pref("coin"));
        Assert.Equal(5, Pref("diamond"));
        Assert.Equal(1, Pref("heart"));
        Assert.Equal("4    5", Label("LevelSuccesText"));
    }

    /// <summary>
    /// Succes(2, 1) wins 2000 coins; Double adds the same 2000 again, so the stored total and the
    /// coin label read 4000.
    /// </summary>
    [Fact]
    public void Double_adds_the_coins_won_a_second_time()
    {
        Play();
        Get<GameMenu>("GameMenu").Succes(2, 1);
        Run("send GameMenu DoublePanel");
        Assert.Equal("你获得了2000 COIN", Label("DoubleText"));
        Run("send GameMenu Double");
        Assert.Equal(4000, Pref("coin"));
        Assert.Equal("4000", Label("SuccesPanel/CoinText"));
        Assert.False(Active("DoublePanel"));
    }

    /// <summary>
    /// Losing one of 3 lives leaves 2 and plays the Heart2 tween once; the Slider, knocked past x
    /// 3, is put back at (3, -2) and the ball placed at (-5, 0).
    /// </summary>
    [Fact]
    public void A_thrown_ball_that_does_not_score_costs_a_life_and_is_placed_again_on_the_reset_level()
    {
        Play();
        Run("swipe 0 0 10 10", "hit Slider Classic", "frames 60");
        Assert.True(Pos("Slider").x > 3);
        Run("frames 150");
        Assert.Equal(2, Ball._currentLife);
        Assert.True(Get<AudioSource>("Classic/FailSound").isPlaying);
        Assert.Equal(1, Get<DOTweenAnimation>("Heart2").playCount);
        Assert.Equal(new Vector3(3, -2), Pos("Slider"));
        Assert.Equal(new Vector3(-5, 0), Ball.transform.position);
        Assert.False(Ball._wait);
        Assert.True(Ball._active);
    }

    /// <summary>
    /// Three misses from level 1 empty the lives; the fail text shows 2 and the level to go back
    /// to, 1, and 7 hearts pad to 007. At 1/60 s a frame, 250 frames are about 4.2 s, taking the
    /// countdown from 5 to 1, and 60 more end it.
    /// </summary>
    [Fact]
    public void The_last_life_lost_shows_the_fail_panel_and_its_countdown_then_resume_goes_back_a_level()
    {
        PlayerPrefs.SetInt("level", 1);
        PlayerPrefs.SetInt("heart", 7);
        Play();
        Miss();
        Miss();
        Miss();
        Assert.Equal(0, Ball._currentLife);
        Assert.False(Ball._active);
        Assert.True(Active("FailPanel"));
        Assert.Equal("2    1", Label("LevelFailText"));
        Assert.Equal("007", Label("HeartValue"));
        Assert.Equal("5", Label("FailCountDown"));
        Assert.Contains("SDKAssist.showFailed", log.ToString());
        Run("frames 250");
        Assert.Equal("1", Label("FailCountDown"));
        Run("frames 60");
        Assert.True(Active("ResumePanel"));
        Assert.False(Active("FailPanel"));
        Run("send GameMenu Resume", "frames 150");
        Assert.Equal(0, Pref("level"));
        Assert.Equal("1", Label("LevelLabel"));
        Assert.Equal(3, Ball._currentLife);
    }

    /// <summary>
    /// 42 is padded to 042, while 100 already has three digits and stays as is.
    /// </summary>
    [Fact]
    public void The_fail_panel_pads_hearts_to_three_digits()
    {
        var menu = Get<GameMenu>("GameMenu");
        PlayerPrefs.SetInt("heart", 42);
        menu.FailPanel();
        Assert.Equal("042", Label("HeartValue"));
        PlayerPrefs.SetInt("heart", 100);
        menu.FailPanel();
        Assert.Equal("100", Label("HeartValue"));
    }

    /// <summary>
    /// 400 frames run well past the countdown's end, yet after StopCountDown the resume panel never
    /// shows.
    /// </summary>
    [Fact]
    public void StopCountDown_keeps_the_fail_panel_up()
    {
        Play();
        Miss();
        Miss();
        Miss();
        Run("send GameMenu StopCountDown", "frames 400");
        Assert.True(Active("FailPanel"));
        Assert.False(Active("ResumePanel"));
    }

    /// <summary>
    /// With two levels, Next from level 1 wraps to 0 and Previous at 0 stays at 0; Again after a
    /// miss restores all 3 lives.
    /// </summary>
    [Fact]
    public void Level_buttons_select_the_next_going_round_the_same_and_the_previous_not_below_0()
    {
        Play();
        Run("send GameMenu NextLevelButton", "frames 150");
        Assert.Equal(1, Pref("level"));
        Assert.Equal("2", Label("LevelLabel"));
        Assert.Equal(new Vector3(-5, 1), Ball.transform.position);
        Miss();
        Run("send GameMenu AgainLevelButton");
        Assert.Equal(3, Ball._currentLife);
        Run("send GameMenu NextLevelButton");
        Assert.Equal(0, Pref("level"));
        Assert.True(Active("Level0"));
        Run("send GameMenu PreviousLevelButton");
        Assert.Equal(0, Pref("level"));
    }

    /// <summary>
    /// Paused, 10 frames leave Time.time unchanged; after two misses only the last life is left,
    /// and Home then restores timeScale 1, steps the level back to 0 and builds a fresh
    /// GameManager.
    /// </summary>
    [Fact]
    public void Pause_stops_time_and_home_on_the_last_life_builds_the_scene_again_a_level_back()
    {
        PlayerPrefs.SetInt("level", 1);
        Play();
        Run("send GameMenu PauseButton");
        Assert.True(Active("PausePanel"));
        float time = Time.time;
        Run("frames 10");
        Assert.Equal(time, Time.time);
        Run("send GameMenu ResumeButton");
        Assert.True(Active("GameMenu/HUD"));
        Miss();
        Miss();
        Run("send GameMenu WARNING");
        Assert.True(Active("GameMenu/WarningPanel"));
        Run("send GameMenu WARNING_BACK");
        Assert.False(Active("GameMenu/WarningPanel"));
        var manager = Get<GameManager>("GameManager");
        Run("send GameMenu PauseButton", "send GameMenu Home", "frames 2");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Pref("level"));
        Assert.NotSame(manager, Get<GameManager>("GameManager"));
        Assert.True(Active("MainMenu"));
    }
}
