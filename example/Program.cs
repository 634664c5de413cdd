// The start of the program: plays the commands typed on standard input (or a file piped in) on
// the scene player and prints what each changed on screen.
using System;

public static class Program
{
	public static void Main()
	{
		new ScenePlayer().Play(Console.In, Console.Out);
	}
}
