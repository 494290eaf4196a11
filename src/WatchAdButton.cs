using UnityEngine;
using UnityEngine.UI;

public class WatchAdButton : MonoBehaviour {

	public GameObject label;

	// Use this for initialization
	void Start () {
		if(label != null){
		// The reward amount shown comes from the "ad-lifes-count" game value.
		label.GetComponent<Text>().text = "+" + Game.GetIntValue("ad-lifes-count");
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnStartShow(){
		AdController.ShowAdNow(AdController.BONUS_TYPE_LIFES);
	}
}
