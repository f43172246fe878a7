using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows an earned achievement's caption; several are shown one after another
/// </summary>
public class AcievementWreath : MonoBehaviour
{
    [SerializeField] private UILabel _label;
    [SerializeField] private TweenAlpha _tween;

    /// <summary>
    /// Seconds a caption stays shown
    /// </summary>
    [SerializeField] private float _showTime = 2f;

    private readonly Queue<Acievement> _queue = new Queue<Acievement>();

    public void Play(Acievement acievement)
    {
        _queue.Enqueue(acievement);
        // The first in the queue starts the show; the rest wait their turn.
        if (_queue.Count == 1 && gameObject.activeInHierarchy)
            StartCoroutine(ShowQueue());
    }

    // Unity base functions --------------------------------------------------------

    private void OnDisable()
    {
        // Leaving the window ends the show: a caption belongs to the completion that earned it.
        _queue.Clear();
        _tween.ResetToBeginning();
    }

    private IEnumerator ShowQueue()
    {
        while (_queue.Count > 0)
        {
            _label.text = Locale.GetAcievement(_queue.Peek());
            SoundManager.Play(SoundManager.Sounds.Acievement);
            _tween.PlayForward();
            yield return new WaitForSeconds(_showTime);
            _tween.PlayReverse();
            yield return new WaitForSeconds(_tween.duration);
            _queue.Dequeue();
        }
    }
}
