using UnityEngine;

public class SwitchBranchButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Plays the tap sound, then toggles the chapter list.
	/// </summary>
	public void OnClick(){
		AudioController.PlayTap();
		ChapterSelect.instance.SwitchChaptersList();
	}
}
