/*
 * Helpers that create GameObjects by name under an optional parent at a local position; Txt, Img
 * and Spr build on Go, Box builds on Spr, and Anim attaches a FrameAnimator of blank frames.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	// Small builders for the objects that a scene or prefab file would hold.
	public static class Build
	{
		public static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
		{
			GameObject go = new GameObject(name);
			// worldPositionStays false keeps the localPosition set next relative to the parent.
			if (parent != null) go.transform.SetParent(parent.transform, false);
			go.transform.localPosition = new Vector3(x, y, 0);
			if (tag != null) go.tag = tag;
			// Objects start active unless active is false.
			if (!active) go.SetActive(false);
			return go;
		}

		public static GameObject Txt(string name, GameObject parent, string text = "", float x = 0, float y = 0)
		{
			GameObject go = Go(name, parent, x, y);
			go.AddComponent<Text>().text = text;
			return go;
		}

		public static GameObject Img(string name, GameObject parent, float x = 0, float y = 0)
		{
			GameObject go = Go(name, parent, x, y);
			go.AddComponent<RectTransform>();
			go.AddComponent<Image>();
			return go;
		}

		public static GameObject Spr(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
		{
			GameObject go = Go(name, parent, x, y, tag, active);
			// Every sprite renderer gets its own blank Sprite.
			go.AddComponent<SpriteRenderer>().sprite = new Sprite();
			return go;
		}

		public static GameObject Box(string name, GameObject parent, float x, float y, float w, float h, string tag = null)
		{
			GameObject go = Spr(name, parent, x, y, tag);
			go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
			return go;
		}

		/// <summary>
		/// Returns the added component so a field can be set in the same expression.
		/// </summary>
		public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

		public static FrameAnimator Anim(GameObject go, int frames, string message = "OnFinish")
		{
			// FrameAnimator writes its frames into the object's SpriteRenderer, so one is added
			// when missing.
			if (go.GetComponent<SpriteRenderer>() == null) go.AddComponent<SpriteRenderer>();
			FrameAnimator animator = go.AddComponent<FrameAnimator>();
			animator.frames = new Sprite[frames];
			for (int i = 0; i < frames; i++) animator.frames[i] = new Sprite();
			animator.message = message;
			return animator;
		}
	}
}
