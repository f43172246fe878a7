using UnityEngine;

public partial class LevelsManager
{

	[System.Serializable]
	public class LevelUnit
	{
		#region Variables
		[SerializeField]
		private GameObject _object;

		[SerializeField]
		private Shape _shape;

		[SerializeField]
		private int _level;


		#endregion
		#region Propeties

		/// <summary>
		/// level database id
		/// </summary>
		public int Level
		{
			get { return _level; }
		}

		/// <summary>
		/// time for level
		/// </summary>
		public float Time
		{
			get;
			private set;
		}

		/// <summary>
		/// level has time limit?
		/// </summary>
		public bool InTime{get { return Time > 0.001f; }}

		/// <summary>
		/// is level passed
		/// </summary>
		public bool Done { get; private set; }
		#endregion
		/// <summary>
		/// Converts to the level's prefab object. A null unit gives null.
		/// </summary>
		public static implicit operator GameObject(LevelUnit unit)
		{
			return unit == null ? null : unit._object;
		}
		#region Methods

		/// <summary>
		/// Set level variables from save or prefab
		/// </summary>
		/// <param name="index">level database id</param>
		public void Init(int index)
		{
			// The array index replaces the serialized id. PlayerPrefs key LEVEL_<index> holds 1
			// once the level is done, and a missing key counts as not done.
			_level = index;
			_shape = _object.GetComponent<Shape>();
			Time = _shape.Time;
			Done = PlayerPrefs.GetInt(string.Format("LEVEL_{0}", Level), 0) == 1;
		}//Init

		/// <summary>
		/// Call this, then level is done
		/// </summary>
		public void Finish()
		{
			// The achievement fires only on the first completion. Progress is saved at once.
			if (!Done)
			{
				AcievementManager.LevelDone(this);
			}
			Done = true;
			PlayerPrefs.SetInt(string.Format("LEVEL_{0}", Level), 1);
			PlayerPrefs.Save();
			UpdateProgress(this);
		}
		#endregion
	}//LevelUnit class
}
