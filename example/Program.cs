using System;
using UnityEngine;

/// <summary>
/// The host's part: makes the root "Game" with the Game component, as the scene would, and hands
/// standard input to the text player.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        new GameObject("Game").AddComponent<Game>();
        new Player().Run(Console.In, Console.Out);
    }
}
