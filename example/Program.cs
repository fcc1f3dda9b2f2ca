// The example host: builds one game's scene, then plays it on the commands typed one a line
// (see README) until the game ends. Unity's part is done by the stand-ins in stubs/.
using System;
using EduUtils.Interface;

if (args.Length == 0 || !Commands.Start(args[0], args.Length > 1 ? int.Parse(args[1]) : Environment.TickCount))
{
    Console.Error.WriteLine("usage: dotnet run --project example -- GAME [SEED]\ngames: " + string.Join(", ", Scenes.Names));
    return 1;
}
string line;
while (MainManager.Result == null && (line = Console.ReadLine()) != null)
    Commands.Do(line);
return 0;
