/*
 * Snapshots the rocket and camera into a public list once per Update, so the list grows by one
 * frame for every rendered frame of active play.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Records one frame of the rocket's flight per Update, which LevelController.Rollback reads.
/// </summary>
public class ReplayController : MonoBehaviour {

	public List<ReplayFrame> frames = new List<ReplayFrame>();

	void Update () {
		LevelController level = LevelController.GetInstance();
		RocketController rocket = RocketController.instance;
		// Skips frames before the start, while paused and after the level finished or failed, so
		// only live flight is recorded.
		if (rocket == null || level == null || !level.started || Game.paused || level.finished || level.failed)
			return;

		ReplayFrame frame = new ReplayFrame();
		frame.position = rocket.transform.position;
		frame.impulse = rocket.GetImpulse();
		frame.rotation = rocket.transform.eulerAngles.z;
		frame.spin = rocket.spin;
		frame.leftTurbineActive = rocket.leftTurbineActive;
		frame.rightTurbineActive = rocket.rightTurbineActive;
		frame.cameraPosY = CameraController.GetInstance().transform.position.y;
		frames.Add(frame);
	}
}
