/*
 * Keeps the game's saved settings and progress in one lazily created shared object backed by Unity
 * PlayerPrefs. The private constructor loads every stored value once. Each property setter updates
 * its field, then rewrites all persisted values and flushes them to storage. Reset wipes storage
 * and reloads, so the fields fall back to the defaults given in Load.
 */
using UnityEngine;


public class Preferences
{
	/// <summary>
	/// Created on the first read of Instance and reused on every later read.
	/// </summary>
	private static Preferences _instance;
	/// <summary>
	/// These initializers are overwritten by Load in the constructor, so the defaults that take
	/// effect are the second arguments in Load.
	/// </summary>
	private int _playerId = 1;
	private int _level = 1;
	private int _unlockOne;
	private int _unlockTwo;
	private int _levelUnlock = 1;
	private int _score = 0;
	private int _rateUs = 0;
	private string _mode = string.Empty;
	private string _controlls = string.Empty;
	private int _cMode = 0;
	/// <summary>
	/// useCar and Reward are plain fields: Save does not store them, so they start over each run
	/// and Reset does not touch them.
	/// </summary>
	public bool useCar;
	private int _isRate = 0;
	public bool Reward;

	private Preferences()
	{
		Load();
	}

	public static Preferences Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new Preferences();
			}
			return _instance;
		}
	}

	/// <summary>
	/// A missing key yields the given default, so a fresh install starts at level 1, player 1,
	/// score 0 and empty mode strings.
	/// </summary>
	private void Load()
	{
		_unlockOne = PlayerPrefs.GetInt("_unlockOne",0);
		_unlockTwo = PlayerPrefs.GetInt("_unlockTwo",0);
		_playerId = PlayerPrefs.GetInt("playerId",1);
		_isRate = PlayerPrefs.GetInt("israte",0);
		_cMode = PlayerPrefs.GetInt("cMode",0);
		_level = PlayerPrefs.GetInt("level",1);
		_score = PlayerPrefs.GetInt("score",0);
		_rateUs = PlayerPrefs.GetInt("rateUs",0);
		_levelUnlock = PlayerPrefs.GetInt("levelUnlock",1);
		_mode = PlayerPrefs.GetString("mode",string.Empty);
		_controlls = PlayerPrefs.GetString("controlls",string.Empty);
	}

	/// <summary>
	/// Writes every persisted field, not just the changed one, then calls PlayerPrefs.Save to write
	/// the values to storage.
	/// </summary>
	private void Save()
	{
		PlayerPrefs.SetInt("_unlockOne",_unlockOne);
		PlayerPrefs.SetInt("_unlockTwo",_unlockTwo);
		PlayerPrefs.SetInt("playerId",_playerId);
		PlayerPrefs.SetInt("israte",_isRate);
		PlayerPrefs.SetInt("level",_level);
		PlayerPrefs.SetInt("score",_score);
		PlayerPrefs.SetInt("rateUs",_rateUs);
		PlayerPrefs.SetInt("levelUnlock",_levelUnlock);
		PlayerPrefs.SetInt("cMode",_cMode);
		PlayerPrefs.SetString("mode",_mode);
		PlayerPrefs.SetString("controlls",_controlls);
		PlayerPrefs.Save();
	}

	public void Reset()
	{
		// DeleteAll clears every PlayerPrefs key of the app, including keys written outside this
		// class.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		// Reloading after the wipe puts every persisted field back to Load's defaults.
		Load();
	}

	public int isRate
	{
		get{return _isRate;}
		set
		{
			_isRate = value;
			// Every setter saves at once, so assigning several properties in a row rewrites
			// storage once per assignment.
			Save();

		}
	}

	public int Level
	{
		get{return _level;}
		set
		{
			_level = value;
			Save();

		}
	}

	public int CarrerMode
	{
		get{return _cMode;}
		set
		{
			_cMode = value;
			Save();

		}
	}

	public int Score
	{
		get{return _score;}
		set
		{
			_score = value;
			Save();
			
		}
	}

	public int RateUs
	{
		get{return _rateUs;}
		set
		{
			_rateUs = value;
			Save();
			
		}
	}

	public int LevelUnlock
	{
		get{return _levelUnlock;}
		set
		{
			_levelUnlock = value;
			Save();

		}
	}

	public int PlayerID
	{
		get{return _playerId;}
		set
		{
			_playerId = value;
			Save();
			
		}
	}

	public int UnlockOne
	{
		get{return _unlockOne;}
		set
		{
			_unlockOne = value;
			Save();
		}
	}
	
	public int UnlockTwo
	{
		get{return _unlockTwo;}
		set
		{
			_unlockTwo = value;
			Save();
		}
	}

	public string Mode
	{
		get{return _mode;}
		set
		{
			_mode = value;
			Save();
			
		}
	}

	public string Controlls
	{
		get{return _controlls;}
		set
		{
			_controlls = value;
			Save();
			
		}
	}
}
