using UnityEngine;

/// <summary>
/// Plays its frames each time its object is enabled, then sends the message named in message.
/// </summary>
public class FrameAnimator : MonoBehaviour {

	public Sprite[] frames;
	public float speed = 50;
	public string message = "OnFinish";

	private float time = 0;
	private bool playing = false;

	void OnEnable () {
		time = 0;
		playing = true;
	}

	void Update () {
		if (!playing)
			return;

		time += Time.deltaTime * speed;
		int frame = (int)time;
		if (frame >= frames.Length)
		{
			playing = false;
			SendMessage(message);
			return;
		}
		GetComponent<SpriteRenderer>().sprite = frames[frame];
	}
}
