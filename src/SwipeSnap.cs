/*
 * Mouse and touch input feed the same OnDown, OnDrag and OnUp methods, which share the press
 * position and the container's start x. Dragging shifts the container by the pointer's horizontal
 * offset. Release rounds the position to a cell index, clamps it to cellCount.x pages and places
 * the container at minus index times cell width.
 */
using UnityEngine;

/// <summary>
/// Drags listContainer sideways with the mouse or a touch and snaps it to the nearest cell on release.
/// </summary>
public class SwipeSnap : MonoBehaviour {

	public GameObject listContainer;
	public Vector2 cellCount = new Vector2(1, 1);
	public Vector2 cellSize = new Vector2(350, 0);

	private int index = 0;
	private bool dragging = false;
	private float downX;
	private float startX;

	void Update () {
		if (Input.GetMouseButtonDown(0))
			OnDown(Input.mousePosition.x);
		else if (Input.GetMouseButton(0))
			OnDrag(Input.mousePosition.x);
		if (Input.GetMouseButtonUp(0))
			OnUp(Input.mousePosition.x);

		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
				OnDown(touch.position.x);
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				OnUp(touch.position.x);
			else
				OnDrag(touch.position.x);
		}
	}

	void OnDown (float x) {
		dragging = true;
		downX = x;
		startX = listContainer.transform.localPosition.x;
	}

	void OnDrag (float x) {
		if (dragging)
			SetX(startX + x - downX);
	}

	void OnUp (float x) {
		if (!dragging)
			return;
		OnDrag(x);
		dragging = false;
		// For example, with cell width 350, x of -480 gives 1.37, which rounds to slide 1 at x
		// -350.
		SwipeToSlide(Mathf.RoundToInt(-listContainer.transform.localPosition.x / cellSize.x));
	}

	void SetX (float x) {
		Vector3 position = listContainer.transform.localPosition;
		listContainer.transform.localPosition = new Vector3(x, position.y, position.z);
	}

	public void SwipeToSlide (int index) {
		this.index = Mathf.Clamp(index, 0, (int)cellCount.x - 1);
		SetX(-this.index * cellSize.x);
	}

	public void InitPaging (int pages) {
		cellCount.x = pages;
		SwipeToSlide(0);
	}
}
