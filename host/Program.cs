using System;
using System.IO;

/// <summary>
/// Starts the game headless: dotnet run --project host -- [--save DIR] [--seed N] [COMMAND_FILE].
/// Commands come from the file or, without one, from standard input; the save folder defaults to
/// $GAME_SAVE_DIR or ./save.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        string saveDir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? "save";
        int seed = Environment.TickCount;
        TextReader commands = Console.In;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--save")
            {
                saveDir = args[++i];
            }
            else if (args[i] == "--seed")
            {
                seed = int.Parse(args[++i]);
            }
            else
            {
                commands = File.OpenText(args[i]);
            }
        }
        Directory.CreateDirectory(saveDir);
        using (var host = new GameHost(Path.GetFullPath(saveDir), seed, Console.WriteLine))
        {
            string line;
            while ((line = commands.ReadLine()) != null && host.Execute(line))
            {
            }
        }
        return 0;
    }
}
