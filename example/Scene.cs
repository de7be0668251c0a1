/*
 * Builds in code the scene the visualizer scripts expect: an inactive root holding two scene
 * halves, and an inactive visualizer object carrying the visualizer, layout spawner, style
 * handler, colour handler and palette component. Each half is a tree of buttons from BuildHalf and
 * BuildButton, whose private serialized fields are filled by reflection through SetField. Four
 * brands' prefab halves are built the same way, with no parent. BuildStyle turns a string of
 * eighteen labels into a brand's style data. The two roots are activated only at the end of the
 * constructor, and Program and the tests use GetField to read a button's private image and text.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using ZendaNor.InputVisualizer;
using ZendaNor.InputVisualizer.Visuals;

/// <summary>
/// The engine's part: loads the visualizer's scene as Unity would, every object wired first and
/// then activated, so that Awake and OnEnable run on a finished scene.
/// </summary>
public class Scene
{
    /// <summary>
    /// Static, so every Scene shares one sprite; the tests check by reference that the Xbox right
    /// system button shows it.
    /// </summary>
    public static readonly Sprite BlankSprite = new Sprite { name = "Blank" };

    public readonly Transform InputVisualsParent;
    public readonly GameObject VisualizerObject;
    public readonly PhysicalGamepadVisualizer Visualizer;
    public readonly GamepadStyleHandler StyleHandler;
    public readonly TestCustomColors TestCustomColors;
    /// <summary>
    /// Attached to no object: Program and the tests call its setters directly to drive the halves.
    /// </summary>
    public readonly GamepadInputVisualMap Map = new GamepadInputVisualMap();

    public Scene()
    {
        var parent = NewObject("InputVisualsParent", null);
        // Deactivated before the halves are built, because AddComponent wakes a component at once
        // when its object is active in the hierarchy; this way Awake runs only after every field
        // is set.
        parent.SetActive(false);
        InputVisualsParent = parent.transform;
        // These halves are the visualizer's pair until a gamepad is reported; the tests expect the
        // names "Scene Left" and "Scene Right".
        GamepadHalfVisual left = BuildHalf("Scene Left", InputVisualsParent);
        GamepadHalfVisual right = BuildHalf("Scene Right", InputVisualsParent);

        VisualizerObject = new GameObject("Input Visualizer");
        // Made inactive for the same reason as the parent, before any component is added.
        VisualizerObject.SetActive(false);
        Visualizer = VisualizerObject.AddComponent<PhysicalGamepadVisualizer>();
        var spawner = VisualizerObject.AddComponent<GamepadVisualLayoutSpawner>();
        foreach (string brand in new[] { "Basic", "Xbox", "PS", "Switch" })
        {
            // The field name is brand plus side, as "PSLeftPrefab"; a name the spawner lacks makes
            // Field return null and SetField throw.
            SetField(spawner, brand + "LeftPrefab", BuildHalf(brand + " Left", null).gameObject);
            SetField(spawner, brand + "RightPrefab", BuildHalf(brand + " Right", null).gameObject);
        }
        StyleHandler = VisualizerObject.AddComponent<GamepadStyleHandler>();
        StyleHandler.AllGamepadStyles = new AllGamepadStyles
        {
            Xbox = BuildStyle("A B X Y Down Right Left Up View Menu LB RB LT RT LS RS Share Xbox",
                new Color(0.38f, 0.72f, 0.19f, 1), new Color(0.86f, 0.18f, 0.2f, 1), new Color(0.2f, 0.45f, 0.9f, 1), new Color(0.96f, 0.76f, 0.1f, 1)),
            PlayStation = BuildStyle("Cross Circle Square Triangle Down Right Left Up Create Options L1 R1 L2 R2 L3 R3 Touchpad PS",
                new Color(0.49f, 0.7f, 0.91f, 1), new Color(1, 0.4f, 0.4f, 1), new Color(1, 0.41f, 0.97f, 1), new Color(0.25f, 0.89f, 0.71f, 1)),
            Switch = BuildStyle("B A Y X Down Right Left Up - + L R ZL ZR LS RS Capture Home",
                new Color(0.95f, 0.8f, 0.1f, 1), new Color(0.85f, 0.1f, 0.15f, 1), new Color(0.1f, 0.6f, 0.3f, 1), new Color(0.15f, 0.3f, 0.8f, 1)),
            Generic = BuildStyle("South East West North Down Right Left Up Select Start L1 R1 L2 R2 L3 R3 Left Right"),
        };
        // Only this button gets a symbol sprite.
        StyleHandler.AllGamepadStyles.Xbox.SystemRight.Symbol = BlankSprite;
        VisualizerObject.AddComponent<InputVisualColorHandler>();
        TestCustomColors = VisualizerObject.AddComponent<TestCustomColors>();
        // Disabled before activation, so activating the object sends it Awake but not OnEnable;
        // the palette is applied only when something enables it later.
        TestCustomColors.enabled = false;
        TestCustomColors.CustomColors = new CustomColorData
        {
            JoystickColor = new Color(0.2f, 0.6f, 1, 1),
            ButtonUpColor = new Color(0.1f, 0.1f, 0.3f, 1),
            ButtonDownColor = new Color(1, 0.8f, 0, 1),
            ButtonUpTextColor = new Color(1, 0.8f, 0, 1),
            ButtonDownTextColor = new Color(0.1f, 0.1f, 0.3f, 1),
            FaceButtonColorMode = FaceButtonColorMode.BehindGlyphs,
        };

        SetField(Visualizer, "LeftHandVisual", left);
        SetField(Visualizer, "RightHandVisual", right);
        SetField(Visualizer, "LayoutSpawner", spawner);
        SetField(Visualizer, "InputVisualsParent", InputVisualsParent);
        // A public field, unlike the four set above through reflection.
        Visualizer.gamepadStyleHandler = StyleHandler;

        // The parent is activated first, so the scene halves are woken before the visualizer
        // object's components.
        parent.SetActive(true);
        VisualizerObject.SetActive(true);
    }

    /// <summary>A half with every field pointing at its own parts; with no parent it is a prefab.</summary>
    public static GamepadHalfVisual BuildHalf(string name, Transform parent)
    {
        var half = NewObject(name, parent).AddComponent<GamepadHalfVisual>();
        half.TriggerVisual = NewObject("Trigger", half.transform).AddComponent<TriggerVisual>();
        half.TriggerVisual.TriggerButton = BuildButton("Trigger Button", half.TriggerVisual.transform);
        half.ShoulderButton = BuildButton("Shoulder", half.transform);
        half.MenuButton = BuildButton("Menu", half.transform);
        half.SystemButton = BuildButton("System", half.transform);
        half.FourButtonVisual = NewObject("Four Buttons", half.transform).AddComponent<FourButtonVisual>();
        half.FourButtonVisual.ButtonSouth = BuildButton("South", half.FourButtonVisual.transform);
        half.FourButtonVisual.ButtonEast = BuildButton("East", half.FourButtonVisual.transform);
        half.FourButtonVisual.ButtonWest = BuildButton("West", half.FourButtonVisual.transform);
        half.FourButtonVisual.ButtonNorth = BuildButton("North", half.FourButtonVisual.transform);
        half.JoystickVisual = NewObject("Joystick", half.transform).AddComponent<JoystickVisual>();
        half.JoystickVisual.JoystickButton = BuildButton("Stick Button", half.JoystickVisual.transform);
        half.JoystickVisual.JoystickAnalog = NewObject("Analog", half.JoystickVisual.transform).AddComponent<Image>();
        // The tests expect a stick at (1, -0.5) to put the analog image at (20, -10), twenty times
        // the value.
        half.JoystickVisual.AnalogMultiplier = 20;
        return half;
    }

    static ButtonVisual BuildButton(string name, Transform parent)
    {
        var button = NewObject(name, parent).AddComponent<ButtonVisual>();
        // The background sits on the button's own object; text and symbol are on child objects.
        SetField(button, "ButtonBackground", button.gameObject.AddComponent<Image>());
        SetField(button, "ButtonText", NewObject("Text", button.transform).AddComponent<Text>());
        SetField(button, "ButtonSymbol", NewObject("Symbol", button.transform).AddComponent<Image>());
        return button;
    }

    static GameObject NewObject(string name, Transform parent)
    {
        // Created with a RectTransform, so Program and the tests can read anchoredPosition from
        // any part.
        var gameObject = new GameObject(name, typeof(RectTransform));
        gameObject.transform.parent = parent;
        return gameObject;
    }

    /// <summary>
    /// A brand's data from its labels, in the order face buttons, D-pad (south, east, west, north),
    /// select, start, shoulders, triggers, stick clicks and system buttons (left, right); face
    /// colours, where given, replace the shared palette on the face buttons.
    /// </summary>
    public static GamepadStyleData BuildStyle(string labels, params Color[] faceColors)
    {
        // Labels are split on single spaces and must number at least eighteen, or the indexing
        // below throws IndexOutOfRangeException; in the Generic string, label 8, "Select", becomes
        // MenuSelect.
        ButtonStyleData[] buttons = labels.Split(' ').Select(text => new ButtonStyleData { Text = text }).ToArray();
        // Colours go in order to the first four labels, the face buttons south, east, west and
        // north; labels without a colour keep ButtonStyleData's defaults.
        for (int i = 0; i < faceColors.Length; i++)
        {
            buttons[i].UseCustomColors = false;
            buttons[i].Color = faceColors[i];
        }
        return new GamepadStyleData
        {
            FaceButtons = new FourButtonStyleData { South = buttons[0], East = buttons[1], West = buttons[2], North = buttons[3] },
            DPad = new FourButtonStyleData { South = buttons[4], East = buttons[5], West = buttons[6], North = buttons[7] },
            MenuSelect = buttons[8],
            MenuStart = buttons[9],
            ShoulderLeft = buttons[10],
            ShoulderRight = buttons[11],
            TriggerLeft = buttons[12],
            TriggerRight = buttons[13],
            StickLeftClick = buttons[14],
            StickRightClick = buttons[15],
            SystemLeft = buttons[16],
            SystemRight = buttons[17],
        };
    }

    /// <summary>Reads a private serialized field, as the engine's inspector would.</summary>
    public static T GetField<T>(object target, string field) => (T)Field(target, field).GetValue(target);

    /// <summary>Sets a private serialized field, as the engine's scene loader does.</summary>
    public static void SetField(object target, string field, object value) => Field(target, field).SetValue(target, value);

    /// <summary>
    /// Only non-public instance fields are found, and private fields declared in base classes are
    /// not returned; a missing field gives null, so GetField and SetField then throw
    /// NullReferenceException.
    /// </summary>
    static FieldInfo Field(object target, string field) => target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
}
