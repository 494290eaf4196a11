/*
 * Loads the active level records from the json/levels resource into a static array sorted by
 * chapter id, then by order number. PostInit must run after both Level.init and Chapter.init,
 * because it reads each level's chapter to link levels into chains through previousLevel; next
 * searches those links in reverse. Mode, scene name, prefab path and theme path are all derived
 * from a record's id, task1 and theme fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Level
{
	/// <summary>
	/// These values are what modeId returns, and BottomPanel matches its mode1–mode6 objects
	/// against them.
	/// </summary>
	public static int MODE_FINISHING = 1;
	public static int MODE_TIME_LIMIT = 2;
	public static int MODE_COLLECT = 3;
	public static int MODE_SCROLLER = 4;
	public static int MODE_CARGO = 5;
	public static int MODE_PLACE_ROCKET = 6;


	public int id;
	public int chapterId;
	public string theme;
	public int orderNumber;
	public string task1;
	public string task2;
	public string task3;
    public int bonus_time_limit;
    public bool active;

    /// <summary>
    /// Set only by PostInit; it stays null for the first level of each chain.
    /// </summary>
    public Level previousLevel;

	public static List<Level> array;

	public Level (int id, int chapterId, int orderNumber, string theme, string task1, string task2, string task3, int bonus_time_limit, bool active)
	{
		this.id = id;
		this.chapterId = chapterId;
		this.orderNumber = orderNumber;
		this.theme = theme;
		this.task1 = task1;
		this.task2 = task2;
		this.task3 = task3;
		this.bonus_time_limit = bonus_time_limit;
		this.active = active;
	}

	public bool exists 
	{
		get {
			// Loads the prefab on every access just to test that it exists.
			UnityEngine.Object level = Resources.Load(prefabPath);
			
			return level != null;
		}
	}

	public Chapter chapter {
		get {
			return Chapter.get(this.chapterId);
		}
	}

	public LevelResult result {
		get {
			return Game.instance.GetLevelResult(this.id);
		}
	}

	public string name {
		get {
			return Lang.get("Миссия") + " " + orderNumber;
		}
	}

	public string prefabPath {
		get {
			return "levels/level_" + id;
		}
	}

	public bool canRollback {
		get {
			return true;
		}
	}

	public int modeId {
		get {
			// Only task1 decides the mode; an unrecognised value gives 0.
			switch(this.task1)
			{
			case "default": 
					return MODE_FINISHING;
			case "time-limit":
					return MODE_TIME_LIMIT;
			case "collect":
					return MODE_COLLECT;
			case "scroller":
					return MODE_SCROLLER;
			case "cargo":
					return MODE_CARGO;
			case "hold-position":
					return MODE_PLACE_ROCKET;
			}
			return 0;
		}
	}

	public string sceneName 
	{
		get {
			return "Level" + id.ToString();
		}
	}

	public string themePath 
	{
		get {
			return "themes/" + theme;
		}
	}

	public Level previous
	{
		get {
            return this.previousLevel;
        }
	}

    public Level next
    {
        get {
            // Linear scan for the level whose previousLevel has this id, so it depends on PostInit
            // having run.
            foreach (Level l in Level.array)
            {
                if (l.previousLevel != null && this.id == l.previousLevel.id)
                    return l;
            }

            return null;
        }
    }

	public bool NeedTutorial()
	{
		if (chapterId == 1 && orderNumber == 1)
			return true;
		return false;
	}

	/// <summary>
	/// Records whose active flag is not 1 are skipped, so every level kept here has active set to
	/// true.
	/// </summary>
	public static void init()
	{
		array = new List<Level>();
		
		TextAsset txt = Resources.Load("json/levels", typeof(TextAsset)) as TextAsset;
		
		JSONNode json = JSON.Parse(txt.text);
		JSONArray records = json["RECORDS"].AsArray;
		
		for (int i = 0; i < records.Count; i++) 
		{
			JSONNode record = records[i].AsObject;
            bool active = record["active"].AsInt == 1;
            if (active)
            {
                array.Add(new Level(
                    record["id"].AsInt,
                    record["chapter_id"].AsInt,
                    record["order_number"].AsInt,
                    record["theme"].Value,
                    record["task1"].Value,
                    record["task2"].Value,
                    record["task3"].Value,
                    record["bonus_time_limit"].AsInt,
                    active

                ));
            }

		}
		
		// For example, chapter 1 order 2 sorts before chapter 2 order 1, which in turn sorts
		// before chapter 2 order 3.
		array.Sort(
			delegate(Level a, Level b) 
			{
				int result = a.chapterId.CompareTo(b.chapterId);

				if (result != 0)
					return result;
				return a.orderNumber.CompareTo(b.orderNumber);
			}
			
			);
	}

    public static void PostInit()
    {
        Level prev = null;
        foreach (Level l in Level.array)
        {
            if (prev != null)
            {
                // Levels in the same chapter always link. Across a chapter boundary they link only
                // when both chapters are campaign, so all campaign levels form one chain. For
                // example, the first level of campaign chapter 2 gets the last level of chapter 1
                // as its previous level, while a DLC's first level gets none.
                if (l.chapterId == prev.chapterId || (l.chapter.type == Chapter.TYPE_CAMPAIGN && prev.chapter.type == Chapter.TYPE_CAMPAIGN))
                    l.previousLevel = prev;
            }

            prev = l;
        }
        
    }
	
	/// <summary>
	/// Linear search; returns null when the id is missing or before init.
	/// </summary>
	public static Level get(int id)
	{
		if (array != null)
		{
			for(int i=0; i<array.Count; i++)
			{
				Level level = array[i];
				if (level.id == id)
					return level;
			}
		}

		return null;
	}

	public static Level getByName(string name)
	{
		if (array != null)
		{
			for(int i=0; i<array.Count; i++)
			{
				Level level = array[i];
				if (level.sceneName == name)
					return level;
			}
		}
		
		return null;
	}
}
