/*
 * A Unity component that holds the board's grid size and converts between grid cells and world
 * positions. It also loads Soluce data from JSON text assets, counts the level assets and returns
 * UI strings for the system language. The two position methods and GetBoardWidth share one layout:
 * the board fills 99% of a height, scaled by AssetLoader.boardRatio, and is cut into square cells
 * by gridHeight. Changing the grid through SetGridSize affects every later position computation,
 * and numberOfLevels stays 0 until Start has run on some instance.
 */
using Boo.Lang.Runtime;
using SimpleJSON;
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Defines : MonoBehaviour
{
	/// <summary>
	/// Number of rows; the cell size is derived by dividing by it, so it must be non-zero. The
	/// constructor defaults it to 12.
	/// </summary>
	public float gridHeight;

	/// <summary>
	/// Number of columns; it sets only the board width and never the cell size. The constructor
	/// defaults it to 16.
	/// </summary>
	public float gridWidth;

	/// <summary>
	/// Shared by all instances and written by Start; the static constructor sets it to 0 before any
	/// asset is counted.
	/// </summary>
	[NonSerialized]
	public static int numberOfLevels;

	public Defines()
	{
		this.gridHeight = 12f;
		this.gridWidth = 16f;
	}

	static Defines()
	{
		Defines.numberOfLevels = 0;
	}

	/// <summary>
	/// Builds a Soluce from JSON shaped as an object with a "soluce" key holding "id", "pkg" and a
	/// "moves" array.
	/// </summary>
	public virtual Soluce LoadSoluceFromJSON(object json)
	{
		Soluce soluce = new Soluce();
		object text = json;
		// A non-string argument is converted to a string through the UnityScript runtime, so the
		// parse below always receives text.
		if (!(json is string))
		{
			text = RuntimeServices.Coerce(text, typeof(string));
		}
		JSONNode jsonData = JSON.Parse((string)text);
		soluce.id = (string)jsonData["soluce"]["id"];
		soluce.pkg = (string)jsonData["soluce"]["pkg"];
		int i = 0;
		// Copies the moves by index, from 0 up to the JSON array's count; an empty array leaves
		// soluce.moves untouched.
		while (i < jsonData["soluce"]["moves"].Count)
		{
			soluce.moves[i] = jsonData["soluce"]["moves"][i];
			i++;
		}
		return soluce;
	}

	public virtual Soluce LoadSoluceFromFile(object pkgName, object levelId)
	{
		// Builds a Resources path with no extension; for example, pkgName "p" and levelId 3 give
		// "Soluces/p-3-soluce".
		string text = "Soluces/" + pkgName + "-" + levelId + "-soluce";
		TextAsset textAsset = (TextAsset)Resources.Load(text, typeof(TextAsset));
		// A missing asset is logged and gives null rather than an exception, so callers must check
		// the result.
		if (textAsset == null)
		{
			Debug.Log("Soluce File not found : " + levelId);
			return null;
		}
		string json = textAsset.text;
		return this.LoadSoluceFromJSON(json);
	}

	public virtual void Start()
	{
		// Every TextAsset under a Resources "Levels" folder counts as one level; GetLength(0) is
		// simply the array length.
		object[] levels = Resources.LoadAll("Levels", typeof(TextAsset));
		Defines.numberOfLevels = levels.GetLength(0);
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Takes width before height, while the position methods take row before column.
	/// </summary>
	public virtual void SetGridSize(float w, float h)
	{
		this.gridWidth = w;
		this.gridHeight = h;
	}

	/// <summary>
	/// Returns the world-space centre of cell (row y, column x), with row 0 at the top and the
	/// board centred on the origin. With orthographicSize 5, a ratio of 1 and the default 12 by 16
	/// grid: height 10, board 9.9, cell 0.825, width 13.2. Cell (0,0) then lands at x -6.1875 and y
	/// 4.5375.
	/// </summary>
	public virtual Vector2 GetObjectScreenPositionForGridAt(int y, int x)
	{
		Vector2 result = default(Vector2);
		float visibleHeight = Camera.main.GetComponent<Camera>().orthographicSize * 2f;
		// Uses 99% of the camera's visible height, then scales it by the board ratio.
		float boardHeight = (visibleHeight - visibleHeight * (1f / 100f)) * AssetLoader.boardRatio;
		float cellSize = boardHeight / this.gridHeight;
		float boardWidth = this.gridWidth * cellSize;
		result.x = x * cellSize + cellSize / 2f - boardWidth / 2f;
		// Rows grow downward, so the row offset is subtracted from the top edge.
		result.y = boardHeight / 2f - (y * cellSize + cellSize / 2f);
		return result;
	}

	/// <summary>
	/// Returns the text for id in French, Spanish or German when the system language matches, and
	/// otherwise in English. Several entries keep a {0} placeholder that this method leaves
	/// unfilled.
	/// </summary>
	public virtual string __(StringId id)
	{
		string result;
		// Each language branch returns from inside its switch. An id with no case there falls
		// through to the English switch below.
		if (Application.systemLanguage == SystemLanguage.French)
		{
			switch (id)
			{
			case StringId.SWIPE_RIGHT:
				result = "Balayez à droite";
				return result;
			case StringId.SWIPE_LEFT:
				result = "Balayez à gauche";
				return result;
			case StringId.SWIPE_UP:
				result = "Balayez vers le haut";
				return result;
			case StringId.SWIPE_DOWN:
				result = "Balayez vers le bas";
				return result;
			case StringId.TAP:
				result = "Touchez l'écran";
				return result;
			case StringId.TRY_AGAIN:
				result = "Essayez encore ! {0} coups ou moins !";
				return result;
			case StringId.NOT_BAD:
				result = "Pas mal ! Mais pouvez-vous le refaire en {0} coups ?";
				return result;
			case StringId.CONGRATS:
				result = "Félicitations !";
				return result;
			case StringId.CONGRATS_SUBTITLE:
				result = "Vous avez fini le jeu en {0} !";
				return result;
			case StringId.CONGRATS_BODY:
				result = "Défiez vos amis et comparez vos aptitudes\nen partageant votre score sur Facebook.\nQui sera le plus malin ?";
				return result;
			case StringId.SHARE_BUTTON:
				result = "Partager";
				return result;
			case StringId.SKIP:
				result = "Ignorer";
				return result;
			case StringId.THANKS:
				result = "Merci !";
				return result;
			case StringId.MINUTES:
				result = "minutes";
				return result;
			case StringId.SECONDS:
				result = "secondes";
				return result;
			case StringId.TAKE:
				result = "Prendre";
				return result;
			case StringId.WITH:
				result = "avec";
				return result;
			case StringId.MOVE:
				result = "Déplacer";
				return result;
			case StringId.TO_BOTTOM_LEFT:
				result = "en bas à gauche";
				return result;
			case StringId.ABOVE:
				result = "au dessus";
				return result;
			case StringId.LEVEL:
				result = "Niveau";
				return result;
			case StringId.NO_HINTS:
				result = "Aucun indice n'est disponible pour ce niveau.";
				return result;
			case StringId.CREDITS:
				result = "Crédits restants :";
				return result;
			case StringId.STUCK:
				result = "Coincé ?\n\nVous pouvez acheter des crédits d'aide et les utiliser pour\ndébloquer jusqu'à 2 indices par niveau : le 1er pour vous guider\net le 2ème pour obtenir une partie de la solution.";
				return result;
			case StringId.BUY_CREDITS:
				// Ends with a space and carries no price; the price is not added here.
				result = "Acheter 10 crédits pour ";
				return result;
			case StringId.UNLOCK_HINT_1:
				result = "Débloquer l'indice n°1";
				return result;
			case StringId.UNLOCK_HINT_2:
				result = "Débloquer l'indice n°2";
				return result;
			case StringId.THEN:
				result = "puis";
				return result;
			case StringId.START_WITH:
				result = "Démarrer par : ";
				return result;
			case StringId.BUY_CREDITS_NO_PRICE:
				result = "Acheter 10 crédits";
				return result;
			case StringId.SQUARE_HELP:
				result = "Toucher l'écran une fois permet de\nbasculer entre la boule et le carré.\nVous pouvez maintenant déplacer le carré.";
				return result;
			case StringId.FREE_HELP:
				result = "* Les indices sont gratuits pour ce niveau, utilisez les !";
				return result;
			}
		}
		else if (Application.systemLanguage == SystemLanguage.Spanish)
		{
			switch (id)
			{
			case StringId.SWIPE_RIGHT:
				result = "Deslízate a la derecha";
				return result;
			case StringId.SWIPE_LEFT:
				result = "Deslízate a la izquierda";
				return result;
			case StringId.SWIPE_UP:
				result = "Deslízate hacia ariba";
				return result;
			case StringId.SWIPE_DOWN:
				result = "Deslízate hacia abajo";
				return result;
			case StringId.TAP:
				result = "Pulse sobre la pantalla";
				return result;
			case StringId.TRY_AGAIN:
				result = "¡Inténtalo de nuevo! {0} movimientos o menos.";
				return result;
			case StringId.NOT_BAD:
				result = "¡No está mal! ¿Puede hacerlo en {0} movimientos?";
				return result;
			case StringId.CONGRATS:
				result = "¡Enhorabuena!";
				return result;
			case StringId.CONGRATS_SUBTITLE:
				result = "¡Ha terminado este difícil juego en {0}!";
				return result;
			case StringId.CONGRATS_BODY:
				result = "Desafía a tus amigos y vea cómo se comparan,\ncompartiendo su tiempo en Facebook.\n¡Vamos a ver quién es el más listo!";
				return result;
			case StringId.SHARE_BUTTON:
				result = "Compartir";
				return result;
			case StringId.SKIP:
				result = "Omitir";
				return result;
			case StringId.THANKS:
				result = "¡Gracias!";
				return result;
			case StringId.MINUTES:
				result = "minutos";
				return result;
			case StringId.SECONDS:
				result = "segundos";
				return result;
			case StringId.TAKE:
				result = "Tomar";
				return result;
			case StringId.WITH:
				result = "con";
				return result;
			case StringId.MOVE:
				result = "Mover";
				return result;
			case StringId.TO_BOTTOM_LEFT:
				result = "abajo a la izquierda";
				return result;
			case StringId.ABOVE:
				result = "por encima";
				return result;
			case StringId.LEVEL:
				result = "Nivel";
				return result;
			case StringId.NO_HINTS:
				result = "No ayuda disponible para este nivel.";
				return result;
			case StringId.CREDITS:
				result = "Créditos restantes :";
				return result;
			case StringId.STUCK:
				result = "¿Bloqueados?\n\nPuedes comprar créditos de ayuda y utilizarlos para\ndesbloquear hasta 2 índices por nivel: el primero para guiarle\ny el secundo para obtener una parte de la solución";
				return result;
			case StringId.BUY_CREDITS:
				result = "Comprar 10 créditos por ";
				return result;
			case StringId.UNLOCK_HINT_1:
				result = "Desbloqeuar al índice n°1";
				return result;
			case StringId.UNLOCK_HINT_2:
				result = "Desbloqeuar al índice n°2";
				return result;
			case StringId.THEN:
				result = "y";
				return result;
			case StringId.START_WITH:
				result = "Empezar con : ";
				return result;
			case StringId.BUY_CREDITS_NO_PRICE:
				result = "Comprar 10 créditos";
				return result;
			case StringId.SQUARE_HELP:
				result = "Al tocar la pantalla se alterna\nentre la bola y el cuadrado.\nAhora puede mover el cuadrado.";
				return result;
			case StringId.FREE_HELP:
				result = "* Los índices son gratuitos para este nivel.";
				return result;
			}
		}
		else if (Application.systemLanguage == SystemLanguage.German)
		{
			switch (id)
			{
			case StringId.SWIPE_RIGHT:
				result = "Bitte Streichen Sie nach rechts";
				return result;
			case StringId.SWIPE_LEFT:
				result = "Bitte Streichen Sie nach links";
				return result;
			case StringId.SWIPE_UP:
				result = "Bitte Streichen Sie nach oben";
				return result;
			case StringId.SWIPE_DOWN:
				result = "Bitte Streichen Sie nach unten";
				return result;
			case StringId.TAP:
				result = "Bitte tippen Sie auf dem Bildschirm";
				return result;
			case StringId.TRY_AGAIN:
				result = "Noch einmal! {0} Bewegungen oder weniger!";
				return result;
			case StringId.NOT_BAD:
				result = "Nicht schlecht! Können Sie es in {0} Bewegungen beenden?";
				return result;
			case StringId.CONGRATS:
				result = "Glückwunsche!";
				return result;
			case StringId.CONGRATS_SUBTITLE:
				result = "Sie beendete dieses schwierige Spiel in {0}!";
				return result;
			case StringId.CONGRATS_BODY:
				result = "Fordern Sie Ihre Freunde heraus, und finden wie klug\nsind Sie, indem Ihre Spielstand auf Facebook zu teilen.\nLassen Sie uns finden, wer die klügste ist!";
				return result;
			case StringId.SHARE_BUTTON:
				result = "Teilen";
				return result;
			case StringId.SKIP:
				result = "Ignorieren";
				return result;
			case StringId.THANKS:
				result = "Vielen Dank!";
				return result;
			case StringId.MINUTES:
				result = "minuten";
				return result;
			case StringId.SECONDS:
				result = "sekunden";
				return result;
			case StringId.TAKE:
				result = "Nehmen Sie";
				return result;
			case StringId.WITH:
				result = "mit";
				return result;
			case StringId.MOVE:
				result = "Bewegen Sie";
				return result;
			case StringId.TO_BOTTOM_LEFT:
				result = "nach Links unten";
				return result;
			case StringId.ABOVE:
				result = "über";
				return result;
			case StringId.LEVEL:
				result = "Level";
				return result;
			case StringId.NO_HINTS:
				result = "Es gibt keine Hinweise für dieses Level.";
				return result;
			case StringId.CREDITS:
				result = "Münzen übrig:";
				return result;
			case StringId.STUCK:
				result = "Kommen Sie nicht weiter?\n\nSie können Münzen kaufen und bis zu 2\nHinweise pro Level freischalten: Den Ersten, um\nSie auf den richtigen Weg zu bringen und\nden Zweiten für einen Teil der Lösung.";
				return result;
			case StringId.BUY_CREDITS:
				result = "Kaufen Sie 10 Münzen für ";
				return result;
			case StringId.UNLOCK_HINT_1:
				result = "Schalten Sie Hinweis #1 frei";
				return result;
			case StringId.UNLOCK_HINT_2:
				result = "Schalten Sie Hinweis #2 frei";
				return result;
			case StringId.THEN:
				result = "dann";
				return result;
			case StringId.START_WITH:
				result = "Fangen Sie an mit: ";
				return result;
			case StringId.BUY_CREDITS_NO_PRICE:
				result = "Kaufen Sie 10 Münzen";
				return result;
			case StringId.SQUARE_HELP:
				result = "Ein Tippen auf den Bildschirm schaltet\nzwischen den Ball und den Quadrat um zu bewegen.\nJetzt, können Sie den Quadrat zu bewegen.";
				return result;
			case StringId.FREE_HELP:
				result = "* Hinweise sind frei für das Level, benutzen Sie!";
				return result;
			}
		}
		// English is the fallback for every other system language and for ids missing from a
		// translated switch.
		switch (id)
		{
		case StringId.SWIPE_RIGHT:
			result = "Please swipe right";
			break;
		case StringId.SWIPE_LEFT:
			result = "Please swipe left";
			break;
		case StringId.SWIPE_UP:
			result = "Please swipe up";
			break;
		case StringId.SWIPE_DOWN:
			result = "Please swipe down";
			break;
		case StringId.TAP:
			result = "Please tap on the screen";
			break;
		case StringId.TRY_AGAIN:
			result = "Try again! {0} moves max!";
			break;
		case StringId.NOT_BAD:
			result = "Not bad! Now can you finish it in {0} moves?";
			break;
		case StringId.CONGRATS:
			result = "Congratulations!";
			break;
		case StringId.CONGRATS_SUBTITLE:
			result = "You finished this difficult game in {0}!";
			break;
		case StringId.CONGRATS_BODY:
			result = "Challenge your friends and find out how smart you\nare by sharing your score on Facebook.\nLet's find out who is the smartest!";
			break;
		case StringId.SHARE_BUTTON:
			result = "Share on Facebook";
			break;
		case StringId.SKIP:
			result = "Skip";
			break;
		case StringId.THANKS:
			result = "Thank you!";
			break;
		case StringId.MINUTES:
			result = "minutes";
			break;
		case StringId.SECONDS:
			result = "seconds";
			break;
		case StringId.TAKE:
			result = "Take";
			break;
		case StringId.WITH:
			result = "with";
			break;
		case StringId.MOVE:
			result = "Move";
			break;
		case StringId.TO_BOTTOM_LEFT:
			result = "to bottom left";
			break;
		case StringId.ABOVE:
			result = "above";
			break;
		case StringId.LEVEL:
			result = "Level";
			break;
		case StringId.NO_HINTS:
			result = "There are no hints available for this level.";
			break;
		case StringId.CREDITS:
			result = "Credits remaining:";
			break;
		case StringId.STUCK:
			result = "Stuck?\n\nYou can buy help credits and use them to\nunlock up to 2 hints per level : one to guide you\nand another to get a fraction of the solution.";
			break;
		case StringId.BUY_CREDITS:
			result = "Buy 10 credits for ";
			break;
		case StringId.UNLOCK_HINT_1:
			result = "Unlock hint #1";
			break;
		case StringId.UNLOCK_HINT_2:
			result = "Unlock hint #2";
			break;
		case StringId.THEN:
			result = "then";
			break;
		case StringId.START_WITH:
			result = "Start with:";
			break;
		case StringId.BUY_CREDITS_NO_PRICE:
			result = "Buy 10 credits";
			break;
		case StringId.SQUARE_HELP:
			result = "A tap on the screen toggles between\nmoving the ball and moving the square.\nNow you can move the square.";
			break;
		case StringId.FREE_HELP:
			result = "* Hints are free for this level, use them!";
			break;
		// An id with no case in this switch gives an empty string rather than an exception.
		default:
			result = string.Empty;
			break;
		}
		return result;
	}

	/// <summary>
	/// Uses the same layout as the position methods, but starts from Screen.height, so the result
	/// is in pixels rather than world units. With a screen height of 1000 and a ratio of 1: board
	/// 990, cell 82.5, width 1320. The fractional part is truncated by the int cast.
	/// </summary>
	public virtual int GetBoardWidth()
	{
		float screenHeight = Screen.height;
		float boardHeight = (screenHeight - screenHeight * (1f / 100f)) * AssetLoader.boardRatio;
		float cellSize = boardHeight / this.gridHeight;
		float boardWidth = this.gridWidth * cellSize;
		return (int)boardWidth;
	}

	/// <summary>
	/// Inverse of GetObjectScreenPositionForGridAt: maps a world point back to the cell that
	/// contains it. Taking the earlier example, x -6.1875 gives (−6.1875+6.6)/0.825 = 0.5, which
	/// floors to column 0. Points off the board are not clamped, so they give negative indices or
	/// indices at or past the grid size.
	/// </summary>
	public virtual Vector2 GetGridPositionForObjectOnScreenAt(float y, float x)
	{
		Vector2 result = default(Vector2);
		float visibleHeight = Camera.main.GetComponent<Camera>().orthographicSize * 2f;
		float boardHeight = (visibleHeight - visibleHeight * (1f / 100f)) * AssetLoader.boardRatio;
		float cellSize = boardHeight / this.gridHeight;
		float boardWidth = this.gridWidth * cellSize;
		// Floor followed by parseInt turns each coordinate into a whole cell index, but the index
		// is still stored in a float Vector2.
		result.x = UnityBuiltins.parseInt(Mathf.Floor((x + boardWidth / 2f) / cellSize));
		result.y = UnityBuiltins.parseInt(Mathf.Floor((boardHeight / 2f - y) / cellSize));
		return result;
	}

	/// <summary>
	/// Places the object at the centre of cell (y, x) and leaves its z coordinate unchanged.
	/// </summary>
	public virtual void MoveObjectAt(GameObject @object, int y, int x)
	{
		Vector2 screenPosition = this.GetObjectScreenPositionForGridAt(y, x);
		// Transform.position returns a Vector3 copy, so each axis is changed on a local copy and
		// then written back. Assigning to a field of the property directly would not compile.
		Vector3 position = @object.transform.position;
		position.x = screenPosition.x;
		@object.transform.position = position;
		Vector3 position2 = @object.transform.position;
		position2.y = screenPosition.y;
		@object.transform.position = position2;
	}

	/// <summary>
	/// Zero-pads index to three digits after "blevel": 5 gives "blevel005", 42 gives "blevel042"
	/// and 123 gives "blevel123". Indices of 1000 or more keep all their digits.
	/// </summary>
	public static string ComputeLevelName(int index)
	{
		string str = "blevel";
		// Any value below 10, negative values included, takes the two-zero branch.
		if (index >= 10)
		{
			if (index < 100)
			{
				return str + "0" + index;
			}
			return str + index;
		}
		else
		{
			return str + "00" + index;
		}
	}

	public virtual void Main()
	{
	}
}
