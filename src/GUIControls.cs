/*
 * Computes Unity GUI rectangles for a grid of buttons above a log box at the bottom of the screen.
 * Every pad is a percent of the screen size captured when the class first loads. The arrow, clear
 * and save rects are placed relative to the log box.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public sealed class GUIControls
{
	private static Rect clearButtonRect = new Rect(0f, 0f, 0f, 0f);

	private static Rect saveButtonRect = new Rect(0f, 0f, 0f, 0f);

	private static bool needLogWindow = true;

	private static float logWindowPercent = 0.35f;

	public static float _screenWidth = Screen.width;

	public static float _screenHeight = Screen.height;

	private static int _cols = 2;

	private static int _rows = 8;

	private static float _borderPad = 5f;

	private static float _colsPad = 1.5f;

	private static float _rowPad = 1.5f;

	public static int _Cols
	{
		get
		{
			return _cols;
		}
		set
		{
			_cols = value;
		}
	}

	public static int _Rows
	{
		get
		{
			return _rows;
		}
		set
		{
			_rows = value;
		}
	}

	public static float[] GetButtonDimensions()
	{
		float[] array = new float[2];
		float num = ((!needLogWindow) ? 0f : (_screenHeight * logWindowPercent));
		// Width takes the 5% border and the gaps between columns out of the screen width: at 1000
		// px with 2 columns, (1000 - 50 - 15) / 2 = 467.5.
		array[0] = (_screenWidth - _screenWidth * _borderPad * 0.01f - (float)(_Cols - 1) * _screenWidth * _colsPad * 0.01f) / (float)_Cols;
		array[1] = (_screenHeight - num - _screenHeight * _borderPad * 0.01f - (float)(_Rows - 1) * _screenWidth * _rowPad * 0.01f) / (float)_Rows;
		return array;
	}

	public static float[] GetButtonPosition(int row, int col)
	{
		float[] array = new float[2];
		float[] buttonDimensions = GetButtonDimensions();
		// Row and column are 1-based, and half the border sits before the first button, so at 1000
		// px column 2 starts at 25 + 467.5 + 15 = 507.5.
		array[0] = _screenWidth * _borderPad * 0.01f * 0.5f + (buttonDimensions[0] + _screenWidth * _colsPad * 0.01f) * (float)(col - 1);
		array[1] = _screenHeight * _borderPad * 0.01f * 0.5f + (buttonDimensions[1] + _screenHeight * _rowPad * 0.01f) * (float)(row - 1);
		return array;
	}

	public static Rect GetButtonRect(int num)
	{
		int[] array = new int[2]
		{
			num / _Cols,
			num % _Cols
		};
		// Counts row-major from 1: with 2 columns, 1 is row 1 column 1, 2 is row 1 column 2, and 3
		// is row 2 column 1.
		array[0] = ((num % _Cols != 0) ? (array[0] + 1) : array[0]);
		array[1] = ((array[1] != 0) ? array[1] : _Cols);
		float[] buttonDimensions = GetButtonDimensions();
		float[] buttonPosition = GetButtonPosition(array[0], array[1]);
		return new Rect(buttonPosition[0], buttonPosition[1] + 20f, buttonDimensions[0], buttonDimensions[1]);
	}

	public static Rect GetBox()
	{
		float height = ((!needLogWindow) ? 0f : (_screenHeight * logWindowPercent - _screenHeight * _borderPad * 0.01f));
		float width = ((!needLogWindow) ? 0f : (_screenWidth - _screenWidth * _borderPad * 0.01f * 2f));
		// Puts the box in the bottom 35% of the screen, inset by the border.
		float y = ((!needLogWindow) ? 0f : (_screenHeight * (1f - logWindowPercent) - _rowPad * 0.01f * 0.5f));
		float x = ((!needLogWindow) ? 0f : (_screenWidth * _borderPad * 0.01f));
		return new Rect(x, y, width, height);
	}

	/// <summary>
	/// The arrow is 5% of each screen side, at the box's right edge; off -1 places it at the box
	/// top, and any other value places it near the box bottom.
	/// </summary>
	public static Rect GetArrowRect(int off)
	{
		Rect box = GetBox();
		float num = _screenHeight * 0.05f;
		float num2 = _screenWidth * 0.05f;
		float x = box.width - num2 + _screenWidth * 0.025f;
		float num3 = ((off != -1) ? box.height - num - _screenHeight * 0.02f : 0f);
		float y = box.y + _screenHeight * 0.01f + num3;
		return new Rect(x, y, num2, num);
	}

	public static Rect GetClearButtonRect()
	{
		// A zero rect marks the value as not yet computed, so the result is cached on first use
		// and later changes to the screen fields do not move it.
		if (clearButtonRect == new Rect(0f, 0f, 0f, 0f))
		{
			Rect arrowRect = GetArrowRect(-1);
			Rect arrowRect2 = GetArrowRect(1);
			clearButtonRect = new Rect((arrowRect.x + arrowRect2.x) * 0.5f, arrowRect.y + (arrowRect2.y - arrowRect.y) * 0.33f, (arrowRect.width + arrowRect2.width) * 0.5f, (arrowRect.height + arrowRect2.height) * 0.5f);
		}
		return clearButtonRect;
	}

	public static Rect GetSaveButtonRect()
	{
		if (saveButtonRect == new Rect(0f, 0f, 0f, 0f))
		{
			Rect arrowRect = GetArrowRect(-1);
			Rect arrowRect2 = GetArrowRect(1);
			// Sits two thirds of the way from the top arrow to the bottom one, where the clear
			// button sits at one third.
			saveButtonRect = new Rect((arrowRect.x + arrowRect2.x) * 0.5f, arrowRect.y + (arrowRect2.y - arrowRect.y) * 0.67f, (arrowRect.width + arrowRect2.width) * 0.5f, (arrowRect.height + arrowRect2.height) * 0.5f);
		}
		return saveButtonRect;
	}
}
