using UnityEngine;

public class TestLevelScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Level button names must have the form "x_N" with an integer N. Otherwise Split or
		// int.Parse throws.
		GameObject[] levelButtons = GameObject.FindGameObjectsWithTag("Level");

		foreach (var levelButton in levelButtons) {
			char delimiter = '_';
			string[] split = levelButton.name.Split(delimiter);
			int currentLevel = int.Parse(split[1]);
			// Calls StartLevel for every button numbered above zero.
			if (currentLevel > 0) {
				Game.instance.StartLevel(currentLevel);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
