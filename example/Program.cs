/*
 * Runs the game from the console. It registers the scene builders and loads the scene named by the
 * first argument, or else Menu. It then reads commands until input ends or Application.quitting
 * fires, printing the status after each. "click NAME" runs a shown button's action, and "N KEY...
 * mouse=X,Y" holds those keys and that mouse place for N frames of 1/30 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
bool quit = false;
Application.quitting += () => quit = true;
SceneManager.LoadScene(args.Length > 0 ? args[0] : "Menu");
// The first frame builds the scene and the second runs its scripts' Start.
PlayerLoop.Frame(0);
PlayerLoop.Frame(0);
Console.WriteLine(Scenes.Status());
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    Input.held.Clear();
    if (words[0] == "click")
    {
        var button = Scenes.buttons.Keys.FirstOrDefault(b => b.name == words[1] && b.activeInHierarchy);
        if (button == null)
        {
            Console.WriteLine($"there is no button {words[1]} shown");
        }
        else
        {
            Scenes.buttons[button]();
            PlayerLoop.Frame(1 / 30f);
            PlayerLoop.Frame(1 / 30f);
        }
    }
    else
    {
        foreach (var word in words.Skip(1))
        {
            if (word.StartsWith("mouse="))
            {
                var place = word.Substring(6).Split(',');
                Input.mousePosition = new Vector3(float.Parse(place[0]), float.Parse(place[1]), 0);
            }
            else
            {
                Input.held.Add(Enum.Parse<KeyCode>(word));
            }
        }
        for (int i = int.Parse(words[0]); i > 0; i--)
        {
            PlayerLoop.Frame(1 / 30f);
        }
    }
    Console.WriteLine(Scenes.Status());
}
