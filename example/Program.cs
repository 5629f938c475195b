// Does the engine's part: builds each scene's objects as its scene file would, runs one frame of
// 0.1 s for each line of standard input and prints the state of the scene after it.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Name of the scene whose objects were last built; after each frame Step compares it with the
    /// active scene's name to see whether the frame loaded another scene.
    /// </summary>
    static string built;
    /// <summary>
    /// The StartScene on the current scene's holder object; a "click" word calls its LoadScene, and
    /// Report reads the ScoreScreen that shares its object.
    /// </summary>
    static StartScene start;

    public static void Main(string[] args)
    {
        // Makes float.Parse of axis values such as "=0.5" and the report's number formats use a
        // dot whatever the machine's culture is.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Only with exactly five arguments (scene name, then four scores) are the scores set; with
        // any other count they keep their values and args[0], if present, still picks the scene.
        if (args.Length == 5)
        {
            ScoreScreen.score1 = int.Parse(args[1]);
            ScoreScreen.score2 = int.Parse(args[2]);
            ScoreScreen.score3 = int.Parse(args[3]);
            ScoreScreen.score4 = int.Parse(args[4]);
        }
        Load(args.Length > 0 ? args[0] : "Menu");
        string line;
        // Stops when a script calls Application.Quit or when standard input ends.
        while (!Application.ended && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Step(line));
        }
    }

    public static void Load(string scene)
    {
        // Clears the previous scene's objects, timers and contacts first, so none of them survive
        // into the newly built scene.
        Engine.Clear();
        SceneManager.LoadScene(scene);
        built = scene;
        GameObject holder = new GameObject();
        start = holder.AddComponent<StartScene>();
        // The scene LoadScene goes to: Menu leads to Game, Credits back to Menu, and every other
        // scene gets an empty name.
        start.level = scene == "Menu" ? "Game" : scene == "Credits" ? "Menu" : "";
        if (scene == "Menu")
        {
            holder.AddComponent<Button>();
            holder.AddComponent<FadeOut>();
        }
        else if (scene == "Game")
        {
            for (int i = 1; i <= 4; i++)
            {
                // Tags run Pl01 to Pl04, and movement.myself copies the tag.
                GameObject player = new GameObject { tag = "Pl0" + i };
                player.AddComponent<Rigidbody2D>();
                player.AddComponent<TrailRenderer>();
                movement move = player.AddComponent<movement>();
                move.myself = player.tag;
                move.textScore = new GameObject().AddComponent<Text>();
                move.dash_sound = player.AddComponent<AudioSource>();
                move.sonar_sound = player.AddComponent<AudioSource>();
                move.fruit_sound = player.AddComponent<AudioSource>();
                LightBat bat = player.AddComponent<LightBat>();
                bat.white = new GameObject().AddComponent<Light>();
                bat.red = new GameObject().AddComponent<Light>();
                // The red light starts off; the tests expect the sonar to turn it on.
                bat.red.enabled = false;
                bat.minWhite = 20;
                bat.maxWhite = 80;
                bat.maxRed = 60;
                bat.speedWhite = 30;
                bat.speedRed = 40;
            }
            // Two fruits, worth 1 and 5; a contact word naming "fruit" touches whichever is still
            // earlier in Engine.objects.
            new GameObject { tag = "fruit" }.AddComponent<fruit>().value = 1;
            new GameObject { tag = "fruit" }.AddComponent<fruit>().value = 5;
        }
        else if (scene == "Score")
        {
            // One Text per score, four in all.
            holder.AddComponent<ScoreScreen>().texts = Enumerable.Range(0, 4).Select(i => new GameObject().AddComponent<Text>()).ToArray();
        }
    }

    /// <summary>
    /// Runs one frame with the line's input; a scene loaded in it is built for the next frame.
    /// </summary>
    public static string Step(string line)
    {
        // Each space-separated word is one input: "click" presses the start button, "name=value"
        // sets an axis, "a@b" makes the first objects tagged a and b touch, and anything else is a
        // held button; for example "PL01_A PL01_LS_X=1 Pl01@fruit".
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            // A plain button word has neither separator, so its parts are not used.
            string[] parts = word.Split('=', '@');
            if (word == "click")
            {
                start.LoadScene();
            }
            else if (word.Contains('='))
            {
                // The axis holds for this frame only, since Engine.Frame clears the axes; a value
                // float.Parse cannot read throws.
                Input.axes[parts[0]] = float.Parse(parts[1]);
            }
            else if (word.Contains('@'))
            {
                GameObject first = Engine.objects.FirstOrDefault(o => o.tag == parts[0]);
                GameObject second = Engine.objects.FirstOrDefault(o => o.tag == parts[1]);
                // A contact naming a tag with no live object is dropped.
                if (first != null && second != null)
                {
                    Engine.Touch(first, second);
                }
            }
            else
            {
                Input.held.Add(word);
            }
        }
        // Every line, an empty one included, advances the clock by 0.1 s.
        Engine.Frame(0.1f);
        // A LoadScene call during the frame only changes the active name, so the new scene is
        // built here after the frame, and its scripts start on the next one.
        if (!Application.ended && SceneManager.GetActiveScene().name != built)
        {
            Load(SceneManager.GetActiveScene().name);
        }
        return Report();
    }

    static string Report()
    {
        // Starts with the clock to one decimal and the built scene's name.
        string report = Time.time.ToString("0.0") + " " + built;
        // One section per player, in the order the objects were created.
        foreach (movement move in Engine.objects.Select(o => o.GetComponent<movement>()).Where(m => m != null))
        {
            Vector2 velocity = move.GetComponent<Rigidbody2D>().velocity;
            Color trail = move.GetComponent<TrailRenderer>().startColor;
            LightBat bat = move.GetComponent<LightBat>();
            // Velocity is printed with up to two decimals, spot angles with one, and sounds as
            // play counts of dash, sonar and fruit.
            report += $" | {move.myself} score \"{move.textScore.text}\" velocity {velocity.x:0.##},{velocity.y:0.##}"
                + $" trail {trail.r},{trail.g},{trail.b} red {(bat.red.enabled ? "on" : "off")}"
                + $" spot {bat.white.spotAngle:0.#}/{bat.red.spotAngle:0.#}"
                + $" sounds {move.dash_sound.plays}/{move.sonar_sound.plays}/{move.fruit_sound.plays}";
        }
        if (built == "Game")
        {
            report += " | fruit " + Engine.objects.Count(o => o.tag == "fruit");
        }
        if (built == "Score")
        {
            // The four score texts, in the order of the texts array.
            report += " " + string.Join(" ", start.GetComponent<ScoreScreen>().texts.Select(t => t.text));
        }
        return report;
    }
}
