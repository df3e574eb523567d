// The engine's part: load the room, then pass the player's taps and waiting to it and show the screen.
using System;

Room.Start();
Console.Write(Room.Screen());
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
	Room.Command(line.Trim());
	Console.Write(Room.Screen());
}
