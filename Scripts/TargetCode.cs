// The game's TargetCode: what a Target is to the local player; TargetService colours its indicators by it.
public enum TargetCode {
	Environment,
	Self,
	Hostile,
	Friendly
}
