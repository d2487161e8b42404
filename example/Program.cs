/*
 * Builds the scene named by the first argument, runs each later argument as a step through Scenes,
 * then prints the resulting state as text. A missing or non-numeric scene number, or a step that
 * Scenes cannot read, prints the message, the usage line and exit code 1. An exception of any
 * other type thrown by the scripts is not caught. The report gives the level, then each live
 * object in creation order with its position, its angles and its components' fields, then Globals
 * and the saved keys sorted by key.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// dotnet run --project example -- SCENE [STEP...]: loads the scene, runs the steps, then prints
/// the level loaded, every object with what its components show, Globals and the saved keys.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        try
        {
            // With no arguments the empty string fails to parse, which throws FormatException and
            // so lands in the usage branch.
            Scenes.Load(int.Parse(args.FirstOrDefault() ?? "", CultureInfo.InvariantCulture));
            foreach (string step in args.Skip(1))
            {
                // Steps run in order on whatever scene the step before left loaded, so names in
                // later steps refer to the new scene after a level change.
                Scenes.Step(step);
            }
        }
        catch (Exception error) when (error is ArgumentException or FormatException)
        {
            Console.Error.WriteLine(error.Message);
            Console.Error.WriteLine("usage: dotnet run --project example -- SCENE [tap:NAME | wait:SECONDS | enter|stay|exit:TRIGGER:ID | hit:ID:OTHER:NX | crash:ID:DIR]...");
            return 1;
        }
        Console.WriteLine("level " + Scenes.level);
        foreach (GameObject shown in GameObject.live)
        {
            Console.Write($"{shown.name} at {Show(shown.transform.position)} angles {Show(shown.transform.eulerAngles)}");
            foreach (Component component in shown.components.Where(c => c is not Transform))
            {
                Console.Write(" | " + component.GetType().Name + Fields(component, BindingFlags.Instance | BindingFlags.DeclaredOnly));
            }
            Console.WriteLine();
        }
        // A null owner selects Globals, read with static flags. Components instead show only the
        // public instance fields they declare themselves, so name from Object is not repeated.
        Console.WriteLine("Globals" + Fields(null, BindingFlags.Static));
        Console.WriteLine("PlayerPrefs" + string.Concat(PlayerPrefs.saved.Select(pair => $" {pair.Key}={pair.Value}")));
        return 0;
    }

    static string Fields(object owner, BindingFlags flags) =>
        string.Concat((owner?.GetType() ?? typeof(Globals)).GetFields(BindingFlags.Public | flags).Select(f => $" {f.Name}={Show(f.GetValue(owner))}"));

    /// <summary>
    /// Order matters here: string comes before IEnumerable so text is quoted rather than split into
    /// characters, and Material comes before UnityEngine.Object so a material prints its properties
    /// rather than its name. Adding 0.0 turns the negative zero that rounding leaves, for example
    /// from -0.0004, into 0, so it prints as 0 and not -0. For a colour only the alpha is printed.
    /// </summary>
    static string Show(object value) => value switch
    {
        null => "none",
        float number => (Math.Round(number, 3) + 0.0).ToString(CultureInfo.InvariantCulture),
        string text => '"' + text.Replace("\n", "\\n") + '"',
        Vector3 v => $"({Show(v.x)}, {Show(v.y)}, {Show(v.z)})",
        Vector2 v => $"({Show(v.x)}, {Show(v.y)})",
        Quaternion q => $"({Show(q.x)}, {Show(q.y)}, {Show(q.z)}, {Show(q.w)})",
        Color color => "alpha " + Show(color.a),
        Material material => $"[color {Show(material.color)}, offset {Show(material.mainTextureOffset)}"
            + string.Concat(material.textures.Select(t => $", {t.Key} {Show(t.Value)}"))
            + string.Concat(material.floats.Select(f => $", {f.Key} {Show(f.Value)}")) + "]",
        UnityEngine.Object named => named.name,
        IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Show)) + "]",
        _ => value.ToString(),
    };
}
