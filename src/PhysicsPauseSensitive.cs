/*
 * Freezes a Rigidbody2D while paused. OnPauseGame stores velocity and position and makes the body
 * kinematic and still. Update pins it to the stored spot each frame, and OnResumeGame restores
 * both and makes it dynamic again.
 */
using UnityEngine;

public class PhysicsPauseSensitive : MonoBehaviour 
{
    private Vector3 velocity;
    private Vector3 position;

    private Rigidbody2D rigidbody;

    protected bool paused = false;

    void Start()
    {
        rigidbody = GetComponent<Rigidbody2D>();
    }

    public void OnPauseGame()
    {
        paused = true;
        if (rigidbody != null)
        {
            velocity = rigidbody.velocity;
            position = rigidbody.transform.position;
            rigidbody.isKinematic = true;
            rigidbody.velocity = Vector3.zero;
        }
    }

    public void OnResumeGame()
    {
        paused = false;
        if (rigidbody != null)
        {
            rigidbody.velocity = velocity;
            rigidbody.transform.position = position;
            rigidbody.isKinematic = false;
        }
    }
	
	void Update () 
    {
        if (paused && rigidbody != null)
        {
            rigidbody.transform.position = position;
        }
	}
}
