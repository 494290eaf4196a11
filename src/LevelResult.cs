/// <summary>
/// Stars and best time of one level. Setting a star also marks it new; LevelController.OnFinished
/// clears the flag of a star that an earlier result already had.
/// </summary>
public class LevelResult
{
	public int levelId;
	public float bestTime;
	public bool newStar1;
	public bool newStar2;
	public bool newStar3;

	private bool hasStar1;
	private bool hasStar2;
	private bool hasStar3;

	public LevelResult (int levelId)
	{
		this.levelId = levelId;
	}

	public Level level {
		get {
			return Level.get(levelId);
		}
	}

	public int GetStarCount()
	{
		return (star1 ? 1 : 0) + (star2 ? 1 : 0) + (star3 ? 1 : 0);
	}

	public bool star1 {
		get { return hasStar1; }
		set { hasStar1 = newStar1 = value; }
	}

	public bool star2 {
		get { return hasStar2; }
		set { hasStar2 = newStar2 = value; }
	}

	public bool star3 {
		get { return hasStar3; }
		set { hasStar3 = newStar3 = value; }
	}
}
