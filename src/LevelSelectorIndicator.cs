/*
 * Maps selector pages onto a fixed row of indicator dots, centering the used ones and highlighting
 * the current page.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelSelectorIndicator : MonoBehaviour
{
	[SerializeField] private List<LevelSelectorDot> _dots;
	private int MarginLeft;

	private int _prevIndex;
	private bool _inidDone;
	public void Init(int count)
	{
		if (count < _dots.Count)
		{
			// With 7 dots and 3 pages, MarginLeft is 2 and dots 3 to 5 stay active. When count is
			// not below the dot count, MarginLeft stays 0 and no dot is hidden.
			MarginLeft = (_dots.Count - count) / 2;
			for (int i = 0; i < _dots.Count; i++)
			{
				_dots[i].gameObject.SetActive(i >= MarginLeft + 1 && i < MarginLeft + count + 1);
			}
		}
	}

	public void SelectIndex(int index)
	{
		for (int i = 0; i < _dots.Count; i++)
		{
			// Page index maps to dot MarginLeft + 1 + index, so with MarginLeft 2, page 0 lights
			// dot 3.
			if (i != MarginLeft + 1 + index)
			{
				_dots[i].Unselect();
			}
			else
			{
				_dots[i].Select();
			}
		}
	}
}
