// Plays the game from typed commands; see the README.
using System;

Game.Start();
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    string said = Game.Run(line);
    if (said != null) Console.WriteLine(said);
}
