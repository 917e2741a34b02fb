/*
 * Relays main menu actions to subscribers: UI code calls the public CallEvent methods, and each
 * one raises its matching event only when a handler is attached. Purchaser calls
 * CallEventStatsChanged after each processed purchase. The state flags and the button array are
 * public so they can be set in the inspector.
 */
using UnityEngine;

public class MainMenu_Manager : MonoBehaviour {


	// Child GameObjects
	public GameObject[] uiButtonsToEnableDisable;

	// States
	public bool isQuitMenuOn;
	public bool isTrainSelectMenuOn;
	public bool isLevelSelectMenuOn;
	public bool isShoppingMenuOn;


	// Helper variables
	
	[Space]
	public bool isSoundOn = true;


	// Main Menu events
	public event MainMenuEventHandler StartGameEvent;
	public delegate void MainMenuEventHandler();

	public event MainMenuEventHandler QuitGameEvent;
	public event MainMenuEventHandler SoundToggleEvent;

	public event LoadLevelEventHandler LoadLevelEvent;
	public delegate void LoadLevelEventHandler(int levelId);


	// Shop Events
	public event StatsChangeEventHandler StatsChangedEvent;
	public delegate void StatsChangeEventHandler(Stats newStats, int money);




	public void CallEventStartGame(){
		// Without a subscriber the event field is null, so invoking it unchecked would throw
		// NullReferenceException.
		if (StartGameEvent != null) {
			StartGameEvent();
		}
	}

	public void CallEventQuitGame(){
		if (QuitGameEvent != null) {
			QuitGameEvent();
		}
	}

	public void CallEventToggleSound(){
		if (SoundToggleEvent != null) {
			SoundToggleEvent();
		}
	}

	public void CallEventLoadLevel(int levelId){
		if (LoadLevelEvent != null) {
			LoadLevelEvent(levelId);
		}
	}

	public void CallEventStatsChanged(Stats newStats, int money) {
		if (StatsChangedEvent != null) {
			StatsChangedEvent (newStats, money);
		}
	}

}
