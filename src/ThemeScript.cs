/*
 * On start, tells the tagged level's LevelScript that the theme has loaded, then picks a looping
 * music track from the theme object's name.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThemeScript : MonoBehaviour
{

static Dictionary<string, int> themePrices;

// Use this for initialization
void Start()
{
		GameObject level = GameObject.FindGameObjectWithTag("Level");
		if (level != null)
		{
				LevelScript levelScript = level.GetComponent<LevelScript>();
				if (levelScript != null)
				{
						levelScript.OnThemeLoad();
				}
		}

		// This drops the last seven characters, the "(Clone)" that Unity appends to instantiated
		// objects, so "outskirts(Clone)" becomes "outskirts". A name shorter than seven characters
		// throws.
		gameObject.name = gameObject.name.Substring(0, gameObject.name.Length - 7);

		// Names matched by no case leave the current music unchanged.
		switch (gameObject.name)
		{
		case "vega_purple":
		case "vega_blue":
		case "vega_yellow":
				AudioController.PlayMusic("vega");
				break;
		case "military_base":
				AudioController.PlayMusic("military");
				break;
		case "space_station":
				AudioController.PlayMusic("mks");
				break;
		case "outskirts":
				AudioController.PlayMusic("outskirt");
				break;
		case "atmosphere":
		case "open_space":
				AudioController.PlayMusic("space");
				break;
		case "pixel_japan":
				AudioController.PlayMusic("ambience-pixel");
				break;
		}
}

// Update is called once per frame
void Update()
{
}

public void OnLevelLoad() {}
}
