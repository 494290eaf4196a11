/*
 * Builds a camera, a kinematic rocket with left and right fire particle systems, and an audio
 * controller by hand, then steps frames and feeds keys and touches through Host. It checks that
 * the rocket settles upright on the floor, that it turns and fires only while D is held, and that
 * a second finger pressed and lifted does not stop the first.
 */
using UnityEngine;
using Xunit;

public class EngineTests
{
	[Fact]
	public void RocketFallsToTheFloorAndTurnsWhileOneTurbineKeyIsHeld()
	{
		// Host and Game keep static state across tests, so both are reset first.
		Host.Reset();
		Game.paused = false;
		new GameObject("ViewCamera").AddComponent<CameraController>();
		GameObject rocket = new GameObject("Rocket1");
		rocket.AddComponent<Rigidbody2D>().isKinematic = true;
		RocketController controller = rocket.AddComponent<RocketController>();
		controller.particleFireLeft = new GameObject("Left Fire", typeof(ParticleSystem));
		controller.particleFireRight = new GameObject("Right Fire", typeof(ParticleSystem));
		rocket.transform.position = new Vector3(0, 3, 0);
		// The rocket's Start plays its jet sound before the AudioController, made after it, starts.
		AudioController.instance = null;
		Host.RegisterAsset("sounds/jet4", new AudioClip());
		new GameObject("AudioController").AddComponent<AudioController>();

		Host.Frames(100);
		Assert.Equal("Rocket", rocket.name);
		// Starting at y 3, the rocket must rest at y 1 after 100 frames.
		Assert.Equal(1f, rocket.transform.position.y, 3);
		Assert.Equal(0f, rocket.transform.eulerAngles.z, 3);

		Host.KeyDown(KeyCode.D);
		Host.Frames(20);
		Assert.True(controller.particleFireRight.GetComponent<ParticleSystem>().isPlaying);
		Assert.InRange(rocket.transform.eulerAngles.z, 5f, 90f);

		Host.KeyUp(KeyCode.D);
		Host.Frames(1);
		Assert.False(controller.rightTurbineActive);
		Assert.False(controller.particleFireRight.GetComponent<ParticleSystem>().isPlaying);

		// Finger 0 holds the left half; a second finger pressed and lifted there leaves it burning.
		Host.Touch(0, TouchPhase.Began, 100, 300);
		Host.Frames(1);
		Host.Touch(1, TouchPhase.Began, 120, 300);
		Host.Frames(1);
		Host.Touch(1, TouchPhase.Ended, 120, 300);
		Host.Frames(1);
		Assert.True(controller.leftTurbineActive);
		Assert.Empty(Host.errors);
	}
}
