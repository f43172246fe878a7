/*
 * Runs the in-game HUD: a lines-left label refreshed every frame while the Game window is current,
 * a tutorial hint panel faded in and out by a TweenAlpha, and pass-through calls to the clock.
 * While a hint shows, the clock anchor is raised and then restored once the fade-out ends. The
 * static Shown tells other code whether a hint is open.
 */
using UnityEngine;

public class GameUI : MonoBehaviour
{
    public static bool Shown { get; private set; }

	private static GameUI _instance;
	public static GameUI Instance
	{
		get { return _instance; }
	}

	void Start()
	{
		// 0.08 is the clock's resting offset; ShowHint raises it to 0.35.
		_clockAnchor.relativeOffset = new Vector2(-0.15f, 0.08f);
		_instance = this;
		ColorTheme.OnThemeChanged += OnThemeChanged;
		OnThemeChanged(ColorTheme.CurrentTheme);
	}

	private void OnDestroy()
	{
		ColorTheme.OnThemeChanged -= OnThemeChanged;
	}

	private void OnThemeChanged(ColorTheme.Unit newTheme)
	{
		_hintSprite.color = newTheme.LevelNormal;
	}

	void Update()
	{
		if (Shape.Instance != null && MainUI.Instance.Current == MainUI.Windows.Game)
		{
			_linesLeft.text = string.Format("{0} {1}", Locale.TextLinesLeft(), Shape.LinesLeft);
		}
	}

	public void ShowHint(string content, HintIcons icon = HintIcons.None)
	{
		_clockAnchor.relativeOffset = new Vector2(-0.15f, 0.35f);
		_hint.gameObject.SetActive(true);
		// Clearing here drops a hide callback left by an earlier HideHint, so it cannot deactivate
		// the panel after this show.
		_tween.onFinished.Clear();
		_tween.PlayForward();
		_hintLabel.text = content;
		// Only the matching icon is shown; None hides all three.
		Connect.SetActive(icon == HintIcons.Connect);
		Rotate.SetActive(icon == HintIcons.Rotate);
		Pinch.SetActive(icon == HintIcons.Pinch);
		SoundManager.Play(SoundManager.Sounds.HintPopup);
		Shown = true;
	}

	public enum HintIcons
	{
		None, Connect,Rotate,Pinch,
	}

    public void HideHint(bool levelEnd = false)
    {
        // Only a hint closed by the player clicks; a level's end hides it silently.
        if (!levelEnd)
            SoundManager.Play(SoundManager.Sounds.ButtonClick);
		// OnHideDone runs when the fade-out ends, but Shown turns false at once.
		_tween.onFinished.Add(new EventDelegate(OnHideDone));
		_tween.PlayReverse();
		Shown = false;
    }


	private void OnHideDone()
	{
		// Clearing keeps this callback from firing again at the end of the next forward play.
		_tween.onFinished.Clear();
		_hint.gameObject.SetActive(false);
		_clockAnchor.relativeOffset = new Vector2(-0.15f, 0.08f);
	}

	[SerializeField] private UILabel _linesLeft;
    [SerializeField] private GameObject _hint;
	[SerializeField] private TweenAlpha _tween;
	[SerializeField] private UILabel _hintLabel;
	[SerializeField] private UISprite _hintSprite;

	[SerializeField] private ClockUI _clock;
	[SerializeField] private UIAnchor _clockAnchor;


	public void StartTimer(float time)
	{
		_clock.StartTimer(time);
	}

	public void NoTimer()
	{
		_clock.NoTimer();
	}

	[SerializeField] private GameObject Connect;
	[SerializeField] private GameObject Rotate;
	[SerializeField] private GameObject Pinch;
}
