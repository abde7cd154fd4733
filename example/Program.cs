// The start: loads the gameplay scene and takes a player's commands, one a line, until the input ends.
using System;

Console.WriteLine("commands: " + Host.commands);
var host = new Host();
host.Show();
string line;
// Stops at the end of input, or when Do returns false.
while ((line = Console.ReadLine()) != null && host.Do(line))
{
}
