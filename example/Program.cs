/*
 * Echoes each console line and prints the scene's resulting screen until input ends.
 */
using System;

Scene scene = new Scene ();
Console.WriteLine ("The game runs. " + scene.Type ("help"));
string line;
while ((line = Console.ReadLine ()) != null) {
	Console.WriteLine ("> " + line);
	Console.Write (scene.Type (line));
}
