/*
 * Game is the scene-wide singleton that turns pointer input into lines between the dots of the
 * current shape. On button down, a capsule cast against the Dots layer either starts a drag from a
 * dot, with the preview LineRenderer following the pointer while _inDraw is set, or marks a swipe
 * that LateUpdate hands to Swirl for rotation. On button up, a second cast over a dot calls Add,
 * which builds a line object from _readyLine and registers it with the Shape. StartLevel opens a
 * new saved session, installs the level's shape through Swirl and shows tutorial hints. The
 * object's active state doubles as the pause switch, and the shared materials are recolored on
 * every theme change.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///     main game controller, all gameplay handling here
/// </summary>
public class Game : MonoBehaviour
{
    /// <summary>
    /// When true, Start runs the child Shape's Constructor path and keeps this object active; when
    /// false, the object stays disabled until StartLevel calls Resume.
    /// </summary>
    public bool Constructor;
    /// <summary>
    /// Set when a press misses every dot or no lines are left; while true, LateUpdate rotates the
    /// shape. It is cleared on button up and in OnEnable.
    /// </summary>
    private bool _inSwipe;
    /// <summary>
    /// True from a press on a dot until button up; it makes CanBeRemoved refuse and makes Update
    /// move the preview's end point.
    /// </summary>
    private bool _inDraw;
    /// <summary>
    /// Preview line shown while dragging; it is parented to the start dot during a drag and put
    /// back by Reset afterwards.
    /// </summary>
    [SerializeField] private LineRenderer _line;
    /// <summary>
    /// Particle effect placed on the dot a drag starts from.
    /// </summary>
    [SerializeField] private ParticleSystem _selector;
    public static Game Instance { get; private set; }

    [SerializeField] private Shape _shape;
    /// <summary>
    /// Collider object of the dot the drag started on; button up reads it as the first end of the
    /// new line.
    /// </summary>
    private GameObject _start;
    [SerializeField] public LayerMask Dots;

    /// <summary>
    /// These materials are recolored in place, so every renderer that shares them changes with the
    /// theme.
    /// </summary>
    public Material PolygonMaterial;
    public Material DotMaterial;
    public Material LineMaterial;
    [SerializeField] private Swirl _swirl;

    /// <summary>
    /// Zero-based index of the running level, read by NextLevel and Restart.
    /// </summary>
    private int _levelNum;

    [SerializeField] private Camera _cam;

    /// <summary>
    /// Template cloned once for each finished line.
    /// </summary>
    [SerializeField] private GameObject _readyLine;

    /// <summary>
    ///     game camera, for raycasts and user input
    /// </summary>
    public Camera Camera
    {
        get { return _cam; }
    }


    // Use this for initialization
    private void Start()
    {
        // Instance is assigned in Start, not Awake, so code that reads Game.Instance earlier in
        // the same frame sees null.
        Instance = this;
        Saved.SessionObject.Init();
        if (Constructor)
        {
            if (!_shape)
            {
                _shape = GetComponentInChildren<Shape>();
            }
            if (_shape)
                _shape.Constructor();
        } // if constructor
        else
        {
            // Start carries on after this, so the theme subscription below still happens for a
            // disabled Game.
            gameObject.SetActive(false);
        }
		
		// The current theme is applied at once so the materials are right before the first change
		// event.
		ColorTheme.OnThemeChanged += OnThemeChanged;
		OnThemeChanged(ColorTheme.CurrentTheme);
    }

	private void OnDestroy()
	{
		// The event is static, so without this it would keep calling into a destroyed Game.
		ColorTheme.OnThemeChanged -= OnThemeChanged;
	}

	private void OnThemeChanged(ColorTheme.Unit newTheme)
	{
		PolygonMaterial.color = newTheme.GamePolygon;
		DotMaterial.color = newTheme.GameDot;
		LineMaterial.color = newTheme.GameLine;
	}

    /// <summary>
    ///     start level
    /// </summary>
    /// <param name="levelNum">level number, start from 0</param>
    public void StartLevel(int levelNum)
    {
        // The object is activated first so Update and LateUpdate handle input for the new level.
        Resume();
        // Every start of a level, from the selector, Restart, Next or Continue, begins a new saved
        // session, so no line of an earlier try is kept; Continue's Load then reads the stored one.
        Saved.SessionObject.NewSession(levelNum);
        _levelNum = levelNum;
        // _shape is replaced by the newly installed shape, and every later Add, Remove and HasLine
        // goes to it.
        _shape = _swirl.InstallShape(LevelsManager.GetLevel(levelNum));
        // Hints go by zero-based index, so indexes 0, 2, 4, 5, 9 and 10 are the levels labelled 1,
        // 3, 5, 6, 10 and 11 in the selector. Index 5 shows its hint only when the timer setting
        // is on, and every other level shows none.
        switch (levelNum)
        {
            case 0:
                GameUI.Instance.ShowHint(Locale.GetTutorConnect(), GameUI.HintIcons.Connect);
                break;
            case 2:
                GameUI.Instance.ShowHint(Locale.GetTutorRotate(), GameUI.HintIcons.Rotate);
                break;
            case 4:
                GameUI.Instance.ShowHint(Locale.GetTutorScale(), GameUI.HintIcons.Pinch);
                break;
            case 5:
                if (SettingsUI.TimerActive)
                {
                    GameUI.Instance.ShowHint(Locale.GetTutorTime());
                }
                break;
            case 9:
                GameUI.Instance.ShowHint(Locale.GetTutorMoreFaces(), GameUI.HintIcons.Connect);
                break;
            case 10:
                GameUI.Instance.ShowHint(Locale.GetTutorCanBeEmpty(), GameUI.HintIcons.Connect);
                break;
        }
    }

    public void LoadLevel()
    {
        // The argument is read before StartLevel runs NewSession, and StartLevel must run first so
        // that _shape exists when Load fills it.
        StartLevel(Saved.SessionObject.Current.Level);
        Saved.SessionObject.Load(_shape);
    }

    /// <summary>
    ///     start next level
    /// </summary>
    public void NextLevel()
    {
        // With LevelCount 27 and _levelNum 26, 27 >= 27 means no next level. In the free version
        // LevelCount is already capped, so this is also where the buy window appears.
        if (_levelNum + 1 >= LevelsManager.LevelCount)
        {
            if (VersionManager.FULL_VERSION)
            {
                MainUI.Instance.MainMenuPlay();
            }
            else
                MainUI.Instance.GoBuyWindow();
        }
        else
        {
            // A full-screen ad comes before each level from index 4 on.
            if (_levelNum >= 3)
            {
                Ads.ShowFullScreen();
            }
            MainUI.Instance.GoGame();
            StartLevel(_levelNum + 1);
        }
    }

    public void Restart()
    {
        StartLevel(_levelNum);
    }

    /// <summary>
    ///     call when level done
    /// </summary>
    public void Finish()
    {
        // The live shape object is destroyed, so a following Restart or NextLevel must reinstall
        // one. HideHint(true) hides the hint without the click sound.
        Destroy(_shape.gameObject);
        gameObject.SetActive(false);
        UIPlayGroup.Instance.Check();
        GameUI.Instance.HideHint(true);
    }

    /// <summary>
    ///     pause game
    /// </summary>
    public void Pause()
    {
        // Deactivating stops Update and LateUpdate, and OnEnable clears any swipe in progress when
        // the game resumes.
        gameObject.SetActive(false);
    }

    /// <summary>
    ///     unpause game
    /// </summary>
    public void Resume()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    ///     set level done
    /// </summary>
    public void LevelDone()
    {
        // Only the level database is updated here; the shape and UI are left as they are.
        LevelsManager.GetLevel(_levelNum).Finish();
    }

    /// <summary>
    ///     check if can delete this line
    /// </summary>
    /// <param name="go">line object</param>
    /// <returns>yes if can</returns>
    public bool CanBeRemoved(GameObject go)
    {
        // No line can be removed while a drag is in progress, and the preview line itself never
        // can.
        return !_inDraw && go != _line.gameObject;
    }

    /// <summary>
    ///     handle line drawing
    /// </summary>
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            var ray = _cam.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // The capsule, of radius 0.06, runs from the ray origin one unit along the ray and is
            // swept up to 1000 units, hitting only the Dots layer. A press on a dot with no lines
            // left counts as a swipe.
            if (Physics.CapsuleCast(ray.origin, ray.origin + ray.direction, 0.06f, ray.direction, out hit, 1000f, Dots) &&
                Shape.LinesLeft > 0)
            {
                _line.gameObject.SetActive(true);
                _line.SetPosition(0, hit.collider.transform.position);
                _start = hit.collider.gameObject;
                _selector.gameObject.SetActive(true);
                _selector.transform.parent = hit.collider.transform;
                // The effect is sized to 75% of the dot's x scale. Stop followed by Play restarts
                // it, and zeroing localPosition after reparenting puts it on the dot's centre.
                _selector.startSize = hit.collider.transform.localScale.x*0.75f;
                _selector.Stop();
                _selector.Play();
                _selector.transform.localPosition = Vector3.zero;
                // World-space points keep end points 0 and 1 in scene coordinates even though the
                // line is parented to the dot.
                _line.useWorldSpace = true;
                _inDraw = true;
                _line.transform.parent = _start.transform;
                SoundManager.Play(SoundManager.Sounds.SelectDot);
            }
            else
            {
                _inSwipe = true;
            }
        } // get mouse down, start line drawing

        // End point 1 is the pointer projected onto the camera's near clip plane.
        if (_inDraw)
            _line.SetPosition(1,
                _cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, _cam.nearClipPlane)));
        if (Input.GetMouseButtonUp(0))
        {
            // Releasing after a swipe only ends the rotation; no cast is made.
            if (_inSwipe)
            {
                _inSwipe = false;
            }
            else
            {
                var ray = _cam.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.CapsuleCast(ray.origin, ray.origin + ray.direction, 0.06f, ray.direction, out hit, 1000f,
                    Dots))
                {
                    // Add rejects a release on the start dot or on an existing line, playing the
                    // miss sound.
                    var p0 = _start.transform.GetComponent<ShapeDot>();
                    var p1 = hit.collider.transform.GetComponent<ShapeDot>();
                    Add(p0, p1, false);
                }
                else
                {
                    SoundManager.Play(SoundManager.Sounds.MissLine);
                } // hit shape dot

                // This clean-up runs whether or not the release hit a dot, so the preview and
                // selector never outlive the drag.
                _line.gameObject.SetActive(false);
                _selector.gameObject.SetActive(false);
                _selector.transform.parent = transform;
                Reset(_line);
                _inDraw = false;
            } // if not swipe
        } // button up
    }


    /// <summary>
    ///     manualy add a line
    /// </summary>
    /// <param name="poit0">start dot</param>
    /// <param name="poit1">end dot</param>
    /// <param name="silent">no sound plz</param>
    public void Add(ShapeDot poit0, ShapeDot poit1, bool silent)
    {
        // A zero-length line (the same dot twice) and a duplicate are both rejected, and the miss
        // sound plays even when silent is true.
        if (poit0 != poit1 && !_shape.HasLine(poit0,poit1))
        {
            // The clone is placed at poit0, turned toward poit1, stretched on z to their distance
            // and moved forward half that distance. For dots at (0,0,0) and (0,0,2), z scale is 2
            // and the centre ends at (0,0,1).
            var go = Instantiate(_readyLine);
            // The preview is reset here too, so it is hidden even when Add is called directly and
            // not from Update.
            Reset(_line);
            // The Line layer is what LineRemove's casts search.
            go.gameObject.layer = LayerMask.NameToLayer("Line");
            go.name = "_line";
            go.gameObject.SetActive(true);
            go.transform.position = poit0.Position;
            go.transform.LookAt(poit1.Position);
            go.transform.localScale = new Vector3(0.01f, 0.01f, Vector3.Distance(poit0.Position, poit1.Position));
            go.transform.position += go.transform.forward*(Vector3.Distance(poit0.Position, poit1.Position)/2);
            // As a child of poit0 the line follows that dot's transform when the shape moves.
            go.transform.parent = poit0.transform;
            // The Line record returned by the shape is stored on ShapeLine, so a double tap can
            // hand it back to Remove.
            var line = _shape.Add(poit0, poit1);
            var shapeLine = go.AddComponent<ShapeLine>();
            shapeLine.Line = line;
            if (!silent)
            {
                SoundManager.Play(SoundManager.Sounds.DoneLine);
            }
        } // =
        else
        {
            SoundManager.Play(SoundManager.Sounds.MissLine);
        }
    }

    /// <summary>
    ///     start rotate if mouse up not on dot
    /// </summary>
    private void LateUpdate()
    {
        // Rotation runs only while a shape exists, a swipe is active and a Swirl instance exists.
        if (_shape && _inSwipe && Swirl.Instance != null)
            Swirl.Instance.Rotate();
    }

    private void OnEnable()
    {
        // This keeps a swipe started before a pause from continuing after it.
        _inSwipe = false;
    }

    /// <summary>
    ///     reset line to start position
    /// </summary>
    /// <param name="r">line to reset</param>
    private void Reset(LineRenderer r)
    {
        // The line is detached and given an identity transform, a width tapering from 0.01 to
        // 0.001, and is hidden.
        r.transform.parent = null;
        r.transform.position = Vector3.zero;
        r.transform.localScale = Vector3.one;
        r.transform.eulerAngles = Vector3.zero;
        r.SetWidth(0.01f, 0.001f);
        r.gameObject.SetActive(false);
    }

    /// <summary>
    ///     remove line, use by controller
    /// </summary>
    /// <param name="line">line to remove</param>
    public void Remove(Shape.Line line)
    {
        // Only the shape's data changes here; the line's GameObject is destroyed by the caller, as
        // LineRemove does.
        _shape.Remove(line);
    }

    /// <summary>
    ///     remove last line
    /// </summary>
    public void RemoveLastLine()
    {
        _shape.RemoveLastLine();
    }
}
