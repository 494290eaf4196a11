using System.Collections.Generic;

/// <summary>
/// A chapter's progress, read from Game's level results when asked.
/// </summary>
public class ChapterResult
{
	public Chapter chapter;

	public ChapterResult (int chapterId)
	{
		this.chapter = Chapter.get(chapterId);
	}

	private List<Level> GetAvailableLevels()
	{
		List<int> ids = Game.instance.GetAvaliableLevelIds();
		return chapter.levels.FindAll(level => ids.Contains(level.id));
	}

	public int GetAvailableLevelsCount()
	{
		return GetAvailableLevels().Count;
	}

	/// <summary>
	/// The first available level of the chapter, null when none is.
	/// </summary>
	public Level GetAnyAvailableLevel()
	{
		List<Level> levels = GetAvailableLevels();
		return levels.Count > 0 ? levels[0] : null;
	}

	public int GetStarCurrentCount()
	{
		int count = 0;
		foreach (Level level in chapter.levels)
		{
			LevelResult result = Game.instance.GetLevelResult(level.id);
			if (result != null)
				count += result.GetStarCount();
		}
		return count;
	}

	public int GetStarTotalCount()
	{
		return chapter.levels.Count * 3;
	}

	/// <summary>
	/// Stars earned of stars possible, 0 to 100.
	/// </summary>
	public int GetPercentProgress()
	{
		int total = GetStarTotalCount();
		return total == 0 ? 0 : GetStarCurrentCount() * 100 / total;
	}
}
