/*
 * Moves the ball on the level grid. A Move call scans from the ball's cell to the last cell before
 * a wall (value 1), the grid edge or the square. It then updates globals.ball_x/ball_y, counts and
 * logs the move, stores the screen target in ball_stop and sets mode. Update then slides the ball
 * by objectSpeed each frame until it reaches that target, and clears globals.animating when it
 * stops. On every moving frame, Update also clears bonus cells (value 2 or more) between the
 * ball's previous and current grid cells.
 */
using UnityEngine;

[System.Serializable]
public class BallBehavior : MonoBehaviour {
	public ballState mode;
	/// <summary>
	/// Holds a grid index while a Move method scans, then the target screen x or y coordinate that
	/// Update slides toward.
	/// </summary>
	public float ball_stop;
	public Globals globals;
	public Defines defines;
	public Animator anim;	
	public int id_idle;
	public int id_focus;
	public AudioClip[] swooshes;
	
	public bool firstTouchReceived;
	public Touch touchBegin, touchEnd;

	public BallBehavior() {
		mode = ballState.Idle;
	}
	// Use this for initialization
	void Start () {
		anim = (Animator)gameObject.GetComponent(typeof(Animator));
		anim.runtimeAnimatorController = AssetLoader.LoadAnimationController("boul");
		anim.ForceStateNormalizedTime(1); // prevents the ball from appearing white on launch
		id_idle = Animator.StringToHash("Idle");
		id_focus = Animator.StringToHash("Focus");
	}
	
	/// <summary>
	/// The opposite trigger is reset first so that a pending trigger left over from an earlier call
	/// cannot fire after this one.
	/// </summary>
	public void SetIdle(bool idle) {
		if (idle == false) {
			// play active animation
			anim.ResetTrigger(id_idle);
			anim.SetTrigger(id_focus);
		} else {
			// play idle animation
			anim.ResetTrigger(id_focus);
			anim.SetTrigger(id_idle);
		}
	}
	
	/// <summary>
	/// Random.Range on ints excludes the upper bound and picks 0 to 4, so swooshes needs at least
	/// five clips.
	/// </summary>
	public void Swoosh() {
		((AudioSource)GetComponent(typeof(AudioSource))).clip = swooshes[ Random.Range(0, 5) ];
		((AudioSource)GetComponent(typeof(AudioSource))).Play();
	}
	
	public bool Move(Direction direction) {
		switch(direction) {
			case Direction.UP:
				return MoveUp();
			case Direction.DOWN:
				return MoveDown();
			case Direction.LEFT:
				return MoveLeft();
			case Direction.RIGHT:
				return MoveRight();
			default:
				return false;
		}
	}
	
	/// <summary>
	/// The grid is indexed [y][x], and every value other than 1 can be passed, including bonuses.
	/// Example: ball at x=2 with cells 3 and 4 open and cell 5 a wall gives a stop of 4. If the
	/// square is at x=4 in the same row, the stop becomes min(4, 3) = 3.
	/// </summary>
	public bool MoveRight() {
		// find the end of the ball move with a simple algorithm
		int i;
		ball_stop = globals.ball_x;
		for( i = globals.ball_x + 1; i < defines.gridWidth; i++ ) {
			if (globals.currentLevel.grid[ globals.ball_y ][ i ] != 1) {
				ball_stop += 1;
			} else {
				break;
			}
		}
		// find the square: i cannot pass it as a block !
		if (globals.ball_y == globals.square_y && globals.square_x > globals.ball_x) {
			ball_stop = Mathf.Min(ball_stop, globals.square_x - 1);
		}
		
		int i_ball_stop = (int)ball_stop;

		// An unchanged index means the ball is already against a wall, the edge or the square. The
		// move is then not counted, logged or animated, and false is returned.
		if (i_ball_stop == globals.ball_x) {
			return false;
		} else {
			// +1 move count
			((CounterScript)GameObject.Find("Counter").GetComponent(typeof(CounterScript))).AddOne();

			globals.LogMove("BR");
			globals.ball_x = i_ball_stop;
			// From here on ball_stop switches from a grid index to the screen x coordinate of the
			// new cell.
			ball_stop = defines.GetObjectScreenPositionForGridAt(globals.ball_y, globals.ball_x).x;
			mode = ballState.Right;
			globals.animating = true;
			return true;
		}
	}
	
	public bool MoveLeft() {
		// find the end of the ball move with a simple algorithm
		int i;
		ball_stop = globals.ball_x;
		// This mirrors MoveRight, decreasing x. The square limits the stop to square_x + 1 so the
		// ball halts beside it.
		for( i = globals.ball_x - 1; i >= 0; i-- ) {
			if (globals.currentLevel.grid[ globals.ball_y ][ i ] != 1) {
				ball_stop -= 1;
			} else {
				break;
			}
		}
		// find the square: i cannot pass it as a block !
		if (globals.ball_y == globals.square_y && globals.square_x < globals.ball_x) {
			ball_stop = Mathf.Max(ball_stop, globals.square_x + 1);
		}
		
		int i_ball_stop = (int)ball_stop;
		if (i_ball_stop == globals.ball_x) {
			return false;
		} else {
			((CounterScript)GameObject.Find("Counter").GetComponent(typeof(CounterScript))).AddOne();

			globals.LogMove("BL");

			globals.ball_x = i_ball_stop;
			ball_stop = defines.GetObjectScreenPositionForGridAt(globals.ball_y, globals.ball_x).x;
			mode = ballState.Left;
			globals.animating = true;
			return true;
		}		
	}
	
	public bool MoveUp() {
		// find the end of the ball move with a simple algorithm
		int i;
		ball_stop = globals.ball_y;
		// Moving up lowers the grid row index, while Update raises the screen y. So rows grow
		// downward on screen.
		for( i = globals.ball_y - 1; i >= 0; i-- ) {
			if (globals.currentLevel.grid[i][ globals.ball_x ] != 1) {
				ball_stop -= 1;
			} else {
				break;
			}
		}
		// find the square: i cannot pass it as a block !
		if (globals.ball_x == globals.square_x && globals.square_y < globals.ball_y) {
			ball_stop = Mathf.Max(ball_stop, globals.square_y + 1);
		}
		
		int i_ball_stop = (int) ball_stop;
		if (i_ball_stop == globals.ball_y) {
			return false;
		} else {
			((CounterScript)GameObject.Find("Counter").GetComponent(typeof(CounterScript))).AddOne();

			globals.LogMove("BU");

			globals.ball_y = i_ball_stop;
			ball_stop = defines.GetObjectScreenPositionForGridAt(globals.ball_y, globals.ball_x).y;
			mode = ballState.Up;
			globals.animating = true;
			return true;
		}
	}
	
	public bool MoveDown() {
		// find the end of the ball move with a simple algorithm
		int i;
		ball_stop = globals.ball_y;
		for( i = globals.ball_y + 1; i < defines.gridHeight; i++ ) {
			if (globals.currentLevel.grid[ i ][ globals.ball_x ] != 1) {
				ball_stop += 1;
			} else {
				break;
			}
		}
		// find the square: i cannot pass it as a block !
		if (globals.ball_x == globals.square_x && globals.square_y > globals.ball_y) {
			ball_stop = Mathf.Min(ball_stop, globals.square_y - 1);
		}
		
		int i_ball_stop = (int)ball_stop;

		if (i_ball_stop == globals.ball_y) {
			return false;
		} else {
			// +1 move count
			((CounterScript)GameObject.Find("Counter").GetComponent(typeof(CounterScript))).AddOne();
			
			globals.LogMove("BD");

			globals.ball_y = i_ball_stop;
			ball_stop = defines.GetObjectScreenPositionForGridAt(globals.ball_y, globals.ball_x).y;
			mode = ballState.Down;
			globals.animating = true;
			return true;
		}	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Each branch below tests mode again, so once one branch snaps the ball and sets Idle, the
		// later branches skip it in the same frame.
		if (mode != ballState.Idle) {
			// get grid position
			Vector2 grid_position = defines.GetGridPositionForObjectOnScreenAt(gameObject.transform.position.y, gameObject.transform.position.x);
			int old_ball_x = (int) grid_position.x;
			int old_ball_y = (int) grid_position.y;
			Vector3 position;
			
			if (mode == ballState.Right) {
				position = gameObject.transform.position;
				position.x = gameObject.transform.position.x + globals.objectSpeed;
				gameObject.transform.position = position;
				// Once the step passes the target, the position is set exactly to ball_stop. This
				// removes any overshoot of up to objectSpeed and ends the move.
				if (gameObject.transform.position.x >= ball_stop) {
					mode = ballState.Idle;
					globals.animating = false;
					position = gameObject.transform.position;
					position.x = ball_stop;
					gameObject.transform.position = position;
				}
			}
			
			if (mode == ballState.Left) {
				position = gameObject.transform.position;
				position.x = gameObject.transform.position.x - globals.objectSpeed;
				gameObject.transform.position = position;
				if (gameObject.transform.position.x <= ball_stop) {
					mode = ballState.Idle;
					globals.animating = false;
					position = gameObject.transform.position;
					position.x = ball_stop;
					gameObject.transform.position = position;
				}		
			}
			
			if (mode == ballState.Down) {
				position = gameObject.transform.position;
				position.y = gameObject.transform.position.y - globals.objectSpeed;
				gameObject.transform.position = position;
				if (gameObject.transform.position.y <= ball_stop) {
					mode = ballState.Idle;
					globals.animating = false;
					position = gameObject.transform.position;
					position.y = ball_stop;
					gameObject.transform.position = position;
				}
			}
			
			if (mode == ballState.Up) {
				position = gameObject.transform.position;
				position.y = gameObject.transform.position.y + globals.objectSpeed;
				gameObject.transform.position = position;
				if (gameObject.transform.position.y >= ball_stop) {
					mode = ballState.Idle;
					
					globals.animating = false;
					position = gameObject.transform.position;
					position.y = ball_stop;
					gameObject.transform.position = position;
				}
			}
			
			// Only one axis changes during a move, so the old and new cells bound a single row or
			// column segment of cells to check for bonuses.
			grid_position = defines.GetGridPositionForObjectOnScreenAt(gameObject.transform.position.y, gameObject.transform.position.x);
			int new_ball_x = (int) grid_position.x;
			int new_ball_y = (int) grid_position.y;
			
			// clear bonus

			int first_i = new_ball_x;
			// first_i/last_i and first_j/last_j are the minimum and maximum of the old and new
			// coordinates. This lets the loops run upward whatever the move direction.
			if (old_ball_x < new_ball_x) 
				first_i = old_ball_x;
			
			int last_i = old_ball_x;
			if (old_ball_x < new_ball_x) 
				last_i = new_ball_x;
			
			int first_j = old_ball_y;
			if (new_ball_y < old_ball_y) 
				first_j = new_ball_y;
			
			int last_j = new_ball_y;
			if (new_ball_y < old_ball_y) 
				last_j = old_ball_y;
			
			int i = 0;
			int j = 0;
			for( j = first_j; j <= last_j; j++ ) {
				for( i = first_i; i <= last_i; i++ ) {
					int cell_item = globals.currentLevel.grid[ j ][ i ];
					// A cell value v of 2 or more refers to the scene object named "Bonus" plus
					// (v-1). For example, value 3 clears "Bonus2", and the same index is passed to
					// globals.ClearBonus.
					if (cell_item >= 2) {
						cell_item -= 1;
						string bonus_name = "Bonus" + cell_item;
						GameObject bonus_go = GameObject.Find(bonus_name);
						BonusBehavior bonus_behavior = (BonusBehavior)bonus_go.GetComponent(typeof(BonusBehavior));
						StartCoroutine_Auto(bonus_behavior.Clear());
						// The cell is zeroed so that the same bonus is not found and cleared again
						// on later frames of the slide.
						globals.currentLevel.grid[ j ][ i ] = 0;
						StartCoroutine_Auto(globals.ClearBonus(cell_item));
					}
				}
			}
		}
	}
}
