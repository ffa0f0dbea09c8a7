/*
 * Gives the tests one way into the city level, plus lookups by object name and console capture.
 * Engine and Console.Out are shared static state, so parallel runs are turned off for the
 * assembly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens the example's scenes afresh through the engine stand-in, as the host does.
/// </summary>
public static class Play
{
    public static GamePlayUiController City(Action<GameController> beforeStart = null)
    {
        Engine.Reset();
        Scenes.Setup();
        Engine.OpenScene("Env 1 city");
        // Runs before the first Engine.Step, on the scene's first object.
        beforeStart?.Invoke(Engine.objects[0].GetComponent<GameController>());
        Engine.Step(0.1f);
        return GameController.Instance.uiController;
    }

    public static GameObject[] InPlay(string name)
    {
        return Engine.objects.Where(gameObject => gameObject.name == name && gameObject.activeInHierarchy).ToArray();
    }

    public static T[] Spawned<T>(string name)
    {
        // Objects lacking T give null entries.
        return Engine.objects.Where(gameObject => gameObject.name == name).Select(gameObject => gameObject.GetComponent<T>()).ToArray();
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            // Restoring in finally keeps a throwing action from leaving later output captured.
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
