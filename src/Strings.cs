/// <summary>
/// Holds static display text: a title, descriptions looked up by position, and two notes.
/// </summary>
public static class Strings{
	
	//..list    
	public static string name = "ProWeapons Kit : FPS";
	
	/// <summary>
	/// Holds eight entries looked up by index, and slot 6 has no description text; each description
	/// packs several lines separated by \n.
	/// </summary>
	public static string[] weaponDesc = new string[]{
		"-Rapid-fire multi-barrel machine gun\n-Very accurate on short bursts\n-Inaccuracy increases on spray",
		"-Missile Launcher locks targets\n-Missile automatically finds a target if not locked\n-Right-Click to De-Lock the curent target",
		"-Automatic weapon\n-Very accurate on short bursts\n-Inaccuracy increases on spray\n-Right-Click to zoom in",
		"-Launches grenades which detonate upon collision\n-If no collision untill a set time, it will detonate\n-Right-Click to zoom in",
		"-Launches grenades which detonate after a set time\n-Right-Click to zoom in",
		"-Fires 10 bullets per shot\n-Bullets are scattered randomly\n-Very effective short range weapon",
		string.Empty,//..no Rifle is present in this set
		"-A simple rocket launcher\n-No target locking\n-Missile moves along the launch direction"
	};
	
	/// <summary>
	/// The embedded newline makes this note span two lines when drawn.
	/// </summary>
	public static string animNote = "'Weapon-Animations' NOT Needed\nScript-Generated Weapon Effects";
	
	public static string scrollNote = "Scroll Middle-Mouse Button to Change Weapons";
}
