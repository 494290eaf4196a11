/*
 * Player rocket with its own 2D motion model. Left and right turbines, toggled by keys or by
 * touches on each half of the screen, add spin and thrust along the rocket's facing. processPhysic
 * integrates an impulse vector with drag, a speed cap and gravity, then writes position directly,
 * keeping x within -5..5 and y at 1 or above. Hitting a Platform-tagged object explodes the rocket
 * and reports failure to LevelController; Collectable hits are reported as collections. Start
 * publishes the static instance, points the camera at the rocket and starts a looped jet sound
 * whose volume follows turbine use.
 */
using UnityEngine;

public class RocketController : MonoBehaviour {

	public static RocketController instance;

	public GameObject particleFireLeft;
	public GameObject particleFireRight;
	public KeyCode turbineLeftKeyCode = KeyCode.A;
	public KeyCode turbineRightKeyCode = KeyCode.D;
	public GameObject destroyEffect;



	public string jetSoundName = "jet4";

	private Rigidbody2D rb2d;
	/// <summary>
	/// Velocity in units per 50 fps frame; position advances by impulse × getDeltaTime each frame.
	/// </summary>
	private Vector2 impulse;
	public float spin=0;
	/// <summary>
	/// Added to impulse.y each frame, scaled by gravityScale, while impulse.y is above -gravityMax.
	/// </summary>
	private float gravity = -0.005f;
	public float gravityScale=1;
	
	public float tractionLeftScale=1;
	public float tractionRightScale=1;
	
	public float breakFactor = 0.98f;

	public float gravityMax = 3;
	public float maxSpin=2;
	
	/// <summary>
	/// Thrust per 50 fps frame at full power: both turbines at scale 1 add 0.01 along the facing.
	/// </summary>
	private float tractionPower = 0.01f;
	public float tractionMax = 0.25f;
	public float spinIncreaseSpeed=0.2f;
	
	public bool leftTurbineActive = false;
	public bool rightTurbineActive = false;
	
	/// <summary>
	/// Finger ids holding each turbine, or -1 when free; a second touch on a side already held is
	/// ignored.
	/// </summary>
	private int leftTouch=-1;
	private int rightTouch=-1;
	private bool dead = false;
	private bool paused = false;
    /// <summary>
    /// When set, the right turbine starts on and rightTurbineOff turns it back on, so only the left
    /// turbine is switchable.
    /// </summary>
    public bool turbineRightAlwaysOnActive = false;

	private AudioSource jetSource;
	private float jetVolume = 0;
	
	void Start () {

		this.gameObject.name = "Rocket";

		instance = this;
		
		this.particleFireRight.GetComponent<ParticleSystem>().Stop();
		this.particleFireLeft.GetComponent<ParticleSystem>().Stop();
		
		rb2d = GetComponent<Rigidbody2D>();
		
		this.particleFireLeft.gameObject.GetComponent<ParticleSystem>().Stop();
		this.particleFireRight.gameObject.GetComponent<ParticleSystem>().Stop();
        
        if (this.turbineRightAlwaysOnActive)
        {
            this.rightTurbineOn();
        }
		
		// The jet loops silently at first, and Update raises its volume; every later use checks
		// the source for null.
		this.jetSource = AudioController.Play(this.jetSoundName);
		if (this.jetSource != null)
		{
			this.jetSource.loop = true;
			this.jetSource.volume = 0;
		}

		CameraController.GetInstance().target = this.gameObject;
	}
	
	public bool GetPaused()
    {
        return this.paused;
    }
    
    void OnCollisionEnter2D(Collision2D collision) 
    { 
        if (collision.gameObject.tag == "Platform")
        {
            this.explode();
            LevelController.GetInstance().OnFailed();
        }
        else if (collision.gameObject.tag == "Collectable")
        {
            LevelController.GetInstance().OnCollect(collision.gameObject);
        }
    }

	public void stopJet()
	{
		if (jetSource != null)
		{
			this.jetSource.Stop ();
		}
	}

    
    public void explode()
    {
		if (!dead)
		{
			AudioController.Play("boom", 3);
			dead = true;
			GameUI.escAvailable = false;
            
            if (destroyEffect != null)
            {
                // The effect shares the rocket's parent and local position, so it appears where
                // the rocket was.
                GameObject effect = Object.Instantiate(destroyEffect);
                effect.transform.SetParent(this.gameObject.transform.parent);
                effect.transform.localPosition = this.gameObject.transform.localPosition;
            }
            
            // Destruction takes effect at the end of the frame, so the squashed scale and the
            // stopJet call below still act on this object.
            this.transform.localScale = new Vector3(0.2f, 5, 1);
            DestroyObject(this.gameObject);
            
            this.stopJet();
		}
    }
    
    private float getCurrentTractionPower()
    {
        float power = 0;
        if (this.leftTurbineActive)
        {
            // Each turbine adds half of full power; for example, one turbine at scale 1 gives 0.5
            // and both give 1, before tractionPower and frame time apply.
            power += 0.5f*tractionLeftScale;
        }
        if (this.rightTurbineActive)
        {
            power += 0.5f*tractionRightScale;
        }
		return power * this.tractionPower * this.getDeltaTime();
    }
    
    private Vector2 getCurrentTractionDirection()
    {
        Vector2 result = new Vector2();
        
        // Negating the counter-clockwise rotation and taking (sin, cos) gives the rocket's up
        // vector: 0° gives (0, 1) and 90° gives (-1, 0).
        float radians = -1 * (this.rb2d.rotation) * Mathf.Deg2Rad;
        result.x += Mathf.Sin(radians);
        result.y += Mathf.Cos(radians);
        
        return result;
    }
    
	void Update () {
        if ((this.leftTurbineActive || this.rightTurbineActive) && !this.dead)
		{
			// Volume rises by 0.2 per frame up to 1 while a turbine runs, and otherwise decays 5%
			// per frame; the source plays at half of it.
			this.jetVolume += 0.2f;
			if (this.jetVolume > 1)
			{
				this.jetVolume = 1;
			}
		}
		else
		{
			jetVolume*=0.95f;
		}
		if (jetSource!=null)
			jetSource.volume = jetVolume*0.5f;

        if (LevelController.UserControlsRocket)
        {
    		this.processKeyboard();
            this.processInput();
        }
        
        if (!Game.paused)
        {
            this.rb2d.Sleep();
		    this.processPhysic();
        }
        else
        {
            this.rb2d.IsAwake();
        }
	}
    
    private void processKeyboard()
    {
        if (Input.GetKeyDown(this.turbineLeftKeyCode))
        {
            leftTurbineOn();
        }
        if (Input.GetKeyUp(this.turbineLeftKeyCode))
        {
            leftTurbineOff();
        }

        if (Input.GetKeyDown(this.turbineRightKeyCode))
        {
            rightTurbineOn();
        }
        if (Input.GetKeyUp(this.turbineRightKeyCode))
        {
            rightTurbineOff();
        }
    }
    
    public void SetImpulse(Vector2 newImpulse)
    {
        this.impulse = new Vector2(newImpulse.x, newImpulse.y);
    }
    
    public Vector2 GetImpulse()
    {
        return new Vector2(this.impulse.x, this.impulse.y);
    }
    
    private void processInput()
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                // Touches on the left half of the screen drive the left turbine; all others drive
                // the right.
                if (touch.position.x < Screen.width/2)
                {
                    if (this.leftTouch == -1)
                    {
                        this.leftTurbineOn();
                        this.leftTouch = touch.fingerId;
                    }
                }            
                else
                {
                    if (this.rightTouch == -1)
                    {
                        this.rightTurbineOn();
                        this.rightTouch = touch.fingerId;
                    }
                }
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                // An ending touch releases whichever side its finger id held.
                if (this.leftTouch == touch.fingerId)
                {
                    this.leftTurbineOff();
                    this.leftTouch = -1;
                }
                if (this.rightTouch == touch.fingerId)
                {
                    this.rightTurbineOff();
                    this.rightTouch = -1;
                }
            }
        }
    }
    
    private void rightTurbineOn()
    {
        this.rightTurbineActive = true;
        this.particleFireRight.GetComponent<ParticleSystem>().Play();
    }
    
    private void rightTurbineOff()
    {
        if (!this.turbineRightAlwaysOnActive)
        {
            this.rightTurbineActive = false;
            this.particleFireRight.GetComponent<ParticleSystem>().Stop();
        }
        else
        {
            this.rightTurbineOn();
        }
    }
    
    private void leftTurbineOn()
    {
        this.leftTurbineActive = true;
        this.particleFireLeft.GetComponent<ParticleSystem>().Play();                
    }
    
    private void leftTurbineOff()
    {
        this.leftTurbineActive = false;
        this.particleFireLeft.GetComponent<ParticleSystem>().Stop();
    }
    
    private float getDeltaTime()
    {
		// Equals 1 at 50 fps, so the per-frame constants are tuned for 50 fps; at 25 fps it
		// returns 2.
		return Time.smoothDeltaTime*50;
    }
    
    private void processPhysic()
    {
        if (paused)
        {
            this.impulse = this.impulse * this.breakFactor;
			this.spin*=0.98f;
            return;
        }
        else
        {
			// Impulse length is capped at tractionMax by scaling the vector, keeping its
			// direction; length 0.5 with a max of 0.25 halves it.
			float impulseForce = Mathf.Sqrt(Mathf.Pow(this.impulse.x, 2) + Mathf.Pow(this.impulse.y, 2));
			if (impulseForce>this.tractionMax)
			{
				float factor = impulseForce/this.tractionMax;
				this.impulse /= factor;
			}

			if (this.rightTurbineActive && this.leftTurbineActive)
			{
				// With both turbines on, spin loses 10% per frame. With the right turbine locked
				// on, it is also pushed the way the left turbine alone would push it.
				this.spin *= 0.9f;
                
                // Because called KeyDown event, spinIncreaseSpeed value will be two times
                if (this.turbineRightAlwaysOnActive)
                {
                    this.spin -= 1.5f * this.spinIncreaseSpeed;   
                }
			}
			else
			{
				// One turbine alone adds spinIncreaseSpeed per frame toward its side. The limit is
				// checked before adding, so with maxSpin 2 and step 0.2, a spin of 1.9 becomes 2.1
				// before damping.
				if (this.rightTurbineActive && !this.leftTurbineActive && this.spin<this.maxSpin)
				{
					this.spin += this.spinIncreaseSpeed;
				}
				
				if (!this.rightTurbineActive && this.leftTurbineActive && this.spin>-this.maxSpin)
				{
					this.spin -= this.spinIncreaseSpeed;
				}
			}
           
			// Damping of 4% per frame applies in every branch above.
			this.spin*=0.96f;
            
            // Angular velocity is cleared so rotation comes only from spin, scaled by frame time.
            this.rb2d.angularVelocity = 0;
            this.rb2d.rotation += this.spin*this.getDeltaTime();
            
            this.impulse.x += this.getCurrentTractionDirection().x * this.getCurrentTractionPower();
            this.impulse.y += this.getCurrentTractionDirection().y * this.getCurrentTractionPower();
            
            // Horizontal drag is 2.5% per 50 fps frame; vertical motion gets no drag, only
            // gravity.
            this.impulse.x *= (1 - 0.025f * this.getDeltaTime());
            
            // Gravity stops adding once impulse.y reaches -gravityMax, which caps falling speed,
            // possibly overshooting by one step.
            if (this.impulse.y > -this.gravityMax)
            {
                this.impulse.y += this.gravity * this.gravityScale * this.getDeltaTime();
            }
        }
        
        Vector3 position = new Vector3(this.rb2d.transform.position.x, this.rb2d.transform.position.y, this.rb2d.transform.position.z);
        
		position.x += (this.impulse.x) * this.getDeltaTime();
        
        // Walls at x ±5 and a floor at y 1 clamp the position and zero the impulse along that
        // axis.
        if (position.x < -5)
        {
            position.x = -5;
            this.impulse.x = 0;
        }
        
        if (position.x > 5)
        {
            position.x = 5;
            this.impulse.x = 0;
        }

		position.y += (this.impulse.y) * this.getDeltaTime();
        
        if (position.y < 1)
        {
            position.y = 1;
            this.impulse.y = 0;
        }

		rb2d.velocity = this.impulse;
        this.rb2d.transform.position = position;
    }
}
