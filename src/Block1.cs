using UnityEngine;
using System.Collections;

/// <summary>
/// One block of the tiles game: its cell under the parent, one unit a cell, column along x and row
/// along y.
/// </summary>
public class Block1 : MonoBehaviour {

	public int columnIndex;
	public int rowIndex;

	public void SetPosition(int column, int row)
	{
		columnIndex = column;
		rowIndex = row;
		transform.localPosition = new Vector3(column, row, 0);
	}

	public void MoveDown()
	{
		SetPosition(columnIndex, rowIndex - 1);
	}
}
