// The host's part: the Android app's launch of a game scene, and for the apple game a played round.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        // Two arguments are needed: the scene number, then the finger values separated by spaces.
        // A missing or non-numeric first argument throws before anything runs.
        HostActivity host = new HostActivity { SceneNum = int.Parse(args[0]), FingerArray = args[1].Split(' ') };
        host.Install();
        SceneManager.Register("CatchApple 3", AppleScene.Build);

        new GameObject("StartControll").AddComponent<StartControll>();
        HostActivity.UnitySendMessage("StartControll", "ActionFinish", "");
        Console.WriteLine("Scene loaded: " + SceneManager.GetActiveScene().name);
        // Only scene 4001 goes on to play a round. Any other number stops after the load.
        if (host.SceneNum != 4001) return;

        Engine.RunFrame(1f / 30f);
        HostActivity.UnitySendMessage("WindAndContro", "StartButton", "");
        // Child 3 is ResultPanel in AppleScene's order. Frames of 1/30 s run until it is active,
        // and the loop has no other exit.
        GameObject result = GameObject.Find("Canvas").transform.GetChild(3).gameObject;
        while (!result.activeSelf) Engine.RunFrame(1f / 30f);
        HostActivity.UnitySendMessage("WindAndContro", "RequestAppleGrade", "");
        foreach (string call in host.Calls) Console.WriteLine("Host received: " + call);
    }
}
