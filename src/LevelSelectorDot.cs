/*
 * One page-indicator dot whose alpha tween plays forward on Select and in reverse on Unselect. On
 * a theme change the border keeps its current alpha, so its faded state persists.
 */
using UnityEngine;

public class LevelSelectorDot : MonoBehaviour 
{
	[SerializeField] private GameObject _selector;
	[SerializeField] private TweenAlpha _tween;

	private UISprite _dot;
	private UISprite _border;

	private void Start()
	{
		// Both sprites are cached before the first OnThemeChanged call, which needs them.
		_dot = GetComponent<UISprite>();
		_border = _selector.GetComponent<UISprite>();
		ColorTheme.OnThemeChanged += OnThemeChanged;
		OnThemeChanged(ColorTheme.CurrentTheme);
	}

	private void OnDestroy()
	{
		ColorTheme.OnThemeChanged -= OnThemeChanged;
	}

	private void OnThemeChanged(ColorTheme.Unit newTheme)
	{
		_dot.color = newTheme.UIDotsAndLines;
		_border.color = Utils.ChangeAlhpa(newTheme.LevelNormal, _border.color.a);
	}

	public void Select()
	{
		_tween.PlayForward();
	}

	public void Unselect()
	{
		_tween.PlayReverse();
	}
}
