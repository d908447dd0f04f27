/*
 * Starts the game from command-line options, then runs each standard-input line as a game command
 * until the input ends or a command returns false.
 */
using System;
using System.IO;

public static class Program
{
  public static void Main(string[] args)
  {
    UnityEngine.Host.Quiet = true;
    // The save folder and, as Unity's player takes them, -screen-width W -screen-height H.
    string saves = Path.Combine(Environment.CurrentDirectory, "saves");
    int width = 1280, height = 720;
    for (int i = 0; i < args.Length; i++)
    {
      // Any other argument, including a size flag with nothing after it, becomes the save folder,
      // and the last one wins.
      if (args[i] == "-screen-width" && i + 1 < args.Length) width = int.Parse(args[++i]);
      else if (args[i] == "-screen-height" && i + 1 < args.Length) height = int.Parse(args[++i]);
      else saves = args[i];
    }
    Game.Start(saves, width, height);
    bool any = false;
    string line;
    // Peek ends a redirected input once no data is left.
    while (!Console.IsInputRedirected || Console.In.Peek() >= 0)
    {
      if ((line = Console.ReadLine()) == null) break;
      any = true;
      if (!Game.Command(line)) return;
    }
    if (!any)
    {
      Game.Command("seconds 3");
      Game.Command("state");
    }
  }
}
