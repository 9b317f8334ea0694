/*
 * Drives the shop, in-app purchases and level pieces with the player's own commands on top of
 * SceneTest's fresh scene. ShopTests opens the shop in its constructor, so each fact begins on the
 * Classic skin; skins are walked with left and right and paid for with coins or diamonds held in
 * PlayerPrefs. PurchaseTests calls every Buy method by reflection, then feeds ProcessPurchase each
 * product id directly. PiecesTests advances frames and checks the positions and rotations pieces
 * reach, then runs editor menu items through the menu command.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : SceneTest
{
    public ShopTests() => Run("send MainMenu Go_ShopButton");

    [Fact]
    public void Browsing_wraps_round_both_ways_and_shows_the_price_in_coins_or_diamonds()
    {
        // Right from Classic wraps to Crystal, a diamond skin, so Price2 shows and the coin price
        // hides; left twice then passes Classic to Fire, a coin skin, so going left the order
        // Classic, Fire, Crystal closes into a ring.
        Run("send Shop right");
        Assert.Equal("Crystal", Label("Shop/Name"));
        Assert.Equal("50", Label("Price2"));
        Assert.True(Active("Price2"));
        Assert.False(Active("Shop/Price"));
        Assert.True(Active("Balls/Crystal"));
        Assert.False(Active("Balls/Classic"));
        Run("send Shop left", "send Shop left");
        Assert.Equal("Fire", Label("Shop/Name"));
        Assert.Equal("5000", Label("Shop/Price"));
        Assert.True(Active("BuyPanel"));
    }

    [Fact]
    public void Buying_with_enough_coins_or_diamonds_pays_owns_and_shows_the_skin()
    {
        // 6000 coins less Fire's 5000 leaves 1000, and 50 diamonds less Crystal's 50 leaves 0;
        // each purchase marks the skin owned and shows it, and Fire also becomes the default.
        PlayerPrefs.SetInt("coin", 6000);
        PlayerPrefs.SetInt("diamond", 50);
        Run("send Shop left", "send Shop Buy");
        Assert.Equal(1000, Pref("coin"));
        Assert.Equal(1, Pref("Ball1"));
        Assert.Equal(1, Pref("Default_Ball"));
        Assert.True(Active("Balls/Fire"));
        Assert.False(Active("BuyPanel"));
        Run("send Shop left", "send Shop Buy");
        Assert.Equal(0, Pref("diamond"));
        Assert.Equal(1, Pref("Ball2"));
        Assert.True(Active("Balls/Crystal"));
    }

    [Fact]
    public void Too_few_coins_or_diamonds_shows_the_warning_and_back_shop_returns()
    {
        // Each balance is one short of its price, so nothing is paid or owned; back_shop closes
        // the warning and reopens the shop panel.
        PlayerPrefs.SetInt("coin", 4999);
        PlayerPrefs.SetInt("diamond", 49);
        Run("send Shop left", "send Shop Buy");
        Assert.True(Active("Shop/WarningPanel"));
        Assert.False(Active("ShopPanel"));
        Assert.Equal(4999, Pref("coin"));
        Run("send Shop back_shop");
        Assert.True(Active("ShopPanel"));
        Assert.False(Active("Shop/WarningPanel"));
        Run("send Shop left", "send Shop Buy");
        Assert.True(Active("Shop/WarningPanel"));
        Assert.Equal(0, Pref("Ball2"));
    }

    [Fact]
    public void An_owned_skin_offers_itself_as_the_default_and_becomes_it()
    {
        // Owning Fire beforehand makes the shop offer the default panel instead of the buy panel;
        // choosing it writes both the saved default and the manager's active ball.
        PlayerPrefs.SetInt("Ball1", 1);
        Run("send Shop left");
        Assert.True(Active("DefaultPanel"));
        Assert.False(Active("BuyPanel"));
        Run("send Shop Default");
        Assert.Equal(1, Pref("Default_Ball"));
        Assert.Equal(1, Get<GameManager>("GameManager")._activeBall);
        Assert.False(Active("DefaultPanel"));
        Assert.True(Active("Balls/Fire"));
    }
}

public class PurchaseTests : SceneTest
{
    [Fact]
    public void Buy_buttons_reach_the_store_which_answers_unpaid_and_nothing_is_granted()
    {
        // Every public method whose name starts with Buy counts as a shop button, and there must
        // be exactly 11.
        var buttons = typeof(Purchaser).GetMethods().Where(m => m.Name.StartsWith("Buy")).ToList();
        foreach (var button in buttons) Run("send Purchaser " + button.Name);
        Assert.Equal(11, buttons.Count);
        // Each attempt must end in OnPurchaseFailed and leave PlayerPrefs empty.
        Assert.Equal(11, Regex.Matches(log.ToString(), "OnPurchaseFailed").Count);
        Assert.Empty(PlayerPrefs.All);
    }

    [Theory]
    [InlineData("money1", "coin", 100000)]
    [InlineData("money2", "coin", 250000)]
    [InlineData("money3", "coin", 500000)]
    [InlineData("diamond1", "diamond", 50)]
    [InlineData("diamond2", "diamond", 100)]
    [InlineData("diamond3", "diamond", 200)]
    [InlineData("unlock", "Ball99", 1)]
    [InlineData("removeads", "Reklam", 1)]
    [InlineData("heart1", "heart", 50)]
    [InlineData("heart2", "heart", 100)]
    [InlineData("heart3", "heart", 200)]
    [InlineData("bogus", "coin", 0)]
    public void ProcessPurchase_grants_the_product_bought(string product, string key, int granted)
    {
        // A product with only its id set is enough; ProcessPurchase answers Complete even for an
        // unknown id such as bogus, which grants nothing, and only removeads also logs
        // SDKAssist.onNoAd.
        var args = new PurchaseEventArgs(new Product { definition = new ProductDefinition { id = product } });
        Assert.Equal(PurchaseProcessingResult.Complete, Get<Purchaser>("Purchaser").ProcessPurchase(args));
        Assert.Equal(granted, Pref(key));
        Assert.Equal(product == "removeads", log.ToString().Contains("SDKAssist.onNoAd"));
    }
}

public class PiecesTests : SceneTest
{
    /// <summary>
    /// Angle in degrees between two rotations, 2 acos(|dot|): the absolute value treats q and -q as
    /// one rotation, and the clamp to 1 keeps rounding from pushing acos out of range.
    /// </summary>
    static float Angle(Quaternion a, Quaternion b) =>
        (float)(2 * Math.Acos(Math.Min(1, Math.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w))) * 180 / Math.PI);

    [Fact]
    public void Level_pieces_move_in_the_frame_loop_as_their_code_says()
    {
        Play();
        var swing = Program.Find("Swing").transform;
        var spinner = Program.Find("Spinner").transform;
        float low = 0, high = 0;
        var turned = spinner.rotation;
        for (int i = 0; i < 60; i++) Engine.Frame();
        Assert.Equal(90, Angle(turned, spinner.rotation), 0);
        // Extremes are sampled after each of 540 frames; the swing's local height must peak
        // between 1.1 and 1.2 both up and down.
        for (int i = 0; i < 540; i++, low = Math.Min(low, swing.localPosition.y), high = Math.Max(high, swing.localPosition.y)) Engine.Frame();
        Assert.InRange(high, 1.1f, 1.2f);
        Assert.InRange(low, -1.2f, -1.1f);
        // The paddle angle is recomputed from the current time as 30 times sin(2t) degrees about
        // the forward axis, and only the z component is compared.
        float paddle = Mathf.Sin(Time.time * 2) * 30;
        Assert.Equal(Quaternion.AngleAxis(paddle, Vector3.forward).z, Program.Find("Paddle").transform.localRotation.z, 4);
        // Hitting the handle starts the door turning, and hitting the slider sends it past x = 3.
        Run("hit Handle Classic", "hit Slider Classic", "frames 30");
        Assert.True(Get<dondur>("Door").basla);
        Assert.True(Program.Find("Door").transform.localRotation.z > 0);
        Assert.True(Pos("Slider").x > 3);

        // On the next level Vanish still shows after 60 frames, and is hidden once 90 more frames
        // and a wheel hit have passed.
        Run("send GameMenu NextLevelButton", "frames 60");
        Assert.True(Active("Vanish"));
        Run("frames 90", "hit Wheel Classic", "frames 30");
        Assert.False(Active("Vanish"));
        Assert.Equal(new Vector3(2, -1), Pos("Wheel"));
        Assert.Equal(new Vector3(-2, 3), Pos("Tilt"));
        // low starts at 2, above any gem height, so the first sample sets it; the gem must bob
        // between about 0.8 and 1.2.
        high = 0;
        low = 2;
        for (int i = 0; i < 200; i++, low = Math.Min(low, Pos("Gem").y), high = Math.Max(high, Pos("Gem").y)) Engine.Frame();
        Assert.InRange(high, 1.15f, 1.2f);
        Assert.InRange(low, 0.8f, 0.85f);
    }

    [Fact]
    public void Fps_label_basket_animation_and_touch_demo_do_their_frame_work()
    {
        Run("frames 100");
        Assert.Equal("fps :16.7 ms (60 fps)", Label("FPS"));
        Assert.Equal("Take 001", Get<Animation>("Level0/Basket/Mesh").playing);
        // A 30 by 40 swipe has length 50, so the demo's velocity is its unit direction (0.6, 0.8).
        Run("swipe 0 0 30 40", "frames 1");
        Assert.Equal(new Vector3(0.6f, 0.8f), Get<Rigidbody>("TouchDemo").velocity);
        Assert.StartsWith("Touch : Ending", Label("TouchText"));
    }

    [Fact]
    public void Editor_menu_items_save_place_and_reset_levels_and_copy_by_reflection()
    {
        // Placing puts the plank at (-15, 15); 100 frames later it has reached its saved position
        // (-2, 6), which ResetLevelObjects also restores.
        Run("menu EditorLevels SaveLevelObjects", "menu EditorLevels PlaceLevelObjects");
        Assert.Equal(new Vector3(-15, 15), Pos("Plank"));
        Run("frames 100");
        Assert.Equal(new Vector3(-2, 6), Pos("Plank"));
        Program.Find("Plank").transform.position = Vector3.zero;
        Run("menu EditorLevels ResetLevelObjects");
        Assert.Equal(new Vector3(-2, 6), Pos("Plank"));

        Run("menu CloneTool Clone", "menu CloneTool GetClones", "menu CloneTool ResetLevel");
        Assert.Equal(2, Program.Find("EditorLevel/Clones").transform.childCount);
        Assert.Equal(new Vector3(2, 1), Pos("Clones/Block"));

        // Components, SaveProperties and Properties print no " > " lines; AllProperties then
        // prints one with the saved position (2, 1, 0).
        Run("menu ResetTool Components", "menu ResetTool SaveProperties", "menu ResetTool Properties");
        Assert.DoesNotContain(" > ", log.ToString());
        Run("menu ResetTool AllProperties");
        Assert.Contains(" > (2.00, 1.00, 0.00)", log.ToString());
        Program.Find("Plank").transform.position = Vector3.zero;
        Run("menu ResetTool SetProperties");
        Assert.Equal(new Vector3(-2, 6), Pos("Plank"));
        Run("menu ResetTool SetTransform");
        Assert.Equal(Vector3.zero, Pos("ResetTarget"));

        Play();
        // Resetting the level puts the slider back at (3, -2) after the hit moved it.
        Run("swipe 0 0 10 10", "hit Slider Classic", "frames 30", "menu LevelManager level reset");
        Assert.Equal(new Vector3(3, -2), Pos("Slider"));
        // ResetBall leaves only the z position frozen; Activate and Succes then set the ball
        // active and show the success panel.
        Run("menu Classic ResetBall");
        Assert.Equal(RigidbodyConstraints.FreezePositionZ, Get<Rigidbody>("Classic").constraints);
        Run("menu Classic Activate");
        Assert.True(Ball._active);
        Run("menu Classic Succes");
        Assert.True(Active("SuccesPanel"));
    }
}
