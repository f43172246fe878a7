using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// All dots shape
/// </summary>
public class Shape : MonoBehaviour
{
    /// <summary>
    /// A mesh trinagles data class
    /// </summary>
    [System.Serializable]
    public class MeshData
    {
        [SerializeField]
        public Vector3[] Verticles;

        [SerializeField]
        public int[] Triangles;
    }

    /// <summary>
    /// Line class
    /// </summary>
    [System.Serializable]
    public class Line
    {
        /// <summary>
        /// Start of the line
        /// </summary>
        [SerializeField]
        public ShapeDot Start;

        /// <summary>
        /// Finish of the line
        /// </summary>
        [SerializeField]
        public ShapeDot Finish;

        /// <summary>
        /// Line the line to pass it through dot
        /// </summary>
        /// <param name="dot">A dot which to be ignored</param>
        /// <returns>Dot from the other end</returns>
        public ShapeDot Other(ShapeDot dot)
        {
            // Any dot that is not Start, including one not on this line, gives back Start.
            return dot == Start ? Finish : Start;
        }

        /// <summary>
        /// Check if the line has this dot
        /// </summary>
        /// <param name="dot">Dot to be checked</param>
        /// <returns>True if this line has this dot</returns>
        public bool Contains(ShapeDot dot)
        {
            // Direction is ignored: a line matches a dot at either end.
            return dot == Start || dot == Finish;
        }
    }

    /// <summary>
    /// Single polygon class
    /// </summary>
    [System.Serializable]
    public class Polygon
    {
        /// <summary>
        /// All it's angle dots
        /// </summary>
        [SerializeField]
        public ShapeDot[] Dot;

        /// <summary>
        /// All it's lines
        /// </summary>
        [SerializeField]
        public List<Line> Lines;

        /// <summary>
        /// All it's meshes. Usualy one, but can be 2 for 4 lines polygon
        /// </summary>
        [SerializeField]
        public List<MeshData> Meshes;

        private int _checked;

        [SerializeField]
        public List<GameObject> MeshObjects;

        /// <summary>
        /// Is the poligon filled with lines
        /// </summary>
        public bool Valid
        {
            get
            {
                // Complete when every edge has been counted once by NewLine. A second count of the
                // same edge pushes _checked past Lines.Count and keeps this false.
                return _checked == Lines.Count;
            }
        }

        /// <summary>
        /// Is the polygon in the targe polygon
        /// </summary>
        /// <param name="polygon">Targe polygon</param>
        /// <returns>True if polygon is in the targe</returns>
        public bool Is(Polygon polygon)
        {
            // Counts how many of the target's dots this polygon shares. Three shared dots are
            // enough, so a triangle inside a quad counts as a match.
            var cnt = 0;
            for (var a = 0; a < polygon.Dot.Length; a++)
            {
                if (Contains(polygon.Dot[a]))
                    cnt++;
            }
            return cnt >= 3;
        }

        /// <summary>
        /// Contains the dot
        /// </summary>
        /// <param name="dot">Dot to check</param>
        /// <returns>Does the polygon contain this dot</returns>
        public bool Contains(ShapeDot dot)
        {
            for (var a = 0; a < Dot.Length; a++)
            {
                if (dot == Dot[a])
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Contains the line
        /// </summary>
        /// <param name="line">Line to check</param>
        /// <returns>Does the polygon contain this line</returns>
        public bool Contains(Line line)
        {
            for (var a = 0; a < Lines.Count; a++)
            {
                // Both ends must match, in either direction.
                if (line.Contains(Lines[a].Start) && line.Contains(Lines[a].Finish))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Show the polygon if all its lines are in the list, hide it otherwise
        /// </summary>
        /// <param name="line">Lines to be checked</param>
        public void SetActive(List<Line> line)
        {
            for (var a = 0; a < Lines.Count; a++)
            {
                // List.Contains compares Line objects by reference here, so only the same
                // instances count, not other lines with equal ends.
                if (!line.Contains(Lines[a]))
                {
                    Hide();
                    return;
                }
            }
            Show();
        }

        /// <summary>
        /// Is the mehs genenareted
        /// </summary>
        public bool HasMesh
        {
            get
            {
                if (MeshObjects == null || MeshObjects.Count == 0)
                    return false;
                for (var a = 0; a < MeshObjects.Count; a++)
                {
                    // A destroyed GameObject tests false, so one lost object means the mesh must
                    // be rebuilt.
                    if (!MeshObjects[a])
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Show the polygon
        /// </summary>
        private void Show()
        {
            if (MeshObjects == null)
                return;
            for (var a = 0; a < MeshObjects.Count; a++)
                MeshObjects[a].SetActive(true);
        }

        /// <summary>
        /// Hide polygon
        /// </summary>
        public void Hide()
        {
            if (MeshObjects == null)
                return;
            for (var a = 0; a < MeshObjects.Count; a++)
                MeshObjects[a].SetActive(false);
        }

        /// <summary>
        /// A verticle array need to triangulate the mesh
        /// </summary>
        /// <returns>Array of verticles in the direction</returns>
        private Vector3[] verticles
        {
            get
            {
                // A triangle's dots can be used in any order.
                if (Dot.Length == 3)
                {
                    var pos = new Vector3[Dot.Length];
                    for (var a = 0; a < Dot.Length; a++)
                        pos[a] = Dot[a].Position;
                    return pos;
                }
                else
                {
                    var attDot = new List<ShapeDot>(Dot);

                    // For a quad, the first pair of dots with no edge between them is a diagonal.
                    // Its ends are placed at slots 0 and 2 so the order goes round the outline.
                    // With edges AB, BC, CD, DA the pair is A-C and the result is A, B, C, D.
                    // Returns null when every pair is joined, and only the first two remaining
                    // dots are used.
                    for (var a = 0; a < Dot.Length; a++)
                        for (var b = a + 1; b < Dot.Length; b++)
                        {
                            // Used only for 4 dots
                            var hasLine = false;
                            for (var g = 0; g < Lines.Count; g++)
                            {
                                if (Lines[g].Contains(Dot[a]) && Lines[g].Contains(Dot[b]))
                                {
                                    hasLine = true;
                                }
                            }
                            if (!hasLine)
                            {
                                attDot.Remove(Dot[a]);
                                attDot.Remove(Dot[b]);
                                return new Vector3[] { Dot[a].Position, attDot[0].Position, Dot[b].Position, attDot[1].Position };
                            }
                        }
                    return null;
                }
            }
        }

        public void GenerateData()
        {
            if (Meshes == null)
                Meshes = new List<MeshData>();

            var meshData = new MeshData { Verticles = verticles };
            // 3 * (n - 2) is 3 only for n = 3, giving one triangle. Any other count gets two
            // triangles fanned from vertex 0: (0,1,2) and (0,2,3).
            meshData.Triangles = 3 * (meshData.Verticles.Length - 2) == 3 ?
                new int[] { 0, 1, 2 } :
                new int[] { 0, 1, 2, 0, 2, 3 };

            // Each call adds another entry, and GenegateMesh builds one object per entry.
            Meshes.Add(meshData);
        }

        /// <summary>
        /// Generate mesh
        /// </summary>
        public void GenegateMesh(Material mat)
        {
            // Old objects are removed first, so regenerating does not stack duplicates.
            Clear();

            if (MeshObjects == null)
                MeshObjects = new List<GameObject>();

            for (var a = 0; a < Meshes.Count; a++)
            {
                var meshObj = new GameObject("_polygon");
                // The object starts at the world origin, and setting parent keeps that placement.
                // The world-space vertices therefore line up with the dots, and the mesh then
                // turns with the shape.
                meshObj.transform.parent = Dot[0].transform;

                var renderer = meshObj.AddComponent<MeshRenderer>();
                renderer.sharedMaterial = mat;

                var mesh = new Mesh();
                mesh.name = "polygon";
                mesh.vertices = Meshes[a].Verticles;
                mesh.triangles = Meshes[a].Triangles;

                var filter = meshObj.AddComponent<MeshFilter>();
                filter.sharedMesh = mesh;

                MeshObjects.Add(meshObj);
            }
        }

        public void Clear()
        {
            if (MeshObjects != null &&
                MeshObjects.Count > 0)
            {
                for (var a = 0; a < MeshObjects.Count; a++)
                {
                    // The mesh was made in code, so it goes with its object.
                    if (MeshObjects[a])
                        DestroyImmediate(MeshObjects[a].GetComponent<MeshFilter>().sharedMesh);
                    DestroyImmediate(MeshObjects[a]);
                }
                MeshObjects.Clear();
            }
        }

        /// <summary>
        /// A new line added
        /// </summary>
        /// <param name="line">A line added</param>
        public void NewLine(Line line)
        {
            for (var a = 0; a < Lines.Count; a++)
            {
                if (Lines[a].Contains(line.Start) &&
                    Lines[a].Contains(line.Finish))
                {
                    // Counts only the first matching edge. The caller must not pass a line already
                    // counted.
                    _checked ++;
                    if (Valid)
                    {
                        Show();
                    }
                    return;
                }
            }
        }

        public void RemoveLine(Line line)
        {
            for (var a = 0; a < Lines.Count; a++)
            {
                if (Lines[a].Contains(line.Start) &&
                    Lines[a].Contains(line.Finish))
                {
                    _checked --;
                    // Losing any edge makes the polygon incomplete, so it is hidden without
                    // further checks.
                    Hide();
                    return;
                }
            }
        }
    }

    public Vector3 PresentationRotation;
    public float PresentationCameraZoom;
    public float Time;

    private bool _started;
    private bool _sheduleConstrustor;

    /// <summary>
    /// All dots to tigger the mesh
    /// </summary>
    [SerializeField]
    public List<ShapeDot> Dots;

    /// <summary>
    /// All polygons for the Shape
    /// </summary>
    [SerializeField]
    public List<Polygon> Polygons;

    /// <summary>
    /// All lines the shape has
    /// </summary>
    public List<Line> PrototypeLines;

    /// <summary>
    /// List of user's lines
    /// </summary>
    public List<Line> Lines;

    /// <summary>
    /// Static, so it is shared by all shapes. It is the number of prototype lines still to draw,
    /// and reaching zero triggers the solution check in Add.
    /// </summary>
    public static int LinesLeft;

    /// <summary>
    /// Public opject acces to the current shape instance
    /// </summary>
    public static Shape Instance { get; private set; }
    /// <summary>
    /// Does it has been solved
    /// </summary>
    public bool Done { get; private set; }

    /// <summary>
    /// Does the shape has this line?
    /// </summary>
    /// <param name="from">From dot</param>
    /// <param name="to">To dot</param>
    /// <returns>True if this shape has such line</returns>
    public bool HasLine(ShapeDot from, ShapeDot to)
    {
        for (var a = 0; a < Lines.Count; a++)
        {
            if ((Lines[a].Start == from && Lines[a].Finish == to) ||
                (Lines[a].Start == to && Lines[a].Finish == from))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Is this a valid line?
    /// </summary>
    /// <param name="from">From dot</param>
    /// <param name="to">To dot</param>
    /// <returns>True if this is a valid line</returns>
    public bool ValidLine(ShapeDot from, ShapeDot to)
    {
        if (HasLine(from, to))
            return false;
        // Only prototype edges are accepted, in either direction, and only if they are not drawn
        // yet.
        for (var a = 0; a < PrototypeLines.Count; a++)
        {
            if ((PrototypeLines[a].Start == from && PrototypeLines[a].Finish == to) ||
                (PrototypeLines[a].Start == to && PrototypeLines[a].Finish == from))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Remove a line
    /// </summary>
    /// <param name="line">Line to be removed</param>
    public void Remove(Line line)
    {
        // Polygon counts are lowered before the line leaves the list. Only the first matching line
        // is removed.
        for (var a = 0; a < Polygons.Count; a++)
            Polygons[a].RemoveLine(line);
        for (var a = 0; a < Lines.Count; a++)
        {
            if ((Lines[a].Start == line.Start && Lines[a].Finish == line.Finish) ||
                (Lines[a].Start == line.Finish && Lines[a].Finish == line.Start))
            {
                Saved.SessionObject.Remove(Lines[a]);

                Lines.RemoveAt(a);
                // At zero the board was full but unsolved and showing the delete hint, so that
                // hint is cleared.
                if (LinesLeft == 0)
                    GameUI.Instance.HideHint(false);
                LinesLeft ++;
                if (Lines.Count == 0)
                    MainUI.Instance.ButtonUndo.PlayReverse();
                return;
            }
        }
    }

    /// <summary>
    /// Add a line
    /// </summary>
    /// <param name="from">From dot</param>
    /// <param name="to">To dot</param>
    /// <returns>A new line was added</returns>
    public Line Add(ShapeDot from, ShapeDot to)
    {
        // A line already drawn, in either direction, returns null and changes nothing. The line is
        // not checked against PrototypeLines here.
        if (!HasLine(from, to))
        {
            var line = new Line { Start = from, Finish = to };
            for (var a = 0; a < Polygons.Count; a++)
                Polygons[a].NewLine(line);
            Lines.Add(line);
            LinesLeft --;
            Saved.SessionObject.Add(line);
            if (Lines.Count == 1 && MainUI.Instance && MainUI.Instance.ButtonUndo)
                MainUI.Instance.ButtonUndo.PlayForward();
            // Solved only when the count lands exactly on zero and every polygon is complete.
            // Otherwise the player is told to delete a line.
            if (LinesLeft == 0)
            {
                var valid = true;
                for (var a = 0; a < Polygons.Count; a++)
                    if (!Polygons[a].Valid)
                    {
                        valid = false;
                        break;
                    }
                if (valid)
                {
                    Done = true;
                    Game.Instance.Camera.fieldOfView = PresentationCameraZoom;
                    transform.eulerAngles = PresentationRotation;
                    MainUI.Instance.GoWellDone();
                    MainUI.Instance.ButtonUndo.PlayReverse();
                    Game.Instance.LevelDone();
                }
                else
                    GameUI.Instance.ShowHint(Locale.GetTutorDelete(), GameUI.HintIcons.Connect);
            }
            return line;
        }
        return null;
    }

    public void Save()
    {
    }

    // Unity base functions --------------------------------------------------------

    private void Start()
    {
        // Enabling dot colliders
        for (var a = 0; a < Dots.Count; a++)
            Dots[a].Collider.radius = 0.25f;

        // Full start
        StartCoroutine(StartRoutine());
    }

    /// <summary>
    /// Start and OnEnable may both start the routine. The _started flag keeps setup to one run.
    /// </summary>
    private void OnEnable()
    {
        // Full start
        if (!_started)
            StartCoroutine(StartRoutine());
    }

    private System.Collections.IEnumerator StartRoutine()
    {
        // Setup needs the game's material and camera, so it waits for Game.Instance to exist.
        while (!Game.Instance)
        {
            yield return new WaitForEndOfFrame();
        }

        if (!_started)
        {
            _started = true;
            Instance = this;

            LinesLeft = PrototypeLines.Count;

            // Generating mesh
            for (var a = 0; a < Polygons.Count; a++)
            {
                Polygons[a].GenegateMesh(Game.Instance.PolygonMaterial);
                // Meshes start hidden and appear only as each polygon's edges are completed.
                Polygons[a].Hide();
            }

            // Set up camera
            if (Game.Instance)
            {
                Game.Instance.Camera.fieldOfView = PresentationCameraZoom;
            }
            transform.eulerAngles = PresentationRotation;

            CheckTimer();
        }

        if (_sheduleConstrustor)
        {
            _sheduleConstrustor = false;

            // Starting from int.MaxValue, LinesLeft cannot fall to zero within
            // PrototypeLines.Count decrements.
            LinesLeft = int.MaxValue;
            foreach (var line in PrototypeLines)
            {
                Game.Instance.Add(line.Start, line.Finish, true);
            }
        }
    }

    public void CheckTimer()
    {
        if (GameUI.Instance)
        {
            // A time of 0.01 or less means no timer. Nothing happens while GameUI is absent.
            if (Time > 0.01f && SettingsUI.TimerActive)
                GameUI.Instance.StartTimer(Time);
            else
                GameUI.Instance.NoTimer();
        }
    }

    public void Constructor()
    {
        _sheduleConstrustor = true;
    }

    public void Add(string[] dots, bool silent)
    {
        // Needs at least two names. An unknown name passes a null dot.
        Game.Instance.Add(GetDot(dots[0]), GetDot(dots[1]), silent);
    }

    private ShapeDot GetDot(string dot)
    {
        for (var a = 0; a < Dots.Count; a++)
        {
            // The first exact name match wins. If nothing matches, the result is null.
            if (Dots[a].name.Equals(dot))
                return Dots[a];
        }
        return null;
    }

    public void SetProgress()
    {
        // Collider radii are reset and the routine starts again, but full setup still runs only
        // once.
        Start();
    }

    public void RemoveLastLine()
    {
        if (Lines.Count > 0)
        {
            var line = Lines[Lines.Count - 1];
            var shapeLine = ShapeLine.GetForLine(line);
            // With no ShapeLine object for the last line, nothing is removed, so the line stays.
            if (shapeLine)
            {
                SoundManager.Play(SoundManager.Sounds.LineDelete);
                Remove(line);
                Destroy(shapeLine.gameObject);
            }
        }
    }
}
