/*
 * Picks door flag sprites and slides the station doors open when sensors report the player. Sensor
 * objects call OnTrigger: the near sensor sets the open flag, which Update animates over about a
 * second, and the door sensor fires the finish line.
 */
using UnityEngine;

public class SpaceStationContrller : MonoBehaviour {
	public GameObject nearSensor;
	public GameObject doorSensor;
	public GameObject door1;
	public GameObject door2;
	public GameObject doorSprite1;
	public GameObject doorSprite2;
	
	private bool doorOpened = false;
	private float doorProgress = 0;
	
	// Use this for initialization
	void Start () {
		int flagIndex = GetFlagIndex();
		if (doorSprite1 != null) {
			doorSprite1.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("flags/left/" + flagIndex.ToString());
		}
		if (doorSprite2 != null) {
			doorSprite2.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("flags/right/" + flagIndex.ToString());
		}
	}
	
	private int GetFlagIndex() {
		// A positive stored custom flag id takes priority over the language-based choice.
		if (Register.GetNumber("custom_flag_id") > 0) {
			return (int)Register.GetNumber("custom_flag_id");
		}
		// Unlisted languages map to flag 0, loading "flags/left/0" and "flags/right/0".
		switch (Application.systemLanguage) {
		case SystemLanguage.English:
			return 1;
		case SystemLanguage.Ukrainian:
			return 2;
		case SystemLanguage.Turkish:
			return 3;
		case SystemLanguage.Swedish:
			return 4;
		case SystemLanguage.Spanish:
			return 5;
		case SystemLanguage.Korean:
			return 6;
		case SystemLanguage.Russian:
			return 7;
		case SystemLanguage.Polish:
			return 8;
		case SystemLanguage.Japanese:
			return 10;
		case SystemLanguage.Italian:
			return 11;
		case SystemLanguage.German:
			return 12;
		case SystemLanguage.Estonian:
			return 14;
		case SystemLanguage.ChineseSimplified:
		case SystemLanguage.ChineseTraditional:
		case SystemLanguage.Chinese:
			return 16;
		case SystemLanguage.Belarusian:
			return 19;
		case SystemLanguage.French:
			return 21;
		default:
			return 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (doorOpened && doorProgress < 1f) {
			doorProgress += Time.deltaTime;
			// The cosine wobble is scaled by (1-p)·p, so it vanishes at p=0 and p=1; at p=1 value
			// is 1, putting door1 at x=3 and door2 at x=-3.
			float value = doorProgress + Mathf.Cos(Mathf.Pow(doorProgress, 3) * 30f)*(1-doorProgress) * 0.75f * doorProgress;
			door1.transform.localPosition = new Vector3(1 + value * 2, door1.transform.localPosition.y, door1.transform.localPosition.z);
			door2.transform.localPosition = new Vector3(-1 - value * 2, door1.transform.localPosition.y, door1.transform.localPosition.z);
		}
	}
	
	private void OpenDoors() {
		doorOpened = true;
	}
	
	public void OnTrigger(GameObject gameObject) {
		// Only the first near-sensor report starts the animation; later ones are ignored.
		if (gameObject.name == "Near Sensor" && !doorOpened) {
			OpenDoors();
		}
		if (gameObject.name == "Door Sensor") {
			GameObject.Find ("FinishLine").GetComponent<Finish>().TriggerFinish();
		}
	}
}
