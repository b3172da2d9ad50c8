// Plays the engine's part: loads the title scene, then runs frames of 1/60 s from typed commands.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

bool quit = false;
// Raised when a script calls Application.Quit; the loop then stops before reading another command.
Application.quitting += () => quit = true;
Scenes.Register();
// No frame is running yet, so the title scene is built at once, and the Frame after it runs Start
// on its scripts before the first command is read.
SceneManager.LoadScene("title");
Engine.Frame();

string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    // The line splits into at most two parts, the command and the rest: "click Start" gives the
    // name "Start", and a lone command gets the empty name.
    string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    string name = words.Length > 1 ? words[1] : "";
    // A blank line counts as known and does nothing. A wait whose number does not parse falls to
    // the default case, and Point gives false when no active object has the name.
    bool known = words.Length == 0 || words[0] switch
    {
        "wait" when float.TryParse(name, CultureInfo.InvariantCulture, out float seconds) => Wait(seconds),
        "space" => Press(),
        "enter" => Scenes.Point<IPointerEnterHandler>(name, h => h.OnPointerEnter(new PointerEventData())),
        "exit" => Scenes.Point<IPointerExitHandler>(name, h => h.OnPointerExit(new PointerEventData())),
        "click" => Scenes.Point<IPointerClickHandler>(name, h => h.OnPointerClick(new PointerEventData())),
        "show" => Show(),
        _ => false,
    };
    if (!known)
        Console.WriteLine("unknown command or object: " + line);
}

bool Wait(float seconds)
{
    Engine.Run(seconds);
    return true;
}

bool Press()
{
    Input.Press(KeyCode.Space);
    return true;
}

bool Show()
{
    foreach (GameObject obj in Engine.objects.Where(o => o.activeInHierarchy))
    {
        TMP_Text text = obj.GetComponent<TMP_Text>();
        Vector3 p = obj.transform.position;
        Console.WriteLine(FormattableString.Invariant($"{obj.name} {p.x:0.##} {p.y:0.##}") + (text != null && text.enabled ? $" \"{text.text}\"" : ""));
    }
    return true;
}
