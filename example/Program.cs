// The start: loads the scene, shows its first frame, then plays "tap NAME" and "wait S" lines from
// standard input, printing the screen after each.
using System;

Scene scene = Scene.Load("PlayerPrefs.txt");
Console.WriteLine(scene.Show());
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    Console.WriteLine(scene.Do(line));
}
