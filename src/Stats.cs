/*
 * Persists player progress in Unity PlayerPrefs under keys prefixed with KEY: money, the last
 * train, per-train attributes and levels, level status, high scores, current level, sound and a
 * play counter. A Stats instance carries one train's attributes, and the static methods read and
 * write the stored values directly. Most setters call PlayerPrefs.Save, so their changes reach
 * disk at once.
 */
using UnityEngine;
using System;

public class Stats {

	public const string KEY = "ST";

	// train
	public int trainId { get; set; }
	public int trainBought { get; set; }

	// train attributes
	public float acceleration { get; set; }
	public int accelerationLevel { get; set; }

	public float maxSpeed { get; set; }
	public int maxSpeedLevel { get; set; }

	public float airDrag { get; set; }
	public int airDragLevel { get; set; }

	public float fuelEfficiency { get; set; }
	public int fuelEfficiencyLevel { get; set; }





	public Stats (
		int trainId, int trainBought,
		float acceleration, int accelerationLevel,
		float maxSpeed, int maxSpeedLevel,
		float airDrag, int airDragLevel,
		float fuelEfficiency, int fuelEfficiencyLevel
	) {
		this.trainId = trainId;
		this.trainBought = trainBought;

		this.acceleration = acceleration;
		this.accelerationLevel = accelerationLevel;

		this.maxSpeed = maxSpeed;
		this.maxSpeedLevel = maxSpeedLevel;

		this.airDrag = airDrag;
		this.airDragLevel = airDragLevel;

		this.fuelEfficiency = fuelEfficiency;
		this.fuelEfficiencyLevel = fuelEfficiencyLevel;
	}

	/// <summary>
	/// Writes money and lastTrainId as global keys, then every attribute under a key built from the
	/// train id, so for trainId 2 the max speed goes to ST_2_maxSpeed; saving any train also makes
	/// it the last train.
	/// </summary>
	public static void StoreInPlayerPrefs(Stats stats, int money) 
	{
		string statsKey = KEY + "_" + stats.trainId;

		PlayerPrefs.SetInt(KEY + "_money", money);

		PlayerPrefs.SetInt(KEY + "_lastTrainId", stats.trainId);

		PlayerPrefs.SetInt(statsKey + "_trainBought", stats.trainBought);

		PlayerPrefs.SetFloat(statsKey + "_acceleration", stats.acceleration);
		PlayerPrefs.SetInt(statsKey + "_accelerationLevel", stats.accelerationLevel);

		PlayerPrefs.SetFloat(statsKey + "_maxSpeed", stats.maxSpeed);
		PlayerPrefs.SetInt(statsKey + "_maxSpeedLevel", stats.maxSpeedLevel);

		PlayerPrefs.SetFloat (statsKey + "_airDrag", stats.airDrag);
		PlayerPrefs.SetInt (statsKey + "_airDragLevel", stats.airDragLevel);

		PlayerPrefs.SetFloat (statsKey + "_fuelEfficiency", stats.fuelEfficiency);
		PlayerPrefs.SetInt (statsKey + "_fuelEfficiencyLevel", stats.fuelEfficiencyLevel);

		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Reads the keys StoreInPlayerPrefs writes for this train; keys never written read as 0, so an
	/// unsaved train comes back unbought with zero attributes and levels.
	/// </summary>
	public static Stats GetFromPlayerPrefs(int trainId)
	{
		string statsKey = KEY + "_" + trainId;

		Stats stats = new Stats (
			trainId, 
			PlayerPrefs.GetInt (statsKey + "_trainBought"), 

			PlayerPrefs.GetFloat (statsKey + "_acceleration"), 
			PlayerPrefs.GetInt (statsKey + "_accelerationLevel"), 

			PlayerPrefs.GetFloat (statsKey + "_maxSpeed"), 
			PlayerPrefs.GetInt (statsKey + "_maxSpeedLevel"), 

			PlayerPrefs.GetFloat (statsKey + "_airDrag"), 
			PlayerPrefs.GetInt (statsKey + "_airDragLevel"), 

			PlayerPrefs.GetFloat (statsKey + "_fuelEfficiency"), 
			PlayerPrefs.GetInt (statsKey + "_fuelEfficiencyLevel")
		);

		return stats;
	}

	public static void UnlockHyperloopTrain() {
		Stats stats = Stats.GetFromPlayerPrefs (4);
		stats.trainBought = 1;
		// This is read before StoreInPlayerPrefs sets lastTrainId to 4 and is written back
		// afterwards, so a player on train 2 still has train 2 selected after the unlock.
		int lastTrainId = GetLastTrainId ();
		StoreInPlayerPrefs (stats, GetMoney());
		PlayerPrefs.SetInt (KEY + "_lastTrainId", lastTrainId);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// True only when train 4's stored flag is exactly 1; an unsaved train reads 0.
	/// </summary>
	public static bool IsHyperloopUnlocked() {
		Stats stats = Stats.GetFromPlayerPrefs (4);
		return stats.trainBought == 1;
	}

	public static int GetLastTrainId()
	{
		
		return PlayerPrefs.GetInt (KEY + "_lastTrainId", 1);
	}

	public static int GetMoney()
	{
		return PlayerPrefs.GetInt (KEY + "_money", 0);
	}

	public static void SetMoney(int money) 
	{
		// A negative total, as an unchecked int addition yields on overflow, is stored as
		// int.MaxValue; 2,000,000,000 + 500,000,000 wraps negative and is saved as 2,147,483,647.
		if (money < 0) {
			money = int.MaxValue;
		}

		PlayerPrefs.SetInt (KEY + "_money", money);
		PlayerPrefs.Save ();
	}



	public static int[] GetLevelStatus() 
	{
		// Level 1 defaults to 1 and the others to 0, so on a fresh install only level 1 has status
		// 1; index 0 holds level 1.
		int[] result = { 
			PlayerPrefs.GetInt(KEY + "_level1", 1), 
			PlayerPrefs.GetInt(KEY + "_level2", 0), 
			PlayerPrefs.GetInt(KEY + "_level3", 0),
			PlayerPrefs.GetInt(KEY + "_level4", 0),
			PlayerPrefs.GetInt(KEY + "_level5", 0) 
		};
		return result;
	}

	public static void UpdateLevelStatus(int level, int status) 
	{
		PlayerPrefs.SetInt (KEY + "_level" + level, status);
		PlayerPrefs.Save ();
	}

	public static void UpdateLevelStatus(int[] levelStatus) 
	{
		// Index i maps to level i + 1, so five entries write ST_level1 through ST_level5; entries
		// past five write levels that GetLevelStatus does not read.
		for (int i = 0; i < levelStatus.Length; i++) {
			PlayerPrefs.SetInt (KEY + "_level" + (i + 1), levelStatus [i]);
			PlayerPrefs.Save ();
		}
	}

	public static int[] GetHighScore() 
	{
		int[] result = {
			PlayerPrefs.GetInt (KEY + "_level1_high", 0),
			PlayerPrefs.GetInt (KEY + "_level2_high", 0),
			PlayerPrefs.GetInt (KEY + "_level3_high", 0),
			PlayerPrefs.GetInt (KEY + "_level4_high", 0),
			PlayerPrefs.GetInt (KEY + "_level5_high", 0)
		};

		return result;
	}

	public static int GetHighScore(int levelId)
	{
		return PlayerPrefs.GetInt (KEY + "_level" + levelId + "_high", 0);
	}

	public static void UpdateHighScore(int level, int score) 
	{
		PlayerPrefs.SetInt(KEY + "_level" + level + "_high", score);
		PlayerPrefs.Save ();
	}

	public static void UpdateHighScore(int[] scores) 
	{
		for (int i = 0; i < scores.Length; i++) {
			PlayerPrefs.SetInt (KEY + "_level" + (i + 1) + "_high", scores [i]);
			PlayerPrefs.Save ();
		}
	}

	public static int GetCurrentLevelId() {
		return PlayerPrefs.GetInt (KEY + "_currentLevelId", 1);
	}

	public static void SetCurrentLevelId(int levelId) 
	{
		// No Save follows here, so the value reaches disk only with a later PlayerPrefs.Save or
		// when Unity saves on quit.
		PlayerPrefs.SetInt (KEY + "_currentLevelId", levelId);
	}

	public static bool IsSoundOn() 
	{
		// Defaults to 1, so sound is on until a status is stored; any stored value other than 1
		// counts as off.
		return (PlayerPrefs.GetInt (KEY + "_sound", 1) == 1);
	}

	public static void SetSoundStatus(int status) 
	{
		PlayerPrefs.SetInt (KEY + "_sound", status);
		PlayerPrefs.Save ();
	}

	public static int GetTimesPlayed() 
	{
		return PlayerPrefs.GetInt (KEY + "_timesPlayed", 0);
	}

	public static void IncrementTimesPlayed() 
	{
		int times = GetTimesPlayed ();
		PlayerPrefs.SetInt (KEY + "_timesPlayed", times + 1);
		PlayerPrefs.Save ();
	}

	public static void ResetTimesPlayed() 
	{
		PlayerPrefs.SetInt (KEY + "_timesPlayed", 0);
		PlayerPrefs.Save ();
	}





	/// <summary>
	/// Static and taking the instance as a parameter, this is an overload beside object.ToString,
	/// not an override; stats.ToString() still uses the default.
	/// </summary>
	public static String ToString(Stats stats)
	{
		return "trainId: " + stats.trainId
			+ ", trainBought: " + stats.trainBought
			+ ", acceleration: " + stats.acceleration
			+ ", accLevel: " + stats.accelerationLevel
			+ ", maxSpeed: " + stats.maxSpeed
			+ ", maxSpeedLevel: " + stats.maxSpeedLevel
			+ ", airDrag: " + stats.airDrag
			+ ", airDragLevel: " + stats.airDragLevel
			+ ", fuelEff: " + stats.fuelEfficiency
			+ ", fuelEffLevel: " + stats.fuelEfficiencyLevel;
	}
}
