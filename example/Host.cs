/*
 * Applies one text command to the running game. Key and mouse commands set Input. The type command
 * fills a TMP input field and call invokes a method, both found through Member on the first active
 * component of a named class. The show command returns Show's report. A command that succeeds ends
 * with one EngineLoop.Step, so a key press or button-down is seen by that frame's Update and then
 * cleared. A command that throws returns its message and steps no frame.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Object = UnityEngine.Object;

/// <summary>
/// Turns one typed command into the engine's input, then runs one frame. Returns what the command
/// prints: a `show`, or a one-line error.
/// </summary>
public static class Host
{
    public static string Run(string line)
    {
        // At most three words, so the text of type keeps its spaces; an empty line has no words[0]
        // and fails with an index error.
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string output = "";
        try
        {
            switch (words[0])
            {
                case "key":
                    Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0f);
                    break;
                case "down":
                case "up":
                    Input.SetMouseButton(int.Parse(words[1]), words[0] == "down");
                    break;
                case "type":
                    FieldInfo field = (FieldInfo)Member(words[1], out object component);
                    ((TMP_InputField)field.GetValue(component)).text = words.Length > 2 ? words[2] : "";
                    break;
                case "call":
                    Call(words[1], words.Length > 2 ? words[2] : null);
                    break;
                case "wait":
                    // The loop runs count minus one frames and the step after the switch adds the
                    // last, so wait 3 runs three frames and wait 0 still runs one.
                    for (int frame = 1; frame < int.Parse(words[1]); frame++)
                    {
                        EngineLoop.Step();
                    }
                    break;
                case "show":
                    output = Show();
                    break;
                default:
                    throw new ArgumentException("unknown command " + words[0]);
            }
        }
        catch (Exception e)
        {
            return "error: " + e.Message + "\n";
        }
        EngineLoop.Step();
        return output;
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    // "Component.member": the first active component of that class, and its member by name.
    static MemberInfo Member(string path, out object component)
    {
        string[] parts = path.Split('.');
        Type type = typeof(drawCard).Assembly.GetType(parts[0]) ?? throw new ArgumentException("no class " + parts[0]);
        component = Object.FindObjectsOfType(type).FirstOrDefault() ?? throw new ArgumentException("no active " + parts[0]);
        // Only the part after the last dot names the member; if several members share the name,
        // the first one GetMember returns is used.
        return type.GetMember(parts.Last(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault()
            ?? throw new ArgumentException("no member " + path);
    }

    // What a UI button or input event calls, with its one argument, if any.
    static void Call(string path, string argument)
    {
        MethodInfo method = (MethodInfo)Member(path, out object component);
        // Every parameter gets the same argument, converted with the invariant culture; a method
        // without parameters ignores it.
        object[] arguments = method.GetParameters()
            .Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        // With DoNotWrapExceptions the method's own exception, not a TargetInvocationException,
        // reaches the error line.
        method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }

    // The active texts by object name, then the map from the top row: '.' unowned, else the owner.
    static string Show()
    {
        StringBuilder text = new StringBuilder();
        foreach (Component label in Object.FindObjectsOfType<Component>())
        {
            string shown = (label as TMP_Text)?.text ?? (label as Text)?.text;
            if (shown != null)
            {
                text.AppendLine(label.name + ": " + shown);
            }
        }
        TilemapManager tileMan = Object.FindObjectOfType<TilemapManager>();
        if (tileMan != null)
        {
            BoundsInt bounds = tileMan.tilemap.cellBounds;
            for (int y = bounds.max.y - 1; y >= bounds.min.y; y--)
            {
                for (int x = bounds.min.x; x < bounds.max.x; x++)
                {
                    bool land = tileMan.tileDataDict.TryGetValue(new Vector3Int(x, y, 0), out TileData tile);
                    // Rows run from the top down and cells left to right: a space where
                    // tileDataDict has no cell, '.' for kingdom 0, else the index modulo 36 as a
                    // digit or letter, so kingdom 11 prints b and kingdom 37 prints 1.
                    text.Append(!land ? ' ' : tile.kingdomIndex == 0 ? '.' : "0123456789abcdefghijklmnopqrstuvwxyz"[tile.kingdomIndex % 36]);
                }
                text.AppendLine();
            }
        }
        return text.ToString();
    }
}
