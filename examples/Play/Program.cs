using UnityEngine;

// The host's part and no more: loads the game the way Unity's first scene does, runs frames of the
// engine stand-in (which prints the log as it goes), then exits the way the application quits.
public static class Program
{
	public static void Main(string[] args)
	{
		Engine.Reset();
		Managers managers = SingletonMono<Managers>.I;
		Engine.Run(args.Length > 0 ? int.Parse(args[0]) : 120);
		managers.Exit();
	}
}
