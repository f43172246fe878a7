/*
 * Keeps one in-progress level in PlayerPrefs so it can be restored later. SessionObject.Current
 * holds the live session; Add and Remove rewrite the stored text as level@time followed by
 * start@finish pairs, each ended by a bar, and Load parses that text back into a Shape.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Saved
{
    public class SessionObject
    {
        private const string SAVED_GAME = "SAVED_GAME";

        public static SessionObject Current { get; private set; }
        public int Level { get; private set; }
        public float Time { get; private set; }

        private readonly List<Shape.Line> _content = new List<Shape.Line>();
        private readonly List<string> _rawLines;

        public SessionObject(int level)
        {
            Level = level;
            Current = this;
        }

        /// <summary>
        /// Parses the stored text; for example "3@42|P1@P2|" gives Level 3, Time 42 and one raw
        /// line "P1@P2". The key must hold at least a level entry, or the indexing throws.
        /// </summary>
        public SessionObject()
        {
            Current = this;
            _rawLines = new List<string>(PlayerPrefs.GetString(SAVED_GAME, string.Empty).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries));
            var lev = _rawLines[0].Split('@');
            Level = int.Parse(lev[0]);
            Time = int.Parse(lev[1]);
            _rawLines.RemoveAt(0);
        }

        /// <summary>
        /// Runs once; creates a session only if a saved game exists.
        /// </summary>
        public static void Init()
        {
            if (_intiDone) return;
            _intiDone = true;
            if (PlayerPrefs.HasKey(SAVED_GAME))
            {
                Current = new SessionObject();
            }
        }

        private static bool _intiDone;

        /// <summary>
        /// True when a session exists and holds either added or loaded lines.
        /// </summary>
        public static bool HasContent
        {
            get
            {
                return Current && (Current._content.Count > 0 || Current._rawLines != null && Current._rawLines.Count > 0);
            }
        }

        /// <summary>
        /// Does nothing without a session; otherwise rewrites the whole stored string after each
        /// change, as Remove does.
        /// </summary>
        public static void Add(Shape.Line line)
        {
            if (!Current) return;
            Current._content.Add(line);
            Current.Save();
        }

        public static void Remove(Shape.Line line)
        {
            if (!Current) return;
            Current._content.Remove(line);
            Current.Save();
        }

        private void Save()
        {
            var content = new StringBuilder();
            // The time is read from the live Shape and rounded to an integer.
            content.Append(string.Format("{0}@{1}|", Level, Mathf.RoundToInt(Shape.Instance.Time)));
            for (int a = 0; a < _content.Count; a++)
            {
                content.Append(string.Format("{0}@{1}|", _content[a].Start.name, _content[a].Finish.name));
            }
            PlayerPrefs.SetString(SAVED_GAME, content.ToString());
            PlayerPrefs.Save();
        }

        public static void Clear()
        {
            Current = null;
            PlayerPrefs.DeleteKey(SAVED_GAME);
        }

        /// <summary>
        /// An error while replaying is logged and stops the remaining lines.
        /// </summary>
        public static void Load(Shape shape)
        {
            Current = new SessionObject();
            shape.SetProgress();
            shape.Time = Current.Time;
            try
            {
                for (int a = 0; a < Current._rawLines.Count; a++)
                {
                    shape.Add(Current._rawLines[a].Split('@'), true);
                }
            }
            catch (Exception ex)
            {
                Debug.LogWarning(ex.Message);
            }
        }

        public static void NewSession(int level)
        {
            Current = new SessionObject(level);
        }

        /// <summary>
        /// Lets code write if (Current) as a null check.
        /// </summary>
        public static implicit operator bool(SessionObject obj)
        {
            return !ReferenceEquals(obj, null);
        }
    }
}
