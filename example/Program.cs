using System;
using System.IO;

public static class Program
{
  public static void Main(string[] args)
  {
    UnityEngine.Host.Quiet = true;
    Game.Start(args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "saves"));
    bool any = false;
    string line;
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
