// The game's LocationType: the kind of a marker on the world map (FlexiMapLocation, FlexiMenuMap).
public enum LocationType {
	// opens its group of area locations
	main_location,
	// a stage: opens the stage's level list
	area_location,
	adventure,
	classic_mode,
	multiplayer_mode,
	human_base
}
