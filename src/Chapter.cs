/*
 * Loads chapter records from the json/chapters resource into the static array, attaching to each
 * chapter its levels from Level.array, sorted by order number. Availability combines a sequence
 * rule with a star threshold. Free DLC always passes the sequence rule, paid DLC passes only once
 * purchased, and a campaign chapter passes when its saved result reports available levels.
 * Visibility, purchase and neighbour lookups all read shared game state or the static array on
 * each access, so nothing is cached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class Chapter
{
	public const string TYPE_CAMPAIGN = "campaign";
	public const string TYPE_PAID_DLC = "paid-dlc";
	public const string TYPE_FREE_DLC = "free-dlc";

	public int id;
	public string type;
	public int previousChapterId;
	public int starsToUnlock;
	public float price;
	public int order;
	public bool active;
	public string productId;
	public List<Level> levels;

	/// <summary>
	/// Null until init runs; previous, next and get then return null.
	/// </summary>
	public static List<Chapter> array;

	public Chapter (int id, string type, int previousChapterId, int starsToUnlock, float price, int order, bool active, string productId)
	{
		this.id = id;
		this.type = type;
		this.previousChapterId = previousChapterId;
		this.starsToUnlock = starsToUnlock;
		this.price = price;
		this.order = order;
		this.active = active;
		this.productId = productId;
		this.levels = new List<Level>();
	}

	public string name
	{
		get {
			string lang = Lang.get("chapter-name-" + id.ToString());
			// When Lang.get returns an empty string, the lookup key itself is shown; for example,
			// id 3 with no translation shows "chapter-name-3".
			return lang == string.Empty ? "chapter-name-" + id.ToString() : lang;
		}
	}
	public bool avaliable
	{
		get {
			return avaliableBySequence && starsEnough;
		}
	}
	public bool avaliableBySequence
	{
		get {
			if (type == TYPE_FREE_DLC)
				return true;
			
			// A paid DLC that has not been bought falls through to false, even though starsEnough
			// lets DLC pass.
			if (type == TYPE_PAID_DLC && alreadyPaid)
				return true;
			
			if (type == TYPE_CAMPAIGN)
			{
				ChapterResult chapterResult = Game.instance.GetChapterResult(id);
				if (chapterResult.GetAvailableLevelsCount() > 0)
					return true;
			}
			return false;
		}
	}
	public bool starsEnough
	{
		get {
			// The star threshold only gates campaign chapters; DLC types pass whatever
			// starsToUnlock holds.
			if (type == TYPE_CAMPAIGN && Game.instance.GetStarCount() < starsToUnlock)
				return false;
			return true;
		}
	}
	public bool hidden
	{
		get {
			// Inactive chapters are hidden before any type check, so this applies to DLC too.
			if (!active)
				return true;

			if (type == TYPE_FREE_DLC || type == TYPE_PAID_DLC)
				return false;
			else if (type == TYPE_CAMPAIGN)
			{
				// A locked campaign chapter stays visible when the chapter it follows is
				// available, so the next one in line can be shown while still locked.
				if (avaliable)
					return false;
				if (previous != null && previous.avaliable)
					return false;
			}
			return true;
		}
	}
	public bool alreadyPaid
	{
		get {
			return Game.instance.CheckPurchase(productId);
		}
	}
	public void Buy()
	{
		InAppPurchasing.instance.InitiatePurchase(productId);
	}
	public Chapter previous
	{
		get {
			if (array != null)
			{
				for(int i=0; i<array.Count; i++)
				{
					Chapter chapter = array[i];
					if (chapter.id == this.previousChapterId)
						return chapter;
				}
			}
			return null;
		}
	}
	public Chapter next
	{
		get {
			if (array != null)
			{
				for(int i=0; i<array.Count; i++)
				{
					Chapter chapter = array[i];
					// Returns the first chapter in array order whose previousChapterId points
					// here.
					if (chapter.previousChapterId == this.id)
						return chapter;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// Level.init must run first, because each record scans Level.array for its levels. Each call
	/// rebuilds the array from scratch.
	/// </summary>
	public static void init()
	{
		array = new List<Chapter>();

		TextAsset txt = Resources.Load("json/chapters", typeof(TextAsset)) as TextAsset;
		
		JSONNode json = JSON.Parse(txt.text);
		JSONArray records = json["RECORDS"].AsArray;

		for (int i = 0; i < records.Count; i++) 
		{
			JSONNode record = records[i].AsObject;
			Chapter chapter = new Chapter(
				record["id"].AsInt, 
				record["type"].Value, 
				record["previous_chapter_id"].AsInt,
				record["stars_to_unlock"].AsInt,
				record["price"].AsFloat,
				record["order"].AsInt,
				record["active"].AsInt == 1,
				record["product_id"].Value
				
			);
			array.Add(chapter);

			foreach(Level level in Level.array)
			{
				if (level.chapterId == chapter.id)
					chapter.levels.Add(level);
			}
			chapter.levels.Sort(delegate(Level x, Level y) {
				return x.orderNumber.CompareTo(y.orderNumber);
			});
		}

		// Campaign chapters sort before every other type and are ordered among themselves by
		// previousChapterId. Other chapters use order: for example, campaign ids with previous 0
		// and 1 come first, then DLC with order 1 and 2.
		array.Sort(delegate(Chapter a, Chapter b) {
			if (a.type == TYPE_CAMPAIGN && b.type != TYPE_CAMPAIGN)
				return -1;
			else if (a.type != TYPE_CAMPAIGN && b.type == TYPE_CAMPAIGN)
				return 1;
			else if (a.type == TYPE_CAMPAIGN && b.type == TYPE_CAMPAIGN)
			{
				return a.previousChapterId.CompareTo(b.previousChapterId);
			}
			return a.order.CompareTo(b.order);
		});
	}

	public static Chapter get(int id)
	{
		if (array != null)
		{
			for(int i=0; i<array.Count; i++)
			{
				Chapter chapter = array[i];
				if (chapter.id == id)
					return chapter;
			}
		}
		
		// A miss is only logged; callers receive null.
		Debug.Log("NO CHAPTER " + id.ToString());
		return null;
	}
}
