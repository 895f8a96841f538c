/*
 * Holds one level's data, defaulting to a zeroed grid of 12 rows by 16 columns. The default
 * square_x of 15 and square_y of 11 are the highest column and row indices of that grid.
 */
using UnityEngine;
using System;

[Serializable]
public class Level
{
	public string		pkg;
	public string		id;
	public int			max_moves;
	public int			ball_x;
	public int			ball_y;
	public int			square_x;
	public int			square_y;
	public int[][]		grid;
	
	public Level()
	{
		pkg = "MAIN";
		id  = "EMPTY";
		square_x = 15;
		square_y = 11;
		this.grid = new int[][] { 
		new int[16], new int[16], new int[16], new int[16], 
		new int[16], new int[16], new int[16], new int[16],
		new int[16], new int[16], new int[16], new int[16] };
	}
}
