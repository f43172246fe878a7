using UnityEngine;

/// <summary>
/// Level database and progress saver
/// </summary>
public partial class LevelsManager : MonoBehaviour
{

	private static LevelsManager _instance;

	/// <summary>
	/// is levels database ready
	/// </summary>
	public static bool Initialized
	{
		get { return _instance != null; }
	}

	/// <summary>
	/// total levels
	/// </summary>
	public static int LevelCount
	{
		get
		{
			if (_instance == null) return 0;
			// The free version exposes at most FREE_PAGES_COUNT*9 levels, however many are in the
			// array.
			if (!VersionManager.FULL_VERSION && _instance._levels.Length > VersionManager.FREE_PAGES_COUNT*9)
			{
				return VersionManager.FREE_PAGES_COUNT*9;
			}
			return _instance._levels.Length;
		}
	}

	/// <summary>
	/// only ones who is completed
	/// </summary>
    public static int MaximumLevel { get; private set; }

	/// <summary>
	/// get level data
	/// </summary>
	/// <param name="level">0..LevelCount</param>
	/// <returns></returns>
	public static LevelUnit GetLevel(int level)
	{
		// Returns null while the database is not ready or when the index is past the array.
		if (_instance == null || level >= _instance._levels.Length) return null;
		return _instance._levels[level];
	}

	[SerializeField] private LevelUnit[] _levels;

	/// <summary>
	/// Initialize database
	/// </summary>
	private void Start()
	{
		// MaximumLevel is the highest completed index, or -1 when none is done. It is not a count,
		// so gaps below it are allowed.
		var max = -1;
		for (var i = 0; i < _levels.Length; i++)
		{
			_levels[i].Init(i);
			if (_levels[i].Done)
			{
				if (i > max)
					max = i;
			}// Done
		}// i
		MaximumLevel = max;
		// Assigned last, so Initialized turns true only after every unit has been loaded.
		_instance = this;
	}// Start

	/// <summary>
	/// same point as in Level Unit - update progress
	/// </summary>
	/// <param name="unit"></param>
	public static void UpdateProgress(LevelUnit unit)
	{
		// Progress only ever increases. Completing an earlier level changes nothing.
		if (unit.Done && unit.Level > MaximumLevel)
			MaximumLevel = unit.Level;
	}//UpdateProgress
}// class
