// Stand-in for ChartBoostConnect, the game's wrapper of the Chartboost ad service that the main
// menu's MORE button calls. There are no ads here: ShowMoreGames reports failure, so the game shows
// its own failure screen.
public class ChartBoostConnect
{
	public static ChartBoostConnect instance = new ChartBoostConnect();

	/// <summary>Shows the "more games" page; false when it cannot be shown.</summary>
	public bool ShowMoreGames() { return false; }
}
