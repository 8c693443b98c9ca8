using System;
using System.Globalization;
using System.Linq;

/// <summary>
/// Runs the scene one frame a line of standard input: "H V", axis values from -1 to 1, with "jump"
/// added to hold the Jump button. A blank line is a neutral frame; the input's end ends the run.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var scene = new GameScene();
        scene.Start();

        var inputHistory = scene.InputDisplay.TextInputHistory.text;
        string line;

        for (var frame = 1; null != (line = Console.ReadLine()); frame++)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var axes = words.Where(w => w != "jump").Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();

            scene.Frame(axes.ElementAtOrDefault(0), axes.ElementAtOrDefault(1), words.Contains("jump"));

            Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
                "frame {0} | {1} | {2} {3} | speed {4} {5} | velocity ({6:0.00}, {7:0.00}) height {8:0.00} | sprite {9}",
                frame,
                scene.InputDisplay.TextGap.text,
                scene.ScriptDisplay.TxtCurrentScript.text,
                scene.ScriptDisplay.TxtCurrentScriptTime.text,
                scene.LimiterIndicator.Text.text,
                scene.LimiterIndicator.Text.color,
                scene.Body.velocity.x,
                scene.Body.velocity.y,
                scene.Body.position.y,
                scene.Sprite.color));

            if (inputHistory != scene.InputDisplay.TextInputHistory.text)
            {
                inputHistory = scene.InputDisplay.TextInputHistory.text;
                Console.WriteLine(inputHistory);
            }
        }
    }
}
