/*
 * Handles the in-game buttons (pause, resume, restart, next level, menu and ad prompts) by routing
 * through GameUI modals, Game and AdController. Actions that need a life fall back to an ad or the
 * menu when lives are 0.
 */
using UnityEngine;

public class GameButtonsHandler:MonoBehaviour
{
	/// <summary>
	/// Guards OnPlayNextLevel: only the first press on this component may start the next level, and
	/// any later press goes to the menu.
	/// </summary>
	bool nextPressed = false;
	public void OnReturnToGame()
	{
		GameUI.GetInstance().HideModal();
	}
	public void OnRestart()
	{	
		AudioController.PlayTap();


		if(Game.instance.lifes > 0)
		{
			Game.instance.RestartLevel();
		}
		else
		{
			AdController.ShowAdNow(AdController.BONUS_TYPE_LIFES);

		}
	}
	public void OnGoToMenu()
	{
		AudioController.PlayTap();
		SceneTransition.StartScene("Menu");
	}
	public void OnTakeLife()
	{
		Game.instance.lifes--;
	}
	public void OnPause()
	{
		// Uses the same condition as GameUI's Escape handling: no modal open and escape allowed.
		if(GameUI.GetInstance().currentState == string.Empty && GameUI.escAvailable)
		{
			AudioController.PlayTap();
			GameUI.GetInstance().ShowModal("paused");
		}
	}
	public void OnPlayNextLevel()
	{

		AudioController.PlayTap();
		if(!nextPressed)
		{
			nextPressed = true;
			if(Game.instance.lifes > 0)
			{
				Level level = Game.currentLevel.next;
				// The next level starts only if one exists and its chapter is available; otherwise
				// the menu scene loads.
				if(level != null && level.chapter.avaliable)
				{
					Game.instance.StartLevel(level.id);
				}
				else
				{
					this.OnGoToMenu();
				}
			}
			else
			{
				this.OnGoToMenu();
			}
		}
		else
		{
			this.OnGoToMenu();
		}
	}
	public void ShowAd()
	{
		AdController.ShowAdNow(AdController.BONUS_TYPE_LIFES);
	}
	public void ShowAdAndRollback()
	{
		AdController.ShowAdNow(AdController.BONUS_TYPE_EXTRA_LIFE);
	}
	public void ShowAchievementsUI()
	{
		AudioController.PlayTap();
		PlayGamesController.instance.ShowAchievementsUI();
	}
	public void PassLevel()
	{

	}

}
