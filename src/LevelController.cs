/*
 * Runs one level session. Start resolves the current level, from the active Level-tagged object
 * when none is set, then loads the theme, spawns cargo and hides editor-only objects. Update
 * counts play time, eases time scale back after a rollback and scrolls the camera in scroller
 * mode. Other scripts report outcomes through OnFailed, OnCollect and OnFinished; the finished and
 * failed flags let only the first outcome through. Rollback restores the rocket from a replay
 * frame. Callers reach it by object name through GetInstance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelController : MonoBehaviour {

    public bool finished = false;
    public bool failed = false;
    public bool started = false;
    
    public float time = 0;
    public float timeLimit = 30;
    
    /// <summary>
    /// Seconds below which IsTimeLimitBonusReached grants the bonus. When the level has to be found
    /// by tag, this stays at 30, because Start assigns it before that lookup.
    /// </summary>
    private float bonusTimeLimit = 30;
    /// <summary>
    /// Weight of the old speed in ProcessScroller's running average; larger values make the scroll
    /// speed change more slowly.
    /// </summary>
    private float scrollerSmoothFactor = 20.0f;
    private float scrollerCurrentSpeed = 0.0f;
	public float scrollerTargetSpeed = 1.0f;
    
    public int collectedItems = 0;
    public int collectedBonusItems = 0;

    public bool rollbackAvailable = true;
    /// <summary>
    /// Rocket id passed to RocketSpawner.CreateInstance by Rollback; while it is empty, Rollback
    /// logs an error and returns.
    /// </summary>
    public string rockerId = string.Empty;

	public LevelResult currentResult;

    public GameObject cargoPrefab;

    // Light options
    public bool lightOn = false;

    void Start()
    {
        if (Game.currentLevel != null)
        {
            bonusTimeLimit = Game.currentLevel.bonus_time_limit;
        }
        
        if (Game.currentLevel == null)
        {
            // find actual level
            GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Level");
            // Level 1 is used when no active Level-tagged object has an underscore in its name.
            int levelId = 1;
            foreach (GameObject gameObject in gameObjects)
            {
                if (gameObject.activeSelf)
                {
                    // The part after the first underscore is parsed as the id, so a name like
                    // "Level_7" gives 7. Only the first matching active object counts, and a
                    // non-numeric part makes Int32.Parse throw.
                    string[] stringParts = gameObject.name.Split('_');
                    if (stringParts.Length > 1)
                    {
                        levelId = System.Int32.Parse(stringParts[1]);
                        break;
                    }
                }
            }

            Game.currentLevel = Level.get(levelId);
        }
        
        // A Theme-tagged object already in the scene is kept, and themePath is not loaded.
        if (GameObject.FindGameObjectWithTag("Theme") == null)
        {
            Object theme = Resources.Load(Game.currentLevel.themePath);
            if (theme != null)
            {
                Instantiate(theme);
            }
        }
        
        if (this.cargoPrefab != null) {
            this.InitCargo();
        }
        
        if (Game.currentLevel.modeId == Level.MODE_SCROLLER)
        {
            // ProcessScroller moves the camera itself, so following is turned off and the camera
            // starts at y 2.
            CameraController.GetInstance().followTarget = false;
            CameraController.GetInstance().transform.position = new Vector3(0, 2, -25);
        }
        
        HideEditorOnly();
    }

    private void HideEditorOnly()
    {
        GameObject[] objects = GameObject.FindGameObjectsWithTag("EditorOnly");
        foreach (GameObject go in objects)
        {
            go.SetActive(false);
        }
        
        // Light-tagged objects stay visible only when lightOn is set.
        if (!lightOn)
        {
            GameObject[] objectsLights = GameObject.FindGameObjectsWithTag("Light");
            foreach (GameObject go in objectsLights)
            {
                go.SetActive(false);
            }
        }
    }
    
    private void InitCargo()
    {
        GameObject rocket = GameObject.FindGameObjectWithTag("Player");
        this.InitCargo(rocket);
    }
    
    private void InitCargo(GameObject rocket)
    {
        // Cargo appears one unit right of the rocket; a Cargo component is added when the prefab
        // has none.
        GameObject cargo = Instantiate(cargoPrefab, new Vector3(rocket.transform.position.x + 1, rocket.transform.position.y, rocket.transform.position.z), Quaternion.identity) as GameObject;
        if (cargo.GetComponent<Cargo>() == null)
        {
            cargo.AddComponent<Cargo>();
        }
    }
    
    /// <summary>
    /// Rocket input is off while an active object named "Scenario" exists.
    /// </summary>
    public static bool UserControlsRocket
    {
        get 
        {
            GameObject scenario = GameObject.Find("Scenario");
            if (scenario != null && scenario.activeSelf) { return false; }
            return true;
        }
    }

	void Update()
    {
        if (!Game.paused)
        {
            // The clock runs only while unpaused and while "Bottom Panel" is active.
            GameObject bottomPanel = GameObject.Find("Bottom Panel");
            if (bottomPanel != null && bottomPanel.activeSelf)
            {
                time += Time.deltaTime;
            }

            // After Rollback sets timeScale to 0.01, each unpaused frame adds 0.01, so full speed
            // returns after about 99 frames; the clamp stops rounding from overshooting 1.
            if (slowmoExit)
            {
                if (Time.timeScale < 1.0f)
                {
                    Time.timeScale += 0.01f;
                }
                
                if (Time.timeScale > 1.0f)
                {
                    Time.timeScale = 1.0f;
                }
            }
        }

        if (Game.currentLevel.modeId == Level.MODE_SCROLLER)
        {
            this.ProcessScroller();
        }
	}
    
    public void OnFailed()
    {
        // The first of OnFailed and OnFinished to run blocks the other, until Rollback clears both
        // flags.
        if (!failed && !finished)
        {
            failed = true;

            // WaitForSeconds counts scaled time, so this delay stretches while timeScale is below
            // 1.
            this.ShowFailedModalWithDelay(2.0f);

            Game.instance.lifes -= 1;

			AudioController.Play("lose", 4);
        }
    }
    
    public void OnStartPlay()
    {
        started = true;
        time = 0.0f;
        GameUI.GetInstance().HideModal();
    }
    
    public void OnCollect(GameObject collectableObject)
    {
        AudioController.Play("pick");
        // The object must carry a CollectItem. Destroy takes effect at the end of the frame, so
        // reading bonus afterwards still works. Bonus items count toward IsCollectBonusReached's
        // threshold of three.
        CollectItem collectableItem = collectableObject.GetComponent<CollectItem>();
        collectableItem.OnCollect();
        Destroy(collectableObject);
        
        if (!collectableItem.bonus)
        {
            collectedItems++;
        }
        else
        {
            collectedBonusItems++;
        }
    }
    
    public void OnFinished(LevelResult result)
    {
        if (!finished && !failed)
        {
            GameUI.escAvailable = false;
            GameUI.GetInstance().HideModal();
            RocketController.instance.stopJet();

			currentResult = result;
			// Pausing stops the clock here and the rocket's physics step in
			// RocketController.Update.
			Game.paused = true;

            finished = true;

			// A star stored in an earlier result stays set on the new one, with its newStar flag
			// cleared. Saving afterwards therefore never drops an earned star.
			LevelResult prevLevelResult = Game.instance.GetLevelResult(result.levelId);
			if (prevLevelResult != null)
			{
				if (prevLevelResult.star1) { result.star1 = true; result.newStar1 = false; }
				if (prevLevelResult.star2) { result.star2 = true; result.newStar2 = false; }
				if (prevLevelResult.star3) { result.star3 = true; result.newStar3 = false; }
			}

			// The result modal opens here only when StartDialog returns false.
			if (!ScenarioController.instance.StartDialog("finish", Game.currentLevel.id))
			{
				GameUI.GetInstance().ShowModal("result");
				ResultModal.GetInstance().Init(result);
			}

			Game.instance.SaveLevelResult(result);
		}
    }
    
    public void ShowFailedModalWithDelay(float delay)
    {
        StartCoroutine(this.ShowFailedModalWithDelayEnumerator(delay));
    }
     
    IEnumerator ShowFailedModalWithDelayEnumerator(float delay)
    {
        yield return new WaitForSeconds(delay);
        GameUI.GetInstance().ShowModal("map-failed");
    }
    
    public bool IsCollectBonusReached()
    {
        if (collectedBonusItems >= 3) { return true; }
        return false;
    }
    
    public bool IsTimeLimitBonusReached()
    {
		// Strict comparison: finishing at exactly bonusTimeLimit misses the bonus.
		if (time < bonusTimeLimit) { return true; }
        return false;
    }
    
    public bool IsLevelAlreadyPassedOnce()
    {
		// True for any saved result for this level, even one with no stars.
		return (Game.instance.GetLevelResult(Game.currentLevel.id) != null);
	}
    
    public void Rollback()
    {
        if (this.rockerId == string.Empty)
        {
            Debug.LogError("Rollback error 1");
            return;
        }
        
        ReplayController replay = GameObject.Find("Replay Controller").GetComponent<ReplayController>();
        if (replay == null)
        {
            Debug.LogError("Rollback error 2");
            return;
        }
        
        // Rewinds to the 15th frame from the end, or the first frame when fewer exist; for
        // example, 40 frames gives index 25.
        int position = replay.frames.Count - 15;
        if (position < 0) { position = 0; }
        
        ReplayFrame frame = replay.frames[position];
        if (frame == null)
        {
            Debug.LogError("Rollback error 3");
            return;
        }
        
        if (Game.currentLevel.modeId == Level.MODE_TIME_LIMIT)
        {
            // Time-limit levels gain the seconds stored under the setting extra_time_for_rollback.
            this.timeLimit += Game.GetIntValue("extra_time_for_rollback");
        }
        
        GameObject rocket = GameObject.FindGameObjectWithTag("Player");
        if (rocket != null)
        {
            // The old rocket is replaced by a fresh one spawned from rockerId. It is given the
            // frame's position, rotation, impulse and spin, so motion continues from that moment.
            Destroy(rocket);
        }
        
        this.finished = false;
        this.failed = false;
        this.rollbackAvailable = false;
        GameUI.GetInstance().ShowModal(string.Empty);
        
        // Only the camera's y comes from the frame; x and z are fixed at 0 and -25.
        CameraController.GetInstance().transform.position = new Vector3(0, frame.cameraPosY, -25);
        
        GameObject newRocket = RocketSpawner.CreateInstance(this.rockerId);
        newRocket.transform.position = frame.position;
        newRocket.transform.eulerAngles = new Vector3(0, 0, frame.rotation);
        
        RocketController rocketController = newRocket.GetComponent<RocketController>();
        if (rocketController != null)
        {
            rocketController.SetImpulse(frame.impulse);
            rocketController.spin = frame.spin;
        }

        if (this.cargoPrefab != null) {
            this.InitCargo(newRocket);
        }
        
        if (Game.currentLevel.modeId == Level.MODE_SCROLLER)
        {
            CameraController.GetInstance().followTarget = false;

            // In scroller mode the camera goes one unit below the rocket instead of to the frame's
            // camera y.
            float yPos = newRocket.transform.position.y - 1;
            
            CameraController.GetInstance().transform.position = new Vector3(0, yPos, -25);
        }
        
        // Play resumes in slow motion, and Update ramps it back to real time.
        FromSlowmoToRealtime();
    }
    
    private bool slowmoExit = false;
    private void FromSlowmoToRealtime()
    {
        slowmoExit = true;
        Time.timeScale = 0.01f;
        AudioController.Play("out-slowmo");
    }

	private void ProcessScroller()
	{
        // Scrolling halts while paused, while the scenario controller is enabled, or when there is
        // no ScenarioController.
        if (!Game.paused && ScenarioController.instance != null && !ScenarioController.instance.isActiveAndEnabled)
        {
    		// Update camera pos
    		Vector3 newCameraPos = new Vector3();
    		Camera cameraComponent = CameraController.GetInstance().GetComponent<Camera>();
    
    		// X = const
    		newCameraPos.x = cameraComponent.transform.position.x; 
    		// Y = processed
    		newCameraPos.y = cameraComponent.transform.position.y + this.scrollerCurrentSpeed * Time.deltaTime;
            // Z = const
    		newCameraPos.z = cameraComponent.transform.position.z;
    
    		// Exponential smoothing toward 1.5 × scrollerTargetSpeed. With factor 20 and target 1,
    		// speed goes from 0 to 1.5/21 ≈ 0.071 after one frame. The new speed moves the camera
    		// only from the next frame on.
    		this.scrollerCurrentSpeed = (this.scrollerCurrentSpeed * this.scrollerSmoothFactor + this.scrollerTargetSpeed*1.5f) / (this.scrollerSmoothFactor + 1.0f);
    
    		// If Rocket over top tape pos, we must wait Rocket
    		GameObject go = GameObject.FindGameObjectWithTag("Player");
    		// When the rocket is more than 5 units above the camera, the camera moves up by the
    		// excess; for example, a delta of 6.5 adds 1.5. This keeps the rocket from leaving the
    		// top of the view.
    		if (go != null)
    		{
    			float delta = go.transform.position.y - cameraComponent.transform.position.y;
    			float limit = 5.0f;
    			if (delta > limit)
    			{
    				newCameraPos.y += (delta - limit);
    			}
    		}
            CameraController.GetInstance().transform.position = newCameraPos;
        }
	}
    
    /// <summary>
    /// Searches by name on every call and returns null when no object named "LevelController"
    /// exists.
    /// </summary>
    public static LevelController GetInstance()
    {
        GameObject go = GameObject.Find("LevelController");
        if (go != null)
        {
            return go.GetComponent<LevelController>();
        }
        return null;
    }
}
