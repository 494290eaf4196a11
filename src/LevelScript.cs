using UnityEngine;

/// <summary>
/// The level prefab's root, tagged "Level". ThemeScript calls OnThemeLoad once the theme starts.
/// </summary>
public class LevelScript : MonoBehaviour {

	public void OnThemeLoad () {
	}
}
