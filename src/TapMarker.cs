/*
 * Fades a UI Image after a tap. BlinkOnce sets it white at alpha 0.5, and Update then lowers alpha
 * by 0.015 per frame until it clamps to 0 and the action clears.
 */
using UnityEngine;

public class TapMarker : MonoBehaviour {

	private string action = string.Empty;
	private float _alpha;

	void Start () {
		this.alpha = 0;
	}

	void Update () {
		switch(this.action)
		{
		case "blink-once":
			// Starting from 0.5, the fade reaches zero on the 34th frame, because 0.5 / 0.015 is
			// about 33.3.
			this.alpha -= 0.015f;
			if (this.alpha <= 0)
			{
				this.alpha = 0;
				this.action = string.Empty;
			}
			break;
		}
	}

	public void BlinkOnce()
	{
		this.action = "blink-once";
		this.alpha = 0.5f;
	}

	public float alpha
	{
		get {return this._alpha;}
		set
		{
			this._alpha = value;
			// Every assignment rewrites the Image color, so the object needs an Image component.
			GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1,this._alpha);
		}
	}
}
