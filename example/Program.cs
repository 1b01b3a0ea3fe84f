using System;
using System.IO;
using UnityEngine.SceneManagement;

// Commands come one a line from standard input, or from the file named as the first argument.
GamePlayScene.Register();
SceneManager.LoadScene("GamePlay");
TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
for (string line; (line = input.ReadLine()) != null; )
{
    if (args.Length > 0 || Console.IsInputRedirected)
    {
        Console.WriteLine("> " + line);
    }
    try
    {
        Commands.Execute(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.Message);
    }
}
