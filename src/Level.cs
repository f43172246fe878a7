/*
 * Drives one level button in the selector. SetLevel takes a one-based number, reads the zero-based
 * LevelUnit for it, and sets the sprite (timed or plain), label, done mark and lock from it. Theme
 * colors are applied on Start and on every theme change.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
    [SerializeField] private GameObject _done;
	[SerializeField] private UILabel _level;
	[SerializeField] private UIButton _button;
	[SerializeField] private UISprite _lock;
	[SerializeField] private UISprite _doneSprite;
	[SerializeField] private BoxCollider _collider;

    private static readonly string _timeSpriteName = "level_time";
    private static readonly string _normalSpriteName = "level";

	private LevelsManager.LevelUnit LevelData;

	private void Start()
	{
		ColorTheme.OnThemeChanged += OnThemeChanged;
		OnThemeChanged(ColorTheme.CurrentTheme);
	}

	private void OnDestroy()
	{
		ColorTheme.OnThemeChanged -= OnThemeChanged;
	}

	private void OnThemeChanged(ColorTheme.Unit newTheme)
	{
		_button.defaultColor = newTheme.LevelNormal;
		_button.hover = newTheme.LevelNormal;
		_button.pressed = newTheme.LevelDown;
		// The disabled color is the normal color at 45% alpha.
		_button.disabledColor = new Color(newTheme.LevelNormal.r, newTheme.LevelNormal.g, newTheme.LevelNormal.b, 0.45f);
		_doneSprite.color = newTheme.LevelDone;
		_lock.color = newTheme.LevelDone;
		_level.color = newTheme.LabelColor;
		//dirty, but who cares?
		gameObject.SetActive(false);
		// Turning the object off and on runs its disable and enable handlers again after the
		// colors change.
		gameObject.SetActive(true);
	}
	public void SetLevel(int level)
	{
		// The number is one-based, so SetLevel(1) reads database index 0.
		LevelData = LevelsManager.GetLevel(level - 1);
		_button.normalSprite = LevelData.InTime ? _timeSpriteName : _normalSpriteName;
		_level.text = string.Empty + level;
		_done.SetActive(LevelData.Done);
		// MaximumLevel is the highest completed index. With -1 (none done), only button 1 is open,
		// since 1 > 1 is false; with 2, buttons up to 4 are open, which means completed levels
		// plus the next one.
		_lock.gameObject.SetActive(level > LevelsManager.MaximumLevel + 2);
		_button.SetState(_lock.gameObject.activeSelf ? UIButtonColor.State.Disabled : UIButtonColor.State.Normal, true);
		// A locked button also loses its collider, so it cannot be clicked.
		_collider.enabled = !_lock.gameObject.activeSelf;
	}

	public void OnClick()
	{
		// This passes the zero-based database index, not the shown number.
		LevelSelectorUI.Instance.Select(LevelData.Level);
	}
}
