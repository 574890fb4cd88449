// The start: plays the host's part of the Unity engine for the game (its body comes with the start issue).
public static class Program
{
	public static int Main(string[] args)
	{
		System.Console.WriteLine("usage: dotnet run --project example -- SCRIPT");
		return 0;
	}
}
