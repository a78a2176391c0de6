using UnityEngine;

/// <summary>
/// Game state shared by the bus level's scripts. GAME_QUIT is true while the quit dialog is open.
/// </summary>
public class GameManager
{
	public static bool GAME_QUIT;

	// A (re)loaded level starts with no quit dialog up.
	public static void ResetData()
	{
		GAME_QUIT = false;
	}
}
