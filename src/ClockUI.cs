using UnityEngine;

/// <summary>
/// Level clock on the game panel: counts the shape's time down and ends the level at zero
/// </summary>
public class ClockUI : MonoBehaviour
{
    /// <summary>
    /// Seconds before the end when the warning sound plays
    /// </summary>
    private const float CloseToEnd = 5f;

    [SerializeField] private UILabel _label;

    private bool _warned;

    public void StartTimer(float time)
    {
        _warned = false;
        gameObject.SetActive(true);
        Show(time);
    }

    public void NoTimer()
    {
        gameObject.SetActive(false);
    }

    // Unity base functions --------------------------------------------------------

    private void Update()
    {
        // Shape.Time is what Saved stores and restores, so a continued level goes on from it.
        if (!Shape.Instance || Shape.Instance.Done || MainUI.Instance.Current != MainUI.Windows.Game)
            return;
        Shape.Instance.Time -= Time.deltaTime;
        Show(Shape.Instance.Time);
        if (!_warned && Shape.Instance.Time <= CloseToEnd)
        {
            _warned = true;
            SoundManager.Play(SoundManager.Sounds.TimeCloseToEnd);
        }
        if (Shape.Instance.Time <= 0)
        {
            MainUI.Instance.GoFail();
            Game.Instance.Finish();
        }
    }

    private void Show(float time)
    {
        _label.text = Mathf.CeilToInt(Mathf.Max(time, 0)).ToString();
    }
}
