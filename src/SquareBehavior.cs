/*
 * Moves a player-controlled square across the level grid in sliding steps. A Move call searches
 * for the farthest reachable cell in one direction, stopping before a wall cell (value 1) or the
 * ball. It then updates the grid coordinates in Globals at once, counts and logs the move, and
 * sets a screen target. Update slides the sprite toward that target by a fixed speed each frame,
 * clears any bonus cells it crosses, and releases the shared animating flag on arrival.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SquareBehavior : MonoBehaviour
{
	public squareState mode = squareState.Idle;

	/// <summary>
	/// Holds a grid index while a Move method searches, then is overwritten with the screen x or y
	/// coordinate that Update animates toward.
	/// </summary>
	public float square_stop;

	public Globals globals;

	public Defines defines;

	public Animator anim;

	public int id_idle;

	public int id_focus;

	public AudioClip[] swooshes;

	public bool firstTouchReceived;

	public Touch touchBegin;

	public Touch touchEnd;

	public virtual void Start()
	{
		anim = (Animator)gameObject.GetComponent(typeof(Animator));
		anim.runtimeAnimatorController = AssetLoader.LoadAnimationController("care");
		// Puts the animator at the end of its current state, so the square starts settled rather
		// than mid-clip.
		anim.ForceStateNormalizedTime(1f);
		id_idle = Animator.StringToHash("Idle");
		id_focus = Animator.StringToHash("Focus");
	}

	public virtual void SetIdle(bool idle)
	{
		if (!idle)
		{
			anim.ResetTrigger(id_idle);
			anim.SetTrigger(id_focus);
		}
		else
		{
			anim.ResetTrigger(id_focus);
			anim.SetTrigger(id_idle);
		}
	}

	public virtual void Hide()
	{
		Vector3 position = gameObject.transform.position;
		position.z = -11f;
		gameObject.transform.position = position;
	}

	public virtual void Swoosh()
	{
		// Random.Range with integer bounds excludes the upper bound, so one of clips 0 to 4 is
		// played.
		GetComponent<AudioSource>().clip = swooshes[UnityEngine.Random.Range(0, 5)];
		GetComponent<AudioSource>().Play();
	}

	public virtual bool Move(Direction direction)
	{
		// Returns whether the square actually moved; any other direction value counts as no move.
		return direction switch
		{
			Direction.UP => MoveUp(), 
			Direction.DOWN => MoveDown(), 
			Direction.LEFT => MoveLeft(), 
			Direction.RIGHT => MoveRight(), 
			_ => false, 
		};
	}

	public virtual bool MoveLeft()
	{
		square_stop = globals.square_x;
		int i = globals.square_x - 1;
		// Walks left from the neighbouring cell and counts free cells until it meets a wall value
		// of 1 or the edge. Example: square_x 5 with a wall at column 2 counts columns 4 and 3,
		// giving 3.
		for (; i >= 0; i--)
		{
			if (globals.currentLevel.grid[globals.square_y][i] != 1)
			{
				square_stop -= 1f;
				continue;
			}
			break;
		}
		// A ball on the same row to the left caps the slide one cell to its right. With the ball
		// at column 4 the stop becomes 5, the current column, and the move is refused.
		if (globals.square_y == globals.ball_y && globals.ball_x < globals.square_x)
		{
			square_stop = Mathf.Max(square_stop, globals.ball_x + 1);
		}
		int stop = UnityBuiltins.parseInt(square_stop);
		// A blocked move bumps no counter and logs nothing, so the false result tells the caller
		// nothing changed.
		if (stop == globals.square_x)
		{
			return false;
		}
		else
		{
			((CounterScript)GameObject.Find("Counter").GetComponent(typeof(CounterScript))).AddOne();
			globals.LogMove("SL");
			// The grid position is committed at once; the sprite catches up over later frames
			// while animating stays true.
			globals.square_x = stop;
			square_stop = defines.GetObjectScreenPositionForGridAt(globals.square_y, globals.square_x).x;
			mode = squareState.Left;
			globals.animating = true;
			return true;
		}
	}

	public virtual bool MoveRight()
	{
		square_stop = globals.square_x;
		int i = globals.square_x + 1;
		for (; i < defines.gridWidth; i++)
		{
			if (globals.currentLevel.grid[globals.square_y][i] != 1)
			{
				square_stop += 1f;
				continue;
			}
			break;
		}
		if (globals.square_y == globals.ball_y && globals.ball_x > globals.square_x)
		{
			square_stop = Mathf.Min(square_stop, globals.ball_x - 1);
		}
		int stop = UnityBuiltins.parseInt(square_stop);
		if (stop == globals.square_x)
		{
			return false;
		}
		else
		{
			((CounterScript)GameObject.Find("Counter").GetComponent(typeof(CounterScript))).AddOne();
			globals.LogMove("SR");
			globals.square_x = stop;
			square_stop = defines.GetObjectScreenPositionForGridAt(globals.square_y, globals.square_x).x;
			mode = squareState.Right;
			globals.animating = true;
			return true;
		}
	}

	public virtual bool MoveUp()
	{
		// Rows are indexed top-down: moving up lowers square_y, while Update raises the screen y
		// toward the target.
		square_stop = globals.square_y;
		int i = globals.square_y - 1;
		for (; i >= 0; i--)
		{
			if (globals.currentLevel.grid[i][globals.square_x] != 1)
			{
				square_stop -= 1f;
				continue;
			}
			break;
		}
		if (globals.square_x == globals.ball_x && globals.ball_y < globals.square_y)
		{
			square_stop = Mathf.Max(square_stop, globals.ball_y + 1);
		}
		int stop = UnityBuiltins.parseInt(square_stop);
		if (stop == globals.square_y)
		{
			return false;
		}
		else
		{
			((CounterScript)GameObject.Find("Counter").GetComponent(typeof(CounterScript))).AddOne();
			globals.LogMove("SU");
			globals.square_y = stop;
			square_stop = defines.GetObjectScreenPositionForGridAt(globals.square_y, globals.square_x).y;
			mode = squareState.Up;
			globals.animating = true;
			return true;
		}
	}

	public virtual bool MoveDown()
	{
		square_stop = globals.square_y;
		int i = globals.square_y + 1;
		for (; i < defines.gridHeight; i++)
		{
			if (globals.currentLevel.grid[i][globals.square_x] != 1)
			{
				square_stop += 1f;
				continue;
			}
			break;
		}
		// A ball below in the same column stops the square in the row just above it.
		if (globals.square_x == globals.ball_x && globals.ball_y > globals.square_y)
		{
			square_stop = Mathf.Min(square_stop, globals.ball_y - 1);
		}
		int stop = UnityBuiltins.parseInt(square_stop);
		if (stop == globals.square_y)
		{
			return false;
		}
		else
		{
			((CounterScript)GameObject.Find("Counter").GetComponent(typeof(CounterScript))).AddOne();
			globals.LogMove("SD");
			globals.square_y = stop;
			square_stop = defines.GetObjectScreenPositionForGridAt(globals.square_y, globals.square_x).y;
			mode = squareState.Down;
			globals.animating = true;
			return true;
		}
	}

	public virtual void Update()
	{
		if (mode != squareState.Idle)
		{
			// Grid cell under the sprite before this frame's step. It is paired with the cell
			// after the step so every cell crossed in the frame is checked.
			Vector2 startGrid = defines.GetGridPositionForObjectOnScreenAt(gameObject.transform.position.y, gameObject.transform.position.x);
			int startX = UnityBuiltins.parseInt(startGrid.x);
			int startY = UnityBuiltins.parseInt(startGrid.y);
			if (mode == squareState.Right)
			{
				float newX = gameObject.transform.position.x + globals.objectSpeed;
				Vector3 position = gameObject.transform.position;
				position.x = newX;
				gameObject.transform.position = position;
				// Once the step reaches or passes the target, the sprite is snapped exactly onto
				// it, the square goes idle and the shared animating flag is cleared.
				if (!(gameObject.transform.position.x < square_stop))
				{
					mode = squareState.Idle;
					globals.animating = false;
					position = gameObject.transform.position;
					position.x = square_stop;
					gameObject.transform.position = position;
				}
			}
			if (mode == squareState.Left)
			{
				float newX = gameObject.transform.position.x - globals.objectSpeed;
				Vector3 position = gameObject.transform.position;
				position.x = newX;
				gameObject.transform.position = position;
				if (!(gameObject.transform.position.x > square_stop))
				{
					mode = squareState.Idle;
					globals.animating = false;
					position = gameObject.transform.position;
					position.x = square_stop;
					gameObject.transform.position = position;
				}
			}
			if (mode == squareState.Down)
			{
				float newY = gameObject.transform.position.y - globals.objectSpeed;
				Vector3 position = gameObject.transform.position;
				position.y = newY;
				gameObject.transform.position = position;
				if (!(gameObject.transform.position.y > square_stop))
				{
					mode = squareState.Idle;
					globals.animating = false;
					position = gameObject.transform.position;
					position.y = square_stop;
					gameObject.transform.position = position;
				}
			}
			if (mode == squareState.Up)
			{
				float newY = gameObject.transform.position.y + globals.objectSpeed;
				Vector3 position = gameObject.transform.position;
				position.y = newY;
				gameObject.transform.position = position;
				if (!(gameObject.transform.position.y < square_stop))
				{
					mode = squareState.Idle;
					globals.animating = false;
					position = gameObject.transform.position;
					position.y = square_stop;
					gameObject.transform.position = position;
				}
			}
			Vector2 endGrid = defines.GetGridPositionForObjectOnScreenAt(gameObject.transform.position.y, gameObject.transform.position.x);
			int endX = UnityBuiltins.parseInt(endGrid.x);
			int endY = UnityBuiltins.parseInt(endGrid.y);
			// Builds inclusive column and row ranges between the start and end cells. For example,
			// start column 4 and end column 2 give columns 2 to 4. Only one direction mode acts
			// per slide, so one range is a single line.
			int minX = endX;
			if (startX < endX)
			{
				minX = startX;
			}
			int maxX = startX;
			if (startX < endX)
			{
				maxX = endX;
			}
			int minY = endY;
			if (startY < endY)
			{
				minY = startY;
			}
			int maxY = startY;
			if (startY < endY)
			{
				maxY = endY;
			}
			int row = minY;
			int col = 0;
			for (; row <= maxY; row++)
			{
				for (col = minX; col <= maxX; col++)
				{
					int cell = globals.currentLevel.grid[row][col];
					// Cells of 2 or more hold bonuses, and the value minus one names the object,
					// so a cell of 3 belongs to Bonus2. The cell is reset to 0, so each bonus is
					// collected once.
					if (cell >= 2)
					{
						cell--;
						string bonusName = "Bonus" + cell;
						GameObject bonusObject = GameObject.Find(bonusName);
						BonusBehavior bonusBehavior = (BonusBehavior)bonusObject.GetComponent(typeof(BonusBehavior));
						StartCoroutine_Auto(bonusBehavior.Clear());
						globals.currentLevel.grid[row][col] = 0;
						StartCoroutine_Auto(globals.ClearBonus(cell));
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
