/*
 * Finish line: two stripe objects slide sideways in a loop. Outside the collect and place-rocket
 * modes, the level ends once the object named "Rocket" rises above this object. Ending builds a
 * LevelResult with up to three stars and hands it to LevelController.OnFinished.
 */
using UnityEngine;
using System.Collections.Generic;

public class Finish : MonoBehaviour {

	public GameObject line1;
	public GameObject line2;

	private float time = 0;
    private List<int> exceptionModes;

	void Start () {
	    this.exceptionModes = new List<int>();
        this.exceptionModes.Add(Level.MODE_PLACE_ROCKET);
        this.exceptionModes.Add(Level.MODE_COLLECT);
	}
	
    public void TriggerFinish()
    {
        LevelResult newResult = new LevelResult(Game.currentLevel.id);
        newResult.bestTime = LevelController.GetInstance().time;
        newResult.star1 = true;
        
        // In these two modes the timing star is awarded for already having a saved result for this
        // level, not for beating the bonus time.
        if (Game.currentLevel.modeId == Level.MODE_TIME_LIMIT || Game.currentLevel.modeId == Level.MODE_SCROLLER)
        {
            newResult.star2 = LevelController.GetInstance().IsLevelAlreadyPassedOnce();
        }
        else
        {
            newResult.star2 = LevelController.GetInstance().IsTimeLimitBonusReached();
        }
        
        // Collect mode replaces the collect-bonus star with the same earlier-pass test.
        if (Game.currentLevel.modeId == Level.MODE_COLLECT)
        {
            newResult.star3 = LevelController.GetInstance().IsLevelAlreadyPassedOnce();
        }
        else
        {
            newResult.star3 = LevelController.GetInstance().IsCollectBonusReached();
        }
        
        LevelController.GetInstance().OnFinished(newResult);
    }
    
    private void CheckRocketPosition()
    {
        // RocketController names itself "Rocket" in Start; while no such object exists, the level
        // never finishes this way.
        GameObject rocket = GameObject.Find("Rocket");
        if (rocket != null)
        {
            if (rocket.transform.position.y > this.transform.position.y)
            {
                this.TriggerFinish();
            }
        }
    }
    
	void Update ()
    {
		// time grows by 0.35 per second, so time%1 wraps about every 2.9 s. That sweeps line1 from
		// x 0 to 20 and line2 from 0 to -20, then both snap back.
		this.time += Time.deltaTime*0.35f;
		 
		this.line1.transform.position = new Vector3(20*(this.time%1), this.line1.transform.position.y, this.line1.transform.position.z);
		this.line2.transform.position = new Vector3(-20*(this.time%1), this.line2.transform.position.y, this.line2.transform.position.z);
        
        if (!this.exceptionModes.Contains(Game.currentLevel.modeId)) 
        {
            this.CheckRocketPosition();
        }
	}
}
