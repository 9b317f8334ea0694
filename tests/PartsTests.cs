/*
 * Exercises the ad bridge, the lookup-texture builders and the image-effect base through the
 * engine's scene and console hooks. AdBridgeTests inherits SceneTest, so each fact starts from a
 * freshly loaded scene 0 with console output captured in log, while LibraryTests and PlayerTests
 * capture output themselves. The player test feeds a whole command script through standard input
 * into Program.Main and checks the transcript it prints.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using BrateLor.Scripting.Effects;
using BrateLor.Shaders.ImageEffects;
using UnityEngine;
using Xunit;

public class AdBridgeTests : SceneTest
{
    [Fact]
    public void The_sdk_reward_callback_and_isAdShow_reach_OnRewardCall_which_logs_known_types_only()
    {
        // Three reward calls are made around one isAdShow call; across them exactly two
        // rewardVideo log lines are expected, and the shop type is reported by name.
        Run("send AndroidCustomAPI OnRewardCall x2");
        Module.isAdShow("SHOP");
        Run("send AndroidCustomAPI OnRewardCall shop");
        Assert.Contains("adtype is shop", log.ToString());
        Assert.Equal(2, Regex.Matches(log.ToString(), "rewardVideo").Count);
    }

    [Fact]
    public void Coin_price_slots_answer_within_their_range_and_empty_outside_it()
    {
        // Slot 2 answers the string 40000Coins and slot 1 the integer 10000; slot 6 lies outside
        // the string slots and answers empty, and slot 0 answers 0.
        Assert.Equal("40000Coins", Module.getCoinPriceStr(2));
        Assert.Equal("", Module.getCoinPriceStr(6));
        Assert.Equal(10000, Module.getCoinPriceInt(1));
        Assert.Equal(0, Module.getCoinPriceInt(0));
    }

    [Fact]
    public void Ad_calls_reach_the_sdk_stand_in_and_no_reward_is_loaded_off_android()
    {
        Module.isAdShowWin();
        Module.isAdShowFailed();
        Module.isRemoveAds();
        // Off Android the reward check answers false with no isIncentivizedAvailable line logged,
        // while the three calls above must log in that order.
        Assert.False(Module.isRewardLoaded("x2"));
        Assert.Matches("showWin(.|\n)*showFailed(.|\n)*onNoAd", log.ToString());
        Assert.DoesNotContain("isIncentivizedAvailable", log.ToString());
    }
}

public class LibraryTests
{
    static Gradient BlackToWhite()
    {
        var gradient = new Gradient();
        gradient.SetKeys(new[] { new GradientColorKey(new Color(0, 0, 0), 0), new GradientColorKey(new Color(1, 1, 1), 1) },
            new[] { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) });
        return gradient;
    }

    [Fact]
    public void fromGradient_replaces_the_texture_with_steps_pixels_along_the_gradient()
    {
        // The old texture is kept in a second variable so the test can see that fromGradient
        // destroys it; a destroyed Unity object compares as false.
        var old = new Texture2D(2, 2);
        var texture = old;
        CreateLUT.fromGradient(4, BlackToWhite(), ref texture);
        Assert.False(old);
        Assert.Equal(4, texture.width);
        Assert.Equal(1, texture.height);
        // Four steps give evenly spaced samples 0, 85/255, 170/255 and 1, each checked in a
        // different channel since black to white stays grey.
        Assert.Equal(0, texture.GetPixel(0, 0).r);
        Assert.Equal(85 / 255f, texture.GetPixel(1, 0).g, 4);
        Assert.Equal(170 / 255f, texture.GetPixel(2, 0).b, 4);
        Assert.Equal(1, texture.GetPixel(3, 0).r);
    }

    [Fact]
    public void fromGradient_with_one_step_keeps_only_the_end_colour()
    {
        // Starting from null checks that a texture is created when none exists; with one step the
        // single pixel holds the gradient's end colour, white.
        Texture2D texture = null;
        CreateLUT.fromGradient(1, BlackToWhite(), ref texture);
        Assert.Equal(1, texture.GetPixel(0, 0).r);
    }

    [Fact]
    public void fromAnimationCurve_puts_the_curve_in_alpha_clamped_to_1()
    {
        Texture2D texture = null;
        // Both keys have tangent 2, so the curve is the line y = 2t: pixel 1 at t = 1/3 gives 2/3
        // = 170/255, and pixel 3 at t = 1 gives 2, clamped to 1, while red stays 0.
        CreateLUT.fromAnimationCurve(4, new AnimationCurve(new Keyframe(0, 0, 2, 2), new Keyframe(1, 2, 2, 2)), ref texture);
        Assert.Equal(0, texture.GetPixel(0, 0).a);
        Assert.Equal(170 / 255f, texture.GetPixel(1, 0).a, 4);
        Assert.Equal(0, texture.GetPixel(1, 0).r);
        Assert.Equal(1, texture.GetPixel(3, 0).a);
    }

    /// <summary>
    /// Exposes the base class's material, camera, shader and blit so the test can reach them.
    /// </summary>
    class Effect : IEBase
    {
        public Material Made => material;
        public Camera Found => camera;
        public Shader Use { set => shader = value; }
        public void Draw() => blit(new RenderTexture(4, 4, 0), new RenderTexture(4, 4, 0));
    }

    [Fact]
    public void IEBase_makes_its_material_once_from_its_shader_blits_with_it_and_destroys_it_on_disable()
    {
        var log = new StringWriter();
        Console.SetOut(log);
        var host = new GameObject("EffectCamera");
        var camera = host.AddComponent<Camera>();
        var effect = host.AddComponent<Effect>();
        effect.Use = Shader.Find("Hidden/LUT");
        var material = effect.Made;
        // Reading the material twice must give the same instance, so it is built only once.
        Assert.Same(material, effect.Made);
        Assert.Equal("Hidden/LUT", material.shader.name);
        Assert.Equal(HideFlags.HideAndDontSave, material.hideFlags);
        Assert.Same(camera, effect.Found);
        effect.Draw();
        Assert.Contains("with Hidden/LUT", log.ToString());
        // Deactivating the host disables the effect, which must destroy its material.
        host.SetActive(false);
        Assert.False(material);
    }
}

public class PlayerTests
{
    [Fact]
    public void The_player_runs_a_command_script_and_reports_what_it_cannot_find()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        // Lines starting with # are skipped without echo; every other line is echoed after "> "
        // and followed by its own output.
        Console.SetIn(new StringReader("# sound on\nframes 2\nsend MainMenu SetSound\nshow SoundOff\nprefs\nshow Nowhere\njump\n"));
        // Engine state is static, so it is reset before Main builds and runs the scene.
        Engine.Reset();
        Program.Main();
        var text = output.ToString();
        Assert.Contains("> send MainMenu SetSound\nsound 0\n", text);
        Assert.Contains("GameManager/MainMenu/SoundOff active", text);
        Assert.Contains("Sound = 1", text);
        Assert.Contains("there is no object Nowhere", text);
        Assert.Contains("unknown command jump", text);
        Assert.DoesNotContain("> # sound on", text);
    }
}
