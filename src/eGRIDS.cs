/*
 * Visible only inside its assembly. Three grids take 0 to 2, and MAX_GRIDS is their count, 3.
 */
using UnityEngine;

internal enum eGRIDS
{
	FIRST_GRID,
	SECOND_GRID,
	THIRD_GRID,
    MAX_GRIDS
}
