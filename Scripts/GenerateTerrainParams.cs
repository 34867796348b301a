// The game's GenerateTerrainParams: a scene object's terrain settings and the current ones.
using UnityEngine;

/// <summary>
/// Holds the terrain parameters of a scene object (the game controller, a map menu). The menus
/// copy theirs into current_params before loading the game, and MyWorld takes the game
/// controller's when current_params is still null.
/// </summary>
public class GenerateTerrainParams : MonoBehaviour
{
	public static TerrainParams current_params;

	public TerrainParams terrain_params = new TerrainParams();
}
