// The start, doing the part that Unity does: it builds the scene, plays one frame, then takes one step a
// line from standard input and writes the engine's lines for each step.
using System;
using System.Globalization;
using UnityEngine;

static class Program {
    static void Main() {
        var scene = new Scene();
        // Runs every Start and the first Update before the first step. Print shows only this
        // frame's lines, because the Scene constructor cleared its own.
        Engine.Play(Engine.frameTime);
        Print();
        string line;
        while ((line = Console.ReadLine()) != null) {
            // Only the first space splits, so "send A B" passes "A B" as the argument. An empty
            // line leaves step[0] empty and falls to the help line.
            var step = line.Trim().Split(new[] { ' ' }, 2);
            var arg = step.Length > 1 ? step[1] : "";
            double seconds;
            // This is a public field lookup: "ad SkipClicked" finds OnSkipClicked, and a name with
            // no field gives null, so that "ad" step falls to the help line.
            var callback = typeof(AdvrEventSystem).GetField("On" + arg);
            switch (step[0]) {
                case "look":
                    if (!scene.Look(arg)) Console.WriteLine("no object is named " + arg);
                    break;
                case "wait" when double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
                    Engine.Play(seconds);
                    break;
                case "send":
                    scene.se.gameObject.SendMessage(arg);
                    break;
                case "ad" when arg == "LoadFailed":
                    scene.se.Ads_LoadedFail = true;
                    break;
                case "ad" when callback != null:
                    var raise = (Delegate)callback.GetValue(scene.cube);
                    // Action<long> callbacks get 0 as their argument; plain Action callbacks get
                    // none.
                    raise.DynamicInvoke(raise is Action ? null : new object[] { 0L });
                    break;
                case "restart":
                    // The flag is set before rebuilding. Clear drops the old objects and pending
                    // coroutines so they get no more frames.
                    ScareElements.GameRestarted = true;
                    Engine.Clear();
                    scene = new Scene();
                    Engine.Play(Engine.frameTime);
                    break;
                default:
                    Console.WriteLine("steps: look NAME, wait SECONDS, send METHOD, ad EVENT (or LoadFailed), restart");
                    break;
            }
            Print();
        }
    }

    static void Print() {
        foreach (var line in Engine.lines) Console.WriteLine(line);
        Engine.lines.Clear();
    }
}
