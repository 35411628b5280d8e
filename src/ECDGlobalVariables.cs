/// <summary>
/// Static game state shared by scripts: bullet count, sound level and flags.
/// </summary>
public static class ECDGlobalVariables{
	
	public static int User_Bullets = 100;
	public static float Sound = 1;
	public static bool isGameover, isPause, isLevelComplate, Siren, TimeTrialMood, ObjectiveMood;
}
