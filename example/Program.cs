// The engine's part: loads the scene, then reads host events from standard input, a line each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ZendaNor.InputVisualizer;
using ZendaNor.InputVisualizer.Visuals;
using ZendaNor.PhysicalInput;

// Building the scene activates it, so the scripts' Awake and OnEnable messages have been sent
// before the first command is read.
var scene = new Scene();
string line;
// ReadLine gives null at the end of input, which ends the loop; every other line is one command.
while ((line = Console.ReadLine()) != null)
{
    // RemoveEmptyEntries lets any number of spaces separate words; a blank line gives no words and
    // is skipped without a message.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length > 0 && !Run(words))
    {
        Console.WriteLine($"Can't read '{line}': gamepad <style>, <Control> <value>, mode <mode>, palette or show");
    }
}

bool Run(string[] words)
{
    switch (words[0])
    {
        // Enum.TryParse without ignoreCase needs the name's exact case, as in "gamepad
        // PlayStation"; it also accepts a number, read as the enum's underlying value.
        case "gamepad" when words.Length == 2 && Enum.TryParse(words[1], out GamepadStyle style):
            PhysicalInputManager.SetGamepad(new PhysicalGamepad(style));
            return true;
        case "mode" when words.Length == 2 && Enum.TryParse(words[1], out FaceButtonColorMode mode):
            InputVisualColorHandler.SetFaceButtonColorMode(mode);
            return true;
        // The palette component starts disabled; enabling it after it has been awoken, on an
        // active object, sends it OnEnable. Words after "palette" are ignored.
        case "palette":
            scene.TestCustomColors.enabled = true;
            return true;
        case "show":
            // Enumerating a Transform yields its children, here the halves currently under the
            // parent.
            foreach (Transform child in scene.InputVisualsParent)
            {
                Show(child.GetComponent<GamepadHalfVisual>());
            }
            return true;
    }

    // <Control> <value>: a bool for a button, a float for a trigger, two floats for a stick.
    var setter = typeof(GamepadInputVisualMap).GetMethod("Set" + words[0]);
    // A word with no matching public Set method, such as "Foo", leaves setter and type null, so no
    // branch below matches and Run returns false.
    Type type = setter?.GetParameters()[0].ParameterType;
    // Words that are not numbers become NaN, keeping one entry per word so the counts below still
    // hold; InvariantCulture makes "0.5" parse the same everywhere. "StickRightAnalog 1 -0.5"
    // gives [1, -0.5], then Vector2(1, -0.5).
    float[] numbers = words.Skip(1).Select(word => float.TryParse(word, CultureInfo.InvariantCulture, out float number) ? number : float.NaN).ToArray();
    object value;
    if (type == typeof(bool) && words.Length == 2 && bool.TryParse(words[1], out bool pressed))
    {
        value = pressed;
    }
    else if (type == typeof(float) && numbers.Length == 1 && !float.IsNaN(numbers[0]))
    {
        value = numbers[0];
    }
    else if (type == typeof(Vector2) && numbers.Length == 2 && !numbers.Any(float.IsNaN))
    {
        value = new Vector2(numbers[0], numbers[1]);
    }
    else
    {
        return false;
    }
    setter.Invoke(scene.Map, new[] { value });
    return true;
}

void Show(GamepadHalfVisual half)
{
    Console.WriteLine($"{half.gameObject.name} at {half.GetComponent<RectTransform>().anchoredPosition}");
    ShowButton("Trigger", half.TriggerVisual.TriggerButton, $" at {half.TriggerVisual.TriggerButton.transform.localPosition}");
    ShowButton("Shoulder", half.ShoulderButton);
    ShowButton("Menu", half.MenuButton);
    ShowButton("System", half.SystemButton);
    ShowButton("South", half.FourButtonVisual.ButtonSouth);
    ShowButton("East", half.FourButtonVisual.ButtonEast);
    ShowButton("West", half.FourButtonVisual.ButtonWest);
    ShowButton("North", half.FourButtonVisual.ButtonNorth);
    ShowButton("Stick", half.JoystickVisual.JoystickButton);
    Image analog = half.JoystickVisual.JoystickAnalog;
    Console.WriteLine($"  Stick analog at {analog.transform.localPosition}, colour {analog.color}");
}

void ShowButton(string role, ButtonVisual button, string position = "")
{
    // The button keeps these parts in private fields, so they are read by reflection.
    Image symbol = Scene.GetField<Image>(button, "ButtonSymbol");
    Text text = Scene.GetField<Text>(button, "ButtonText");
    Console.WriteLine($"  {role} \"{text.text}\"{position}: background {Scene.GetField<Image>(button, "ButtonBackground").color}, " +
        $"text {text.color}, symbol {symbol.color} {(symbol.gameObject.activeSelf ? "shown" : "hidden")}");
}
