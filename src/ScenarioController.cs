/*
 * Runs a level's scripted dialog. Start tries the "start" lines of Game.currentLevel, and each
 * OnTap drops the shown line and shows the next. When the lines run out, or none exist,
 * OnDialogEnd opens the result modal after a "finish" dialog, or else the tutorial or play.
 * Calling StartDialog again, for "finish", refills the shared list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Shows the json/scenario lines of a level's start or finish dialog, one per tap.
/// </summary>
public class ScenarioController : MonoBehaviour {

	public static ScenarioController instance;

	public GameObject text;

	private List<JSONNode> lines = new List<JSONNode>();
	private string type = string.Empty;

	void Awake () {
		instance = this;
	}

	void Start () {
		if (!StartDialog("start", Game.currentLevel.id))
		{
			this.OnDialogEnd();
		}
	}

	/// <summary>
	/// Returns false when the level has no lines of this type.
	/// </summary>
	public bool StartDialog(string type, int levelId)
	{
		// The scenario file is loaded and parsed again on every call.
		TextAsset txt = Resources.Load("json/scenario", typeof(TextAsset)) as TextAsset;
		JSONArray records = JSON.Parse(txt.text)["RECORDS"].AsArray;

		lines.Clear();
		for (int i = 0; i < records.Count; i++)
		{
			if (records[i]["level_id"].AsInt == levelId && records[i]["type"].Value == type)
				lines.Add(records[i]);
		}
		// Lines are shown in ascending "order"; a missing order reads as 0.
		lines.Sort(delegate(JSONNode a, JSONNode b) {
			return a["order"].AsInt.CompareTo(b["order"].AsInt);
		});

		if (lines.Count == 0)
			return false;

		this.type = type;
		GameUI.GetInstance().ShowModal("scenario");
		this.ShowLine();
		return true;
	}

	public void OnTap()
	{
		lines.RemoveAt(0);
		if (lines.Count > 0)
			this.ShowLine();
		else
			this.OnDialogEnd();
	}

	private void ShowLine()
	{
		text.GetComponent<Text>().text = lines[0]["text"].Value;
	}

	private void OnDialogEnd()
	{
		if (type == "finish")
		{
			GameUI.GetInstance().ShowModal("result");
			ResultModal.GetInstance().Init(LevelController.GetInstance().currentResult);
		}
		else if (Game.currentLevel.NeedTutorial())
		{
			GameUI.GetInstance().ShowTutorial();
		}
		else
		{
			LevelController.GetInstance().OnStartPlay();
		}
	}
}
