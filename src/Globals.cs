public static class Globals {
	// The level chosen in the main menu; static, so it outlives the scene load.
	public static int currentLevelNumber;
}
