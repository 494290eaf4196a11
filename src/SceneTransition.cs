/*
 * Runs fade transitions between scenes through one static instance, which is registered on Start
 * and immediately plays the fade-out. StartScene plays the fade-in and queues the target scene.
 * While the fade-in runs, music volume decays every frame. When the animation ends,
 * TransitionCallback calls OnFinish, which loads the queued scene after a fade-in or deactivates
 * both overlays after a fade-out.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneTransition : MonoBehaviour
{	
	private const string TRANSITION_SFX = "fade-in";
	public GameObject background;
	public FrameAnimator animation;
	public GameObject transitionIn;
	public GameObject transitionOut;

	/// <summary>
	/// An empty value means nothing is queued; StartScene uses it to ignore a second request.
	/// </summary>
	private string nextScene = string.Empty;
	private float time = 0;
	private bool inProgress = false;
	private string action;
	private static SceneTransition instance;
	
    void Start ()
    {
		SceneTransition.instance = this;
		this.Hide();
    }

	void Update ()
    {
		if (inProgress)
			this.Refresh();
    }

	private void Refresh ()
	{
		switch(this.action)
		{
		case "show":
			if (AudioController.instance.music != null)
			{
				// The volume is scaled each frame, not set, so it decays geometrically: after 20
				// frames about 0.36 of the starting volume remains.
				AudioController.instance.music.volume *= 0.95f;
			}
			break;
		}
	}

	public void OnFinish()
	{
		switch(this.action)
		{
		case "show":
			Application.LoadLevel(this.nextScene);
			break;
		default:
			this.transitionIn.SetActive(false);
			this.transitionOut.SetActive(false);
			break;
		}
	}

	private void Show()
	{
		AudioController.Play (TRANSITION_SFX, 0.3f);
		this.action = "show";
		this.transitionIn.SetActive(true);
		this.transitionOut.SetActive(false);
		this.time = 0;
		this.inProgress = true;
		this.Refresh();
	}

	private void Hide()
	{
		AudioController.Play ("fade-out", 0.3f);
		this.action = "hide";
		this.transitionIn.SetActive(false);
		this.transitionOut.SetActive(true);
		this.time = 0;
		this.inProgress = true;
		this.Refresh();
	}

	public static void StartScene(string scene)
	{
		// The instance check uses Unity's object truth test, which also fails for a destroyed
		// component.
		if (instance && instance.nextScene == string.Empty)
		{
			instance.Show();
			// Show does not read nextScene, so setting it afterwards works. It must be set before
			// OnFinish fires.
			instance.nextScene = scene;
		}
	}
}
