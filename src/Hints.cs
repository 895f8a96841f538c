/*
 * Drives a tutorial hint overlay: it shows swipe or tap prompts for moves of a Ball or a Square
 * control, checks each player move against an expected sequence, and steps through that sequence.
 * Init picks the sequence, either a Soluce list of two-letter move codes or a hard-coded script
 * for level indices 1 to 4, and then calls Reset to show the first prompt. Callers report moves
 * through ValidateMove or ValidateToggle, which raise currentMove on a match, and ShowNextMove
 * reads that raised index to pick the next prompt. For level 3 it also builds four black
 * rectangles that close in around the object named Square, fades them in from Update, shows a help
 * message from OnGUI, and removes them after a touch, the Space key or ten seconds.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class Hints : MonoBehaviour 
{
	public Defines defines;
	public Globals globals ;
	public HintSwipeScript hintSwipe;
	public HintTapScript hintTap;
	public HintLabelScript hintLabel;
	/// <summary>
	/// Reset and the Validate methods read this only when using_soluce is false, and only indices 1
	/// to 4 have a script.
	/// </summary>
	public int levelIndex;
	/// <summary>
	/// Index of the next expected move; Reset sets it to 0 and each accepted move adds one, so
	/// ShowNextMove sees the index after the increment and shows the following prompt.
	/// </summary>
	public int currentMove;
	/// <summary>
	/// Set by ShowNextMove once the squares exist; Update then fades and shrinks them every frame
	/// until both reach their end values, then hands over to showMessage and helpShown.
	/// </summary>
	public bool fadeIn;
	/// <summary>
	/// The four overlay rectangles from CreateSquares: top band, right column, left column and the
	/// strip below the hole. They stay null until level 3 reaches move 2, and ShowNextMove uses
	/// rectObject1 being null to tell its first visit there from its second.
	/// </summary>
	public GameObject rectObject1;
	public GameObject rectObject2;
	public GameObject rectObject3;
	public GameObject rectObject4;

	/// <summary>
	/// Side of the square hole left open between the rectangles, in world units; during the fade it
	/// shrinks from the full view width down to finalMaskSize.
	/// </summary>
	public double maskSize;
	public double finalMaskSize;
	public double maskSizeIncrement;

	public bool showMessage;
	public bool helpShown;
	/// <summary>
	/// Set only by a touch that begins while help is shown, so a touch release closes the help only
	/// after such a touch has been seen to begin.
	/// </summary>
	public bool firstTouchReceived;

	// Soluce
	public bool using_soluce;
	public Soluce soluce;

	public Font label_font;
	/// <summary>
	/// Time.time when the fade finished; Update closes the help once more than 10 seconds have
	/// passed since then.
	/// </summary>
	public float startTime;

	public void Start()
	{
	
	}
	
	public void Update()
	{
		if(fadeIn)
		{
			// Alpha is kept on the first rectangle's renderer and read back each frame; at 3 per
			// second it climbs from 0 to the 0.85 cap in about 0.28 seconds.
			float alpha = rectObject1.GetComponent<SpriteRenderer>().color.a;
			alpha += 3 * Time.deltaTime;
			if (alpha > 0.85f)
				alpha = 0.85f;

			Color counterColor = GameObject.Find("Counter").GetComponent<GUIText>().color;
			// The Counter text fades the other way and reaches 0.05 when the overlay reaches 0.85.
			counterColor.a = 0.9f - alpha;
			GameObject.Find("Counter").GetComponent<GUIText>().color = counterColor;

			// Resizing the squares
			maskSize -= 2 * maskSizeIncrement;
			// maskSizeIncrement is one thirtieth of the total shrink, so stepping by two of them
			// per frame reaches finalMaskSize after 15 frames at any frame rate; the clamp stops
			// the last step from overshooting.
			if (maskSize < finalMaskSize)
				maskSize = finalMaskSize;
			UpdateSquares();

			Color color1;
			Color color2;
			Color color3;
			Color color4;

			color1 = rectObject1.GetComponent<SpriteRenderer>().color;
			color2 = rectObject2.GetComponent<SpriteRenderer>().color;
			color3 = rectObject3.GetComponent<SpriteRenderer>().color;
			color4 = rectObject4.GetComponent<SpriteRenderer>().color;

			color1.a = alpha;
			color2.a = alpha;
			color3.a = alpha;
			color4.a = alpha;
			   
			rectObject1.GetComponent<SpriteRenderer>().color = color1;
			rectObject2.GetComponent<SpriteRenderer>().color = color2;
			rectObject3.GetComponent<SpriteRenderer>().color = color3;
			rectObject4.GetComponent<SpriteRenderer>().color = color4;

			// The exact comparisons hold because both values were clamped to exactly these values
			// above, so the fade ends on the frame when both caps are reached.
			if (alpha == 0.85f && maskSize == finalMaskSize)
			{
				fadeIn = false;
				showMessage = true;
				helpShown = true;

				startTime = Time.time;
			}
		}
	
		else if (helpShown)
		{
			// Touches count only with exactly one finger on the screen.
			if (Input.touches.Length == 1)
				if (Input.GetTouch(0).phase == TouchPhase.Began)
					firstTouchReceived = true;

			// Clearing helpShown first stops Update from starting ShowNextMove again on later
			// frames.
			if (Input.touches.Length == 1)
				if (Input.GetTouch(0).phase == TouchPhase.Ended && firstTouchReceived)
				{
					helpShown = false;
					StartCoroutine(ShowNextMove());
				}

			// Space closes the help the same way as a completed touch.
			if (Input.GetKeyDown(KeyCode.Space))
			{
				helpShown = false;
				StartCoroutine(ShowNextMove());
			}

			// After 10 seconds the help closes by itself.
			if(Time.time - startTime > 10)
			{
				helpShown = false;

				StartCoroutine(ShowNextMove());
			}
		}
	}
	
	/// <summary>
	/// Solution mode: moves are checked against the codes in s in order, and Reset shows the prompt
	/// for the first code.
	/// </summary>
	public void Init(Soluce s)
	{		
		using_soluce = true;
		soluce = s;
		
		Reset();
	}
	
	/// <summary>
	/// Scripted mode for the given level index.
	/// </summary>
	public void Init(int index)
	{
		using_soluce = false;
		levelIndex = index;
		
		Reset();
	}

	/// <summary>
	/// Hides all three hint widgets; currentMove and the overlay are left as they are.
	/// </summary>
	public void Disable()
	{
		hintSwipe.Hide();
		hintTap.Hide();
		hintLabel.Hide();
	}

	/// <summary>
	/// Sets the move index directly without showing a prompt for it.
	/// </summary>
	public void SetCurrentMove(int val)
	{
		currentMove = val;
	}

	/// <summary>
	/// Each Show method pairs one animation with its text; the label gets MoveDown for vertical
	/// swipes and MoveUp for horizontal swipes and taps.
	/// </summary>
	public void ShowSwipeUp()
	{
		hintSwipe.SwipeUp();
		hintLabel.UpdateLabel(defines.__(StringId.SWIPE_UP));
		hintLabel.MoveDown();
		hintLabel.Show();
	}

	public void ShowSwipeLeft()
	{
		hintSwipe.SwipeLeft();
		hintLabel.UpdateLabel(defines.__(StringId.SWIPE_LEFT));
		hintLabel.MoveUp();
		hintLabel.Show();
	}

	public void ShowSwipeRight()
	{
		hintSwipe.SwipeRight();
		hintLabel.UpdateLabel(defines.__(StringId.SWIPE_RIGHT));
		hintLabel.MoveUp();
		hintLabel.Show();
	}

	public void ShowSwipeDown()
	{
		hintSwipe.SwipeDown();
		hintLabel.UpdateLabel(defines.__(StringId.SWIPE_DOWN));
		hintLabel.MoveDown();
		hintLabel.Show();
	}

	public void ShowTap()
	{
		hintTap.Tap();
		hintLabel.UpdateLabel(defines.__(StringId.TAP));
		hintLabel.MoveUp();
		hintLabel.Show();
	}

	/// <summary>
	/// Starts the sequence over and shows the first prompt; the level choices match move 0 in
	/// ValidateMove (a Ball swipe right, or left for level 3), and any other level shows nothing.
	/// </summary>
	public void Reset()
	{
		currentMove = 0;

		if(using_soluce) 
		{
			this.ShowMoveFor(soluce.GetMoveAt(0));
			return;
		}
	
		if(levelIndex == 1) {
		
			this.ShowSwipeRight();
		}
		else if(levelIndex == 2) {
			this.ShowSwipeRight();
		}
		else if(levelIndex == 3) {
			this.ShowSwipeLeft();
		}
		else if(levelIndex == 4)
		{
			this.ShowSwipeRight();
		}
	}

	/// <summary>
	/// Builds four black rectangles that cover the camera view except for a maskSize square centred
	/// on the object named Square, all fully transparent so Update can fade them in. The math
	/// treats the orthographic view as spanning -cameraWidth to cameraWidth and -cameraHeight to
	/// cameraHeight, and sets each localScale to the world extent, which fits the region exactly
	/// when the black sprite measures one unit.
	/// </summary>
	public void CreateSquares()
	{
		GameObject original = GameObject.Find("Square");
		
		Sprite mySprite = Resources.Load("black", typeof(Sprite)) as Sprite;
		
		float px = original.transform.position.x;
		float py = original.transform.position.y;
		
		int width	= Screen.width;
		int height	= Screen.height;
		
		float cameraHeight = Camera.main.orthographicSize;
		// cameraWidth is half the view width: orthographicSize is half the height, scaled by the
		// screen aspect; with size 5 on a 1000 by 500 screen it is 10.
		float cameraWidth = cameraHeight * width / height;
		
		// The hole starts at the full view width, ends at one third of the view height and closes
		// in 30 equal increments; with cameraHeight 5 and cameraWidth 10 that is 20 down to about
		// 3.33 in steps of about 0.56.
		finalMaskSize = 2 * cameraHeight / 3;
		maskSize = 2 * cameraWidth;
		maskSizeIncrement = (maskSize - finalMaskSize) / 30;
		
		rectObject1 = new GameObject(); 
		rectObject1.AddComponent(typeof(SpriteRenderer));
		
		(rectObject1.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = mySprite;
		
		Color color;		
		const float C_NEW_ALPHA = 0;
		
		color = (rectObject1.GetComponent(typeof (SpriteRenderer))as SpriteRenderer).color;
		color.a = C_NEW_ALPHA;
		(rectObject1.GetComponent(typeof (SpriteRenderer))as SpriteRenderer).color = color;

		// SQUARE 1
		double bottomY = (cameraHeight - py - (maskSize/2));
		// bottomY is the distance from the hole's top edge up to the view's top, so square 1 is a
		// band of that height centred halfway along it; with cameraHeight 5, py 0 and the final
		// hole of 3.33 it is 3.33 tall and centred at y 3.33.
		double rect1PositionY = cameraHeight - bottomY / 2.0;
		
		Vector3 rect1Position = rectObject1.transform.position;
		rect1Position.y = (float)rect1PositionY;
		rectObject1.transform.position = rect1Position;

		// All four rectangles get z -5 here; UpdateSquares never sets z, so they keep this depth.
		int zValue = -5;

		Vector3 rect1ZPosition = rectObject1.transform.position;
		rect1ZPosition.z = zValue;
		rectObject1.transform.position = rect1ZPosition;
		
		// Square 1's x is left at the new object's origin, so its full-view width is centred on x
		// 0.
		float rect1Width = 2 * cameraWidth;
		Vector3 rect1Scale = rectObject1.transform.localScale;
		rect1Scale.x = rect1Width;
		rectObject1.transform.localScale = rect1Scale;
		
		double rect1Height = bottomY;
		Vector3 rect1Scale2 = rectObject1.transform.localScale;
		rect1Scale2.y = (float)rect1Height;
		rectObject1.transform.localScale = rect1Scale2;
		
		// SQUARE 2
		rectObject2 = new GameObject(); 
		rectObject2.AddComponent(typeof(SpriteRenderer));
		
		(rectObject2.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = mySprite;
		
		const float C_NEW_ALPHA2 = 0;
		
		Color color2 = (rectObject2.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color;
		color2.a = C_NEW_ALPHA2;
		(rectObject2.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color = color2;

		// Despite the name, leftX is the gap from the hole's right edge to the view's right edge,
		// so square 2 is the right-hand column; it runs from the view's bottom up to square 1,
		// hence the height 2 * cameraHeight - bottomY.
		double leftX = (cameraWidth - px - (maskSize/2));
		double rect2Height = 2 * cameraHeight - bottomY;
		double rect2PositionX = cameraWidth - leftX / 2.0;
		
		Vector3 rect2Position = rectObject2.transform.position;
		rect2Position.x = (float)rect2PositionX;
		rectObject2.transform.position = rect2Position;
		
		double rect2PositionY = -cameraHeight + rect2Height / 2.0;
		
		Vector3 rect2Position2 = rectObject2.transform.position;
		rect2Position2.y = (float)rect2PositionY;
		rectObject2.transform.position = rect2Position2;
		
		int zValue2 = -5;
		
		Vector3 rect2ZPosition = rectObject2.transform.position;
		rect2ZPosition.z = zValue2;
		rectObject2.transform.position = rect2ZPosition;

		double rect2Width = leftX;
		Vector3 rect2Scale = rectObject2.transform.localScale;
		rect2Scale.x = (float)rect2Width;
		rectObject2.transform.localScale = rect2Scale;
		
		double rect2Height2 = rect2Height;
		Vector3 rect2Scale2 = rectObject2.transform.localScale;
		rect2Scale2.y = (float)rect2Height2;
		rectObject2.transform.localScale = rect2Scale2;
		
		// SQUARE 3
		rectObject3 = new GameObject(); 
		rectObject3.AddComponent(typeof(SpriteRenderer));
		
		(rectObject3.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = mySprite;
		
		const float C_NEW_ALPHA3 = 0;
		
		Color color3 = (rectObject3.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color;
		color3.a = C_NEW_ALPHA3;
		(rectObject3.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color = color3;
		
		// rightX is the gap from the view's left edge to the hole's left edge, which makes square
		// 3 the left column, with the same height as square 2.
		double rightX = (cameraWidth + px - (maskSize/2));
		double rect3Height = 2 * cameraHeight - bottomY;
		double rect3PositionX = -cameraWidth + rightX / 2.0;
		
		Vector3 rect3Position = rectObject3.transform.position;
		rect3Position.x = (float)rect3PositionX;
		rectObject3.transform.position = rect3Position;
		
		double rect3PositionY = -cameraHeight + rect3Height / 2.0;
		
		Vector3 rect3Position2 = rectObject3.transform.position;
		rect3Position2.y = (float)rect3PositionY;
		rectObject3.transform.position = rect3Position2;
		
		int zValue3 = -5;
		
		Vector3 rect3ZPosition = rectObject3.transform.position;
		rect3ZPosition.z = zValue3;
		rectObject3.transform.position = rect3ZPosition;
		
		double rect3Width = rightX;
		Vector3 rect3Scale = rectObject3.transform.localScale;
		rect3Scale.x = (float)rect3Width;
		rectObject3.transform.localScale = rect3Scale;
		
		double rect3Height2 = rect3Height;
		Vector3 rect3Scale2 = rectObject3.transform.localScale;
		rect3Scale2.y = (float)rect3Height2;
		rectObject3.transform.localScale = rect3Scale2;

		// SQUARE 4
		rectObject4 = new GameObject(); 
		rectObject4.AddComponent (typeof(SpriteRenderer));
		
		(rectObject4.GetComponent(typeof (SpriteRenderer)) as SpriteRenderer).sprite = mySprite;
		
		const float C_NEW_ALPHA4 = 0;
		
		Color color4 = (rectObject4.GetComponent(typeof (SpriteRenderer)) as SpriteRenderer).color;
		color4.a = C_NEW_ALPHA4;
		(rectObject4.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color = color4;
		
		// Square 4 fills the strip under the hole, as wide as the hole and centred on px; its
		// height works out to py - maskSize / 2 + cameraHeight, the distance from the hole's
		// bottom edge to the view's bottom.
		double rect4Width = maskSize;
		
		double rect4Height = 2 * cameraHeight - bottomY - maskSize;
		
		Vector3 rect4Position = rectObject4.transform.position;
		rect4Position.x = px;
		rectObject4.transform.position = rect4Position;		

		double rect4PositionY = -cameraHeight + rect4Height / 2.0;
		
		Vector3 rect4Position2 = rectObject4.transform.position;
		rect4Position2.y = (float)rect4PositionY;
		rectObject4.transform.position = rect4Position2;
		
		int zValue4 = -5;
		
		Vector3 rect4ZPosition = rectObject4.transform.position;
		rect4ZPosition.z = zValue4;
		rectObject4.transform.position = rect4ZPosition;
		
		Vector3 rect4Scale = rectObject4.transform.localScale;
		rect4Scale.x = (float)rect4Width;
		rectObject4.transform.localScale = rect4Scale;
		
		Vector3 rect4Scale2 = rectObject4.transform.localScale;
		rect4Scale2.y = (float)rect4Height;
		rectObject4.transform.localScale = rect4Scale2;
	}
	
	/// <summary>
	/// Repeats the placement from CreateSquares for the current maskSize and the Square's current
	/// position, leaving z and sprites alone; it reads all four rectangles, so it relies on
	/// CreateSquares having run first.
	/// </summary>
	public void UpdateSquares()
	{
		GameObject original = GameObject.Find("Square");
		
		float px = original.transform.position.x;
		float py = original.transform.position.y;
		
		int width	= Screen.width;
		int height	= Screen.height;
		
		float cameraHeight = Camera.main.orthographicSize;
		float cameraWidth = cameraHeight * width / height;

		// SQUARE 1
		double bottomY = (cameraHeight - py - (maskSize/2));
		double rect1PositionY = cameraHeight - bottomY / 2.0;

		Vector3 rect1Position = rectObject1.transform.position;
		rect1Position.y = (float)rect1PositionY;
		rectObject1.transform.position = rect1Position;

		float rect1Width = 2 * cameraWidth;
		Vector3 rect1Scale = rectObject1.transform.localScale;
		rect1Scale.x = rect1Width;
		rectObject1.transform.localScale = rect1Scale;

		double rect1Height = bottomY;
		Vector3 rect1Scale2 = rectObject1.transform.localScale;
		rect1Scale2.y = (float)rect1Height;
		rectObject1.transform.localScale = rect1Scale2;


		// SQUARE 2
		double leftX = (cameraWidth - px - maskSize / 2.0);
		double rect2Height = 2 * cameraHeight - bottomY;
		
		double rect2PositionX = cameraWidth - leftX / 2.0;
		Vector3 rect2Position = rectObject2.transform.position;
		rect2Position.x = (float)rect2PositionX;
		rectObject2.transform.position = rect2Position;
		
		double rect2PositionY = -cameraHeight + rect2Height / 2.0;
		Vector3 rect2Position2 = rectObject2.transform.position;
		rect2Position2.y = (float)rect2PositionY;
		rectObject2.transform.position = rect2Position2;
		
		double rect2Width = leftX;
		Vector3 rect2Scale = rectObject2.transform.localScale;
		rect2Scale.x = (float)rect2Width;
		rectObject2.transform.localScale = rect2Scale;
		
		double rect2Height2 = rect2Height;
		Vector3 rect2Scale2 = rectObject2.transform.localScale;
		rect2Scale2.y = (float)rect2Height2;
		rectObject2.transform.localScale = rect2Scale2;

		// SQUARE 3
		double rightX = (cameraWidth + px - maskSize / 2.0);
		double rect3Height = 2 * cameraHeight - bottomY;
		
		double rect3PositionX = -cameraWidth + rightX / 2.0;
		Vector3 rect3Position = rectObject3.transform.position;
		rect3Position.x = (float)rect3PositionX;
		rectObject3.transform.position = rect3Position;
		
		double rect3PositionY = -cameraHeight + rect3Height / 2.0;
		Vector3 rect3Position2 = rectObject3.transform.position;
		rect3Position2.y = (float)rect3PositionY;
		rectObject3.transform.position = rect3Position2;
		
		double rect3Width = rightX;
		Vector3 rect3Scale = rectObject3.transform.localScale;
		rect3Scale.x = (float)rect3Width;
		rectObject3.transform.localScale = rect3Scale;
		
		double rect3Height2 = rect3Height;
		Vector3 rect3Scale2 = rectObject3.transform.localScale;
		rect3Scale2.y = (float)rect3Height2;
		rectObject3.transform.localScale = rect3Scale2;

		// SQUARE 4
		double rect4Width = maskSize;
		double rect4Height = 2 * cameraHeight - bottomY - maskSize;
		
		Vector3 rect4Position = rectObject4.transform.position;
		rect4Position.x = px;
		rectObject4.transform.position = rect4Position;		
		
		double rect4PositionY = -cameraHeight + rect4Height / 2.0;
		
		Vector3 rect4Position2 = rectObject4.transform.position;
		rect4Position2.y = (float)rect4PositionY;
		rectObject4.transform.position = rect4Position2;
		
		Vector3 rect4Scale = rectObject4.transform.localScale;
		rect4Scale.x = (float)rect4Width;
		rectObject4.transform.localScale = rect4Scale;
		
		Vector3 rect4Scale2 = rectObject4.transform.localScale;
		rect4Scale2.y = (float)rect4Height;
		rectObject4.transform.localScale = rect4Scale2;
	}

	public void OnGUI ()
	{
		if(showMessage) {
			// The style is static, so it is built once and shared by every Hints instance; font
			// and size are set again on each call so they follow label_font and the current screen
			// height.
			if (_staticLabelStyle == null)
				_staticLabelStyle = new GUIStyle ();
			
			// The message box spans the full width, from one sixth to one half of the screen
			// height, with text one twenty-second of the screen height.
			Rect position = new Rect(0, Screen.height / 6, Screen.width, Screen.height / 3);
			_staticLabelStyle.font = this.label_font;
			_staticLabelStyle.fontSize = Screen.height/22;
			_staticLabelStyle.normal.textColor = Color.white;
			_staticLabelStyle.alignment = TextAnchor.MiddleCenter;
		
			GUI.Label(position, defines.__(StringId.SQUARE_HELP), _staticLabelStyle);
		}
	}

	[NonSerialized]
	private static GUIStyle _staticLabelStyle;

	/// <summary>
	/// Checks a toggle (tap) against the expected move and advances on a match. In solution mode
	/// only a TG code passes; in the script only levels 3 and 4 accept one, at move 1; any level
	/// outside 1 to 4 accepts every toggle without advancing currentMove.
	/// </summary>
	public bool ValidateToggle()
	{		
		if(using_soluce) {
			if(currentMove >= soluce.GetCount())
				return false;
			
			string SoluceMove = soluce.GetMoveAt(currentMove);
			
			if(SoluceMove == "TG") {
				currentMove++;
				return true;
			}
			
			return false;
		}
	
		if(levelIndex == 1) {
			return false;
		}
		else if(levelIndex == 2) {
			return false;	
		}
		else if(levelIndex == 3) {
			if(currentMove == 1)
			{
				currentMove++;
				return true;
			}
			
			return false;
		}
		else if(levelIndex == 4) {
			if(currentMove == 1)
			{
				currentMove++;
				return true;
			}
			
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Maps a move code to its prompt; the S and B codes for one direction share a prompt because
	/// only the direction is shown, and an unknown or null code shows nothing. The static
	/// object.Equals used here compares string values, since string overrides Equals.
	/// </summary>
	public void ShowMoveFor(object move)
	{
		if(Equals(move, "SU") || Equals(move, "BU"))
			ShowSwipeUp();
		
		if(Equals(move, "SD") || Equals(move, "BD"))
			ShowSwipeDown();
		
		if(Equals(move, "SL") || Equals(move, "BL"))
			ShowSwipeLeft();
		
		if(Equals(move, "SR") || Equals(move, "BR"))
			ShowSwipeRight();

		if(Equals(move, "TG"))
			ShowTap();
	}

	/// <summary>
	/// Hides the current prompt, pauses, then shows the prompt for currentMove, so it expects a
	/// Validate call to have advanced the index first.
	/// </summary>
	public IEnumerator ShowNextMove()
	{
		hintSwipe.Hide();
		hintTap.Hide();
		hintLabel.Hide();

		// In solution mode the next code picks the prompt and the level script below is skipped.
		if(using_soluce && currentMove < soluce.GetCount()) {
			yield return new WaitForSeconds(0.3f);
			ShowMoveFor(soluce.GetMoveAt(currentMove));
			yield break;
		}
	
		if(levelIndex == 2 && currentMove == 1) {
			yield return new WaitForSeconds(0.3f);
			ShowSwipeUp();
		}	
		
		if(levelIndex == 3) {
			if(currentMove == 1)
			{
				yield return new WaitForSeconds(0.3f);
				ShowTap();
			}
			
			// Level 3 move 2 runs through here twice. The first time it blocks input through
			// globals.disableUI, builds the overlay and starts the fade. Once Update closes the
			// help it runs again, finds the squares, hides them, restores the Counter text and
			// input, and shows the Square swipe right. The else pairs with the inner null check.
			if(currentMove == 2)
				if(this.rectObject1 == null)
				{	
					this.globals.disableUI = true;
					yield return new WaitForSeconds(0.6f);
					
					CreateSquares();	
					fadeIn = true;
				}
				else
				{
					showMessage = false;

					float alpha = 1.0f;
					Color color = GameObject.Find("Counter").GetComponent<GUIText>().color;
					color.a = alpha;
					GameObject.Find("Counter").GetComponent<GUIText>().color = color;
					
					rectObject1.active = false;
					rectObject2.active = false;
					rectObject3.active = false;
					rectObject4.active = false;
					
					this.globals.disableUI = false;
					
					yield return new WaitForSeconds(0.3f);
					ShowSwipeRight();
				}
		}
		
		if(levelIndex == 4) {
			if(currentMove == 1)
			{
				yield return new WaitForSeconds(0.3f);
				ShowTap();
			}
			
			if(currentMove == 2)
			{
				yield return new WaitForSeconds(0.3f);
				ShowSwipeRight();
			}
			
			if(currentMove == 3)
			{
				yield return new WaitForSeconds(0.3f);
				ShowSwipeUp();
			}
			
			if(currentMove == 4)
			{
				yield return new WaitForSeconds(0.3f);
				ShowSwipeLeft();
			}
		}
	}

	/// <summary>
	/// Each code pairs a control letter, B for Ball and S for Square, with a direction letter; a
	/// move passes only when both match the code at currentMove, and any move after the end of the
	/// list fails.
	/// </summary>
	public bool ValidateSoluceMove(CurrentControl control, Direction direction)
	{
		if(currentMove >= soluce.GetCount())
			return false;
		
		string SoluceMove = soluce.GetMoveAt(currentMove);
		
		if(control == CurrentControl.Ball)
		{
			if(SoluceMove == "BU" && direction == Direction.UP) {
				currentMove++;
				return true;
			}
			
			if(SoluceMove == "BD" && direction == Direction.DOWN) {
				currentMove++;
				return true;
			}
			
			if(SoluceMove == "BL" && direction == Direction.LEFT) {
				currentMove++;
				return true;
			}
			
			if(SoluceMove == "BR" && direction == Direction.RIGHT) {
				currentMove++;
				return true;
			}
		}
		
		if(control == CurrentControl.Square)
		{
			if(SoluceMove == "SU" && direction == Direction.UP) {
				currentMove++;
				return true;
			}
			
			if(SoluceMove == "SD" && direction == Direction.DOWN) {
				currentMove++;
				return true;
			}
			
			if(SoluceMove == "SL" && direction == Direction.LEFT) {
				currentMove++;
				return true;
			}
			
			if(SoluceMove == "SR" && direction == Direction.RIGHT) {
				currentMove++;
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// In scripted mode each level accepts a fixed chain: level 1 Ball right; level 2 Ball right
	/// then up; level 3 Ball left, a toggle at move 1, then Square right; level 4 Ball right, a
	/// toggle, then Square right, up and left. Levels outside 1 to 4 accept any move without
	/// advancing.
	/// </summary>
	public bool ValidateMove(CurrentControl control, Direction direction)
	{
		if(using_soluce)
			return ValidateSoluceMove(control, direction);
	
		if(levelIndex == 1) {
			if(currentMove == 0 && control == CurrentControl.Ball && direction == Direction.RIGHT) {
				currentMove++;
				return true;
			}
			
			return false;
		}
		else if(levelIndex == 2) {
			if(currentMove == 0 && control == CurrentControl.Ball && direction == Direction.RIGHT) {
				currentMove++;
				return true;
			}
			
			if(currentMove == 1 && control == CurrentControl.Ball && direction == Direction.UP) {
				currentMove++;
				return true;
			}
			
			return false;
		}
		else if(levelIndex == 3) {
			if(currentMove == 0 && control == CurrentControl.Ball && direction == Direction.LEFT) {
				currentMove++;
				return true;
			}
			
			if(currentMove == 2 && control == CurrentControl.Square && direction == Direction.RIGHT) {
				currentMove++;
				return true;
			}
			
			return false;
		}
		else if(levelIndex == 4) {
			if(currentMove == 0 && control == CurrentControl.Ball && direction == Direction.RIGHT) {
				currentMove++;
				return true;
			}
			
			if(currentMove == 2 && control == CurrentControl.Square && direction == Direction.RIGHT) {
				currentMove++;
				return true;
			}
			
			if(currentMove == 3 && control == CurrentControl.Square && direction == Direction.UP) {
				currentMove++;
				return true;
			}
			
			if(currentMove == 4 && control == CurrentControl.Square && direction == Direction.LEFT) {
				currentMove++;
				return true;
			}
			
			return false;
		}
		
		return true;
	}
	
	public void Main()
	{
	}
}
