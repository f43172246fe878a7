/*
 * Level selector controller: once LevelsManager is ready, it builds the pages from a base pack and
 * its clones, each holding the base pack's slots. It centers on the page holding the next level to
 * play, pages left and right with horizontal swipes, and starts a level on Select. Refresh, run on
 * every enable, re-reads every button's state.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// controller for level selector in main menu
/// </summary>
public class LevelSelectorUI : MonoBehaviour
{
    public UICenterOnChild Center;
    public UIGrid Grid;
    [SerializeField] private Game _game;
    private Vector3 _hitPosition;
    private bool _inSwipe;

    [SerializeField] private LevelsPack _baseLevelPack;

    private int _index;
    /// <summary>
    /// Pages, empty until the Start coroutine has built them.
    /// </summary>
    private readonly List<LevelsPack> _levels = new List<LevelsPack>();

    [SerializeField] private LevelSelectorIndicator _indicator;


    /// <summary>
    /// get instance of this object
    /// </summary>
    public static LevelSelectorUI Instance { get; private set; }

    // Use this for initialization
    private IEnumerator Start()
    {
        Instance = this;
        while (transform != null && !LevelsManager.Initialized)
        {
            // Polls every 0.1 seconds until the level database is ready.
            yield return new WaitForSeconds(0.1f);
            
        }
        _index = 0;
        _levels.Add(_baseLevelPack);
        if (LevelsManager.LevelCount > 9)
        {
            // Pages are LevelCount / 9 rounded up: 20 levels give 2 + 1 = 3. The free version is
            // capped at FREE_PAGES_COUNT.
            var pages = LevelsManager.LevelCount / 9 + (LevelsManager.LevelCount % 9 == 0 ? 0 : 1);
            if (pages > VersionManager.FREE_PAGES_COUNT && !VersionManager.FULL_VERSION)
            {
                pages = VersionManager.FREE_PAGES_COUNT;
            }
            for (var i = 1; i < pages; i++)
            {
                var pack = Instantiate(_baseLevelPack.gameObject).GetComponent<LevelsPack>();
                // The clones share the base pack's parent and scale, so the grid lays them out as
                // siblings.
                pack.transform.parent = _baseLevelPack.transform.parent;
                pack.transform.localScale = _baseLevelPack.transform.localScale;
                _levels.Add(pack);
            }
        }
        for (var i = 0; i < _levels.Count; i++)
        {
            // The names set the order for the grid's alphabetic sorting below.
            _levels[i].name = string.Format("pack [{0}]", i);
            // Page i starts at one-based level i * slots + 1, so with 9 slots page 2 starts at 19.
            _levels[i].Init(i*_baseLevelPack.Levels.Count + 1);
        }
        // The last page hides its empty slots: 9 less the levels it holds, none when it is full.
        _levels[_levels.Count - 1].Disable((9 - LevelsManager.LevelCount%9)%9);
        Grid.sorting = UIGrid.Sorting.Alphabetic;
        Grid.Reposition();
        _indicator.Init(_levels.Count);
        StartCoroutine(FocusOnPage());
    }

    private void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        for (var i = 0; i < _levels.Count; i++)
        {
            _levels[i].Init(i * _baseLevelPack.Levels.Count + 1);    
        }
        StartCoroutine(FocusOnPage());
    }

    private IEnumerator FocusOnPage()
    {
        yield return new WaitForEndOfFrame();
        // Before Start has built the pages there is nothing to focus; Start focuses once they exist.
        if (_levels.Count == 0)
            yield break;
        // The target is the page of the next unplayed index. MaximumLevel 8 gives 9 / 9 = page 1,
        // and none done gives 0 / 9 = page 0, clamped to the last page.
        _index = (LevelsManager.MaximumLevel + 1)/9;
        if (_index >= _levels.Count)
        {
            _index = _levels.Count - 1;
        }
        Center.CenterOn(_levels[_index].transform);
        _indicator.SelectIndex(_index);
    }

    private void Update()
    {
        // Swipes count only while the level selector window is current; otherwise the flag is
        // cleared.
        if (MainUI.Instance != null && MainUI.Instance.Current == MainUI.Windows.LevelSelector)
        {
            if (Input.GetMouseButtonDown(0))
            {
                _hitPosition = Input.mousePosition;
                _inSwipe = true;
            }

            if (Input.GetMouseButtonUp(0))
            {
                _inSwipe = false;
            }

            if (_inSwipe)
            {
                // A page turn needs a mostly horizontal drag longer than a twentieth of the screen
                // width, which is 54 pixels on a 1080-wide screen. A drag to the left moves
                // forward, and clearing _inSwipe limits it to one page per press.
                if (Mathf.Abs(_hitPosition.x - Input.mousePosition.x) > Mathf.Abs(_hitPosition.y - Input.mousePosition.y))
                {
                    if (Mathf.Abs(_hitPosition.x - Input.mousePosition.x) > Screen.width / 20f)
                    {
                        if (_hitPosition.x > Input.mousePosition.x)
                        {
                            _index++;
                            if (_index >= _levels.Count)
                            {
                                _index = _levels.Count - 1;
                            }
                            Center.CenterOn(_levels[_index].transform);
                        }
                        else
                        {
                            _index--;
                            if (_index < 0)
                            {
                                _index = 0;
                            }
                            Center.CenterOn(_levels[_index].transform);
                        }
                        _indicator.SelectIndex(_index);
                        _inSwipe = false;
                        SoundManager.Play(SoundManager.Sounds.LevelsSwipe);
                    }
                }
            }
        }
        else
        {
            _inSwipe = false;
        }
    }

    /// <summary>
    /// select level, start level
    /// </summary>
    /// <param name="levelID"></param>
    public void Select(int levelID)
    {
        // levelID is the zero-based level index.
        Game.Instance.StartLevel(levelID);
        // The level is started before the window switches to the game view.
        MainUI.Instance.GoGame();
    }
}
