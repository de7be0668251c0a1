/*
 * Xunit tests that build a fresh Scene for each test, since xUnit makes a new class instance per
 * test, and tear it down in Dispose. They drive the visualizer through reported gamepads,
 * SetGamepadStyle, the input map and the colour handler. They then check the current halves
 * through the visualizer's statics, the names under the halves' parent, and each button's private
 * background, text and symbol, read with Scene.GetField. Dispose destroys both roots and resets
 * the custom colours, so no static state carries into the next test.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZendaNor.InputVisualizer;
using ZendaNor.InputVisualizer.Visuals;
using ZendaNor.PhysicalInput;

// The scripts keep their state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class VisualizerTests : IDisposable
{
    readonly Scene scene = new Scene();

    GamepadHalfVisual Left => PhysicalGamepadVisualizer.MainGamepadLeftHalf;
    GamepadHalfVisual Right => PhysicalGamepadVisualizer.MainGamepadRightHalf;
    /// <summary>
    /// Names in child order; a half cloned from a prefab ends in "(Clone)".
    /// </summary>
    string[] Spawned => scene.InputVisualsParent.Cast<Transform>().Select(child => child.gameObject.name).ToArray();

    static Image Background(ButtonVisual button) => Scene.GetField<Image>(button, "ButtonBackground");
    static Text Label(ButtonVisual button) => Scene.GetField<Text>(button, "ButtonText");
    static Image Symbol(ButtonVisual button) => Scene.GetField<Image>(button, "ButtonSymbol");

    public void Dispose()
    {
        // Destroying the visualizer object clears its static pair and style and stops it reacting
        // to reported gamepads, as DestroyingTheVisualizer shows.
        UnityEngine.Object.Destroy(scene.VisualizerObject);
        UnityEngine.Object.Destroy(scene.InputVisualsParent.gameObject);
        // A default palette replaces any set by Palette_RestylesThePad.
        InputVisualColorHandler.SetCustomColors(new CustomColorData());
    }

    [Fact]
    public void Start_PublishesSceneHalvesAndSubscribes()
    {
        Assert.Same(scene.Visualizer, PhysicalGamepadVisualizer.Instance);
        Assert.Equal(new[] { "Scene Left", "Scene Right" }, new[] { Left.gameObject.name, Right.gameObject.name });
        // A field-like event is stored in a private static field of the same name; with no handler
        // it would be null, and GetInvocationList would throw.
        var handlers = (Delegate)typeof(PhysicalInputManager).GetField(nameof(PhysicalInputManager.OnGamepadChanged), BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.Contains(handlers.GetInvocationList(), handler => ReferenceEquals(handler.Target, scene.Visualizer));
    }

    [Fact]
    public void ReportedGamepad_SwapsToItsBrandsHalves()
    {
        GamepadHalfVisual oldLeft = Left;

        PhysicalInputManager.SetGamepad(new PhysicalGamepad(GamepadStyle.PlayStation));

        Assert.Equal(new[] { "PS Left(Clone)", "PS Right(Clone)" }, Spawned);
        // Uses Object's == overload, which treats the destroyed scene half as null.
        Assert.True(oldLeft == null);
        // The expected positions are mirror images in x.
        Assert.Equal(new Vector2(14, -42), Left.GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new Vector2(-14, -42), Right.GetComponent<RectTransform>().anchoredPosition);
        Assert.Same(Left, PhysicalGamepadVisualizer.MainGamepadPair.Left);
        Assert.Equal(GamepadStyle.PlayStation, PhysicalGamepadVisualizer.CurrentGamepadStyle);
        // Checks that Instantiate rebuilt the hierarchy under the clone instead of leaving
        // children under the prefab.
        Assert.Same(Right.transform, Right.FourButtonVisual.transform.parent);
        Assert.Equal("Cross", Label(Right.FourButtonVisual.ButtonSouth).text);
    }

    [Fact]
    public void StyleHandler_GivesEachButtonItsBrandsLabelColoursAndSymbol()
    {
        scene.Visualizer.SetGamepadStyle(GamepadStyle.Xbox);

        ButtonVisual faceSouth = Right.FourButtonVisual.ButtonSouth;
        // A face button with a brand colour and UseCustomColors false gets that colour on its text
        // over a black background, matching the OnGlyphs row of the theory below.
        Assert.Equal(("A", new Color(0.38f, 0.72f, 0.19f, 1), Color.black), (Label(faceSouth).text, Label(faceSouth).color, Background(faceSouth).color));
        // A button with no brand colour keeps white text on black.
        Assert.Equal(("LB", Color.white, Color.black), (Label(Left.ShoulderButton).text, Label(Left.ShoulderButton).color, Background(Left.ShoulderButton).color));
        // The left half holds the D-pad, so its south button reads "Down", and its system button
        // takes SystemLeft, "Share".
        Assert.Equal(new[] { "Down", "Menu", "LT", "RS", "Share" }, new[] { Left.FourButtonVisual.ButtonSouth, Right.MenuButton, Left.TriggerVisual.TriggerButton, Right.JoystickVisual.JoystickButton, Left.SystemButton }.Select(button => Label(button).text));
        Assert.Same(Scene.BlankSprite, Symbol(Right.SystemButton).sprite);
        // The symbol object is shown only where the style gives a sprite.
        Assert.True(Symbol(Right.SystemButton).gameObject.activeSelf);
        Assert.False(Symbol(Left.SystemButton).gameObject.activeSelf);
        // The scene sets no such colour, so it comes from the scripts' defaults.
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.8f), Left.JoystickVisual.JoystickAnalog.color);
    }

    [Fact]
    public void InputMap_ShowsPressedButtonPulledTriggerAndMovedStick()
    {
        scene.Visualizer.SetGamepadStyle(GamepadStyle.Xbox);

        scene.Map.SetFaceSouth(true);
        scene.Map.SetDPadNorth(true);
        // The trigger's y position is 1 minus its value: 0.75 gives 0.25 here, and 0 gives 1 in
        // Trigger_CountsAsPressedAboveZeroOnly.
        scene.Map.SetTriggerLeft(0.75f);
        scene.Map.SetStickRightAnalog(new Vector2(1, -0.5f));

        Assert.Equal(Color.white, Background(Right.FourButtonVisual.ButtonSouth).color);
        Assert.Equal(Color.white, Background(Left.FourButtonVisual.ButtonNorth).color);
        // Pressing the D-pad north on the left half leaves the right half's face north up.
        Assert.Equal(Color.black, Background(Right.FourButtonVisual.ButtonNorth).color);
        Assert.Equal(new Vector3(0, 0.25f, 0), Left.TriggerVisual.TriggerButton.transform.localPosition);
        Assert.Equal(Color.white, Background(Left.TriggerVisual.TriggerButton).color);
        Assert.Equal(new Vector3(20, -10, 0), Right.JoystickVisual.JoystickAnalog.transform.localPosition);
    }

    [Fact]
    public void Palette_RestylesThePad()
    {
        scene.Visualizer.SetGamepadStyle(GamepadStyle.Xbox);
        CustomColorData palette = scene.TestCustomColors.CustomColors;

        scene.TestCustomColors.enabled = true;

        // The handler keeps the palette object itself, not a copy.
        Assert.Same(palette, InputVisualColorHandler.CustomColors);
        Assert.Equal(palette.ButtonUpColor, Background(Left.ShoulderButton).color);
        Assert.Equal(palette.JoystickColor, Right.JoystickVisual.JoystickAnalog.color);
        // The palette's BehindGlyphs mode keeps the brand colour behind the face button's glyph.
        Assert.Equal(new Color(0.38f, 0.72f, 0.19f, 1), Background(Right.FourButtonVisual.ButtonSouth).color);

        InputVisualColorHandler.SetFaceButtonColorMode(FaceButtonColorMode.Off);

        // With Off, face buttons take the palette's up colours like every other button.
        Assert.Equal(palette.ButtonUpColor, Background(Right.FourButtonVisual.ButtonSouth).color);
        Assert.Equal(palette.ButtonUpTextColor, Label(Right.FourButtonVisual.ButtonSouth).color);
    }

    [Fact]
    public void DestroyingTheVisualizer_RemovesItsHalvesAndClearsPairAndStyle()
    {
        scene.Visualizer.SetGamepadStyle(GamepadStyle.Switch);

        UnityEngine.Object.Destroy(scene.VisualizerObject);
        PhysicalInputManager.SetGamepad(new PhysicalGamepad(GamepadStyle.Xbox));

        // An empty parent after a reported gamepad shows the destroyed visualizer no longer
        // listens.
        Assert.Empty(Spawned);
        Assert.Null(PhysicalGamepadVisualizer.MainGamepadPair);
        Assert.Equal(GamepadStyle.None, PhysicalGamepadVisualizer.CurrentGamepadStyle);
    }

    [Fact]
    public void GenericAndNone_FallBackToTheBasicPrefabs()
    {
        scene.Visualizer.SetGamepadStyle(GamepadStyle.Generic);
        // Called directly, the spawner adds another Basic pair under the same parent without
        // styling it, so its labels stay null.
        GamepadVisualPair none = scene.VisualizerObject.GetComponent<GamepadVisualLayoutSpawner>().CreateGamepadVisualPair(GamepadStyle.None, scene.InputVisualsParent);

        Assert.Equal(new[] { "Basic Left(Clone)", "Basic Right(Clone)", "Basic Left(Clone)", "Basic Right(Clone)" }, Spawned);
        Assert.Equal("South", Label(Right.FourButtonVisual.ButtonSouth).text);
        Assert.Null(Label(none.Right.FourButtonVisual.ButtonSouth).text);
    }

    [Fact]
    public void TheCurrentStyleAgain_RebuildsNothing()
    {
        // A fresh scene's current style is None, so asking for None keeps the scene halves.
        scene.Visualizer.SetGamepadStyle(GamepadStyle.None);
        Assert.Equal(new[] { "Scene Left", "Scene Right" }, Spawned);

        scene.Visualizer.SetGamepadStyle(GamepadStyle.Xbox);
        GamepadHalfVisual left = Left;
        // The same style again leaves the spawned pair in place.
        scene.Visualizer.SetGamepadStyle(GamepadStyle.Xbox);

        Assert.Same(left, Left);
        Assert.Equal(2, Spawned.Length);
    }

    /// <summary>
    /// Each row gives the mode, whether UseCustomColors turns the brand colour off, and where that
    /// colour should appear: behind the button while up, on the text while up, on the text while
    /// pressed. The pressed background is white in every row; BehindGlyphs without custom colours,
    /// for example, expects (brand, white) up and (white, brand) pressed.
    /// </summary>
    [Theory]
    [InlineData(FaceButtonColorMode.Off, false, false, false, false)]
    [InlineData(FaceButtonColorMode.OnGlyphs, false, false, true, true)]
    [InlineData(FaceButtonColorMode.BehindGlyphs, false, true, false, true)]
    [InlineData(FaceButtonColorMode.BehindGlyphs, true, false, false, false)]
    public void FaceButtonColorMode_PlacesTheBrandColour(FaceButtonColorMode mode, bool useCustomColors, bool brandBehindUp, bool brandTextUp, bool brandTextDown)
    {
        var brand = new Color(0.2f, 0.4f, 0.6f, 1);
        // A lone prefab half is enough: the button is styled directly, without the visualizer.
        ButtonVisual button = Scene.BuildHalf("Half", null).ShoulderButton;

        button.SetStyleData(new ButtonStyleData { Text = "X", UseCustomColors = useCustomColors, Color = brand }, mode);
        var up = (Background(button).color, Label(button).color);
        button.SetIsPressed(true);

        Assert.Equal((brandBehindUp ? brand : Color.black, brandTextUp ? brand : Color.white), up);
        Assert.Equal((Color.white, brandTextDown ? brand : Color.black), (Background(button).color, Label(button).color));
    }

    [Fact]
    public void MissingStyleData_LeavesTheStylingAsItWas()
    {
        scene.Visualizer.SetGamepadStyle(GamepadStyle.Xbox);
        scene.StyleHandler.AllGamepadStyles.Switch = null;

        // Both None and a style whose data is null leave the Xbox labels in place.
        scene.StyleHandler.ApplyStyleData(PhysicalGamepadVisualizer.MainGamepadPair, GamepadStyle.None);
        scene.StyleHandler.ApplyStyleData(PhysicalGamepadVisualizer.MainGamepadPair, GamepadStyle.Switch);

        Assert.Equal("A", Label(Right.FourButtonVisual.ButtonSouth).text);
    }

    [Fact]
    public void Trigger_CountsAsPressedAboveZeroOnly()
    {
        TriggerVisual trigger = Left.TriggerVisual;

        trigger.SetAnalogValue(0.01f);
        // Even 0.01 counts as pressed.
        Assert.Equal(Color.white, Background(trigger.TriggerButton).color);
        trigger.SetAnalogValue(0);

        Assert.Equal(Color.black, Background(trigger.TriggerButton).color);
        Assert.Equal(new Vector3(0, 1, 0), trigger.TriggerButton.transform.localPosition);
    }
}
