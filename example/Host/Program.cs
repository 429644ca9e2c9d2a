// The host example: starts the game's part, then reads one command per line from standard input,
// which may be a script of commands. See README for the options and commands.
using System;
using WomenInCalradia.Host;

SessionOptions options = new SessionOptions();
for (int i = 0; i < args.Length; i++)
{
    switch (args[i])
    {
        case "--game": options.GameFolder = args[++i]; break;
        case "--module": options.ExtraModules.Add(args[++i]); break;
        case "--config": options.ConfigFile = args[++i]; break;
        case "--option":
            string[] pair = args[++i].Split('=', 2);
            options.MenuOptions[pair[0]] = bool.Parse(pair[1]);
            break;
        default:
            Console.Error.WriteLine($"Unknown option {args[i]}. Options: --game <folder>, --module <id>, --config <file>, --option <Name>=<true|false>");
            return 2;
    }
}

Session session = new Session(options);
session.Start();
Console.WriteLine("Type 'help' for the commands, 'quit' to stop.");
string line;
while ((line = Console.ReadLine()) != null)
{
    line = line.Trim();
    if (line.Length == 0 || line.StartsWith("#")) continue;
    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
    if (line == "quit") break;
    session.Execute(line);
}
return 0;
