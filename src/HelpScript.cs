/*
 * Loads per-level hint data from a JSON text resource and turns it into lists of display tokens.
 * LoadHelpFileForLevel reads Help/Help-<id> from Resources, fills HelpData with the first two
 * entries of the "help" array as hint 1 and hint 2, and maps each sentence's type string to a
 * HelpType. BuildHelpSentence walks one hint's sentences and pushes localised words from defines
 * along with bracketed tokens such as [B1] or [LEFT] for a caller to render. Solution sequences
 * come from the MAIN solution file for the level id.
 */
using System;
using UnityEngine;

using SContext = SimpleJSON.JSON;
using SObject = SimpleJSON.JSONClass;
using SNode = SimpleJSON.JSONNode;

[Serializable]
public class HelpSentence
{
	/// <summary>
	/// Parsed from the JSON "type" string; an unknown string gives the enum's zero value.
	/// </summary>
	public HelpType		type;
	/// <summary>
	/// Raw string arguments whose meaning depends on type, for example bonus names or a move count.
	/// </summary>
	public String[]		parameters;
}

[Serializable]
public class HelpData
{
	/// <summary>
	/// Hint 1 and hint 2 come from entries 0 and 1 of the JSON "help" array, and either stays null
	/// if the file has fewer entries.
	/// </summary>
	public HelpSentence[]	help1_sentences;
	public HelpSentence[]	help2_sentences;
}

[Serializable]
public class HelpScript : MonoBehaviour
{
	public	Defines			defines;

	public HelpScript ()
	{
	}
	
	/// <summary>
	/// Matches exact, case-sensitive names; anything else, including null, returns the HelpType
	/// whose value is 0.
	/// </summary>
	public virtual HelpType StringToHelpType (string type)
	{
		if(type == "TYPE_BONUS_ORDER")
			return HelpType.TYPE_BONUS_ORDER;
		else if(type == "TYPE_USE_ONLY_CHAR")
			return HelpType.TYPE_USE_ONLY_CHAR;	
		else if(type == "TYPE_MOVE_SEQUENCE")
			return HelpType.TYPE_MOVE_SEQUENCE;	
		else if(type == "TYPE_MOVE_TO")
			return HelpType.TYPE_MOVE_TO;
		else if(type == "TYPE_SOLUCE_SEQUENCE")
			return HelpType.TYPE_SOLUCE_SEQUENCE;
		
		return 0;
	}
	
	public virtual String HelpFileNameForLevel (string id)
	{
		return "Help/Help-"+id;
	}
	
	public virtual bool HasHelpFileForLevel (string id)
	{
		String textAssetName = HelpFileNameForLevel(id);
		Debug.Log ("Checking : "+textAssetName);
		// Resources.Load returns null when no asset exists at that path, which becomes false here.
		TextAsset textAsset	= (TextAsset)Resources.Load(textAssetName, typeof(TextAsset));
		
		return textAsset != null;
	}
	
	public virtual HelpData LoadHelpFileForLevel (string id)
	{
		String textAssetName = HelpFileNameForLevel(id);
	
		TextAsset textAsset	= (TextAsset)Resources.Load(textAssetName, typeof(TextAsset));
		if(textAsset == null)
		{
			Debug.Log ("Help File not found : "+id);
			return null;
		}
		
		HelpData help = new HelpData();
		String	buffer = textAsset.text;
					
		// Expected shape: {"help":[{"sentences":[{"type":"...","parameters":["..."]}]}]}.
		SNode	data	= SContext.Parse(buffer);
		
		SNode help_sentences = data["help"];
			
		// READ HELP_1 AND HELP_2
		var j = 0;
		for(j = 0; j < help_sentences.Count; j ++)
		{
			var help_sentence = help_sentences[j];
			
			// Each array is sized to its sentence count before being filled by index k.
			if(j == 0)
				help.help1_sentences = new HelpSentence[help_sentence["sentences"].Count];
			else if(j == 1)
				help.help2_sentences = new HelpSentence[help_sentence["sentences"].Count];
			
			for(var k = 0; k < help_sentence["sentences"].Count ; k++)
			{
				HelpSentence current_help_sentence = new HelpSentence();
				
				SNode sentence = help_sentence["sentences"][k];
				
				current_help_sentence.type = StringToHelpType((String)sentence["type"]);
				
				current_help_sentence.parameters = new String[sentence["parameters"].Count];
				
				for(var l = 0; l < sentence["parameters"].Count; l ++)
				{	
					current_help_sentence.parameters[l] = (String)sentence["parameters"][l];
				}
				
				// Entries after the second are not stored, because the inner loop breaks on their
				// first sentence.
				if(j == 0)
					help.help1_sentences[k] = current_help_sentence;
				else if(j == 1)
					help.help2_sentences[k] = current_help_sentence;
				else
					break;
			}
		}
		
	
		return help;
	}
	
	public virtual UnityScript.Lang.Array BuildHelpSentence (string id, HelpData help, int index)
	{
		// A null HelpData gives null rather than an empty list. An index other than 0 or 1 leaves
		// tmpHelp null and gives an empty list.
		if(help == null)
			return null;
		
		HelpSentence[] tmpHelp = null;
		
		if(index == 0)
			tmpHelp = help.help1_sentences;
		if(index == 1)
			tmpHelp = help.help2_sentences;
		
		UnityScript.Lang.Array explanation = new UnityScript.Lang.Array();
		// A hint the help does not hold builds an empty sentence.
		if(tmpHelp == null)
			return explanation;
		
		for(var i = 0; i < tmpHelp.Length; i ++)
		{		
			HelpSentence sentence = tmpHelp[i];
			
			if(sentence.type == HelpType.TYPE_BONUS_ORDER)
			{
				// Example: parameters ["B2","B1","B"] push TAKE, [B2], THEN, [B1], WITH, [BALL],
				// ". ". THEN separates only the numbered bonuses. B, S and the direction names add
				// no separator, and unknown names push nothing.
				explanation.Push(defines.__(StringId.TAKE));
				int bonus_type_num = 0;
				bool is_first_order = true;
				for(bonus_type_num = 0; bonus_type_num < sentence.parameters.Length; bonus_type_num ++)
				{
					String bonus_type = sentence.parameters[bonus_type_num];
					
					if(bonus_type == "B1")
					{
						if(!is_first_order)
							explanation.Push(defines.__(StringId.THEN));
						explanation.Push("[B1]");
						is_first_order = false;
					}
					
					if(bonus_type == "B2")
					{
						if(!is_first_order)
							explanation.Push(defines.__(StringId.THEN));
						explanation.Push("[B2]");
						is_first_order = false;
					}
					
					if(bonus_type == "B3")
					{
						if(!is_first_order)
							explanation.Push(defines.__(StringId.THEN));
						explanation.Push("[B3]");
						is_first_order = false;
					}
					
					if(bonus_type == "B4")
					{
						if(!is_first_order)
							explanation.Push(defines.__(StringId.THEN));
						explanation.Push("[B4]");
						is_first_order = false;
					}
						
					if(bonus_type == "B")
					{
						explanation.Push(defines.__(StringId.WITH));
						explanation.Push("[BALL]");
					}
					
					if(bonus_type == "S")
					{
						explanation.Push(defines.__(StringId.WITH));
						explanation.Push("[SQUARE]");
					}
					
					if(bonus_type == "LEFT_TO_RIGHT")
						explanation.Push("[LEFT_TO_RIGHT]");
						
					if(bonus_type == "RIGHT_TO_LEFT")
						explanation.Push("[RIGHT_TO_LEFT]");
					
					if(bonus_type == "TOP_TO_BOTTOM")
						explanation.Push("[TOP_TO_BOTTOM]");
						
					if(bonus_type == "BOTTOM_TO_TOP")
						explanation.Push("[BOTTOM_TO_TOP]");
				}
				explanation.Push(". ");
			}
			
			if(sentence.type == HelpType.TYPE_MOVE_SEQUENCE)
			{
				explanation.Push(defines.__(StringId.MOVE));
				
				int move_num = 0;
				bool is_first_char_move = true;
				for(move_num = 0; move_num < sentence.parameters.Length; move_num ++)
				{
					String moved_char = sentence.parameters[move_num];
					
					// Commas go only between B and S entries. Any other parameter is pushed with
					// an x prefix, so "3" becomes "x3".
					if(moved_char == "B")
					{
						if(!is_first_char_move)
							explanation.Push(", ");
						explanation.Push("[B]");
						
						is_first_char_move = false;
					}
					else if(moved_char == "S")
					{
						if(!is_first_char_move)
							explanation.Push(", ");
						explanation.Push("[S]");						
						is_first_char_move = false;
					}
					else
						explanation.Push("x" + moved_char);
				}
				
				explanation.Push(". ");
			}
			
			if(sentence.type == HelpType.TYPE_MOVE_TO)
			{
				explanation.Push(defines.__(StringId.MOVE));
				int move_num = 0;
				for(move_num = 0; move_num < sentence.parameters.Length; move_num ++)
				{
					String moved_char = sentence.parameters[move_num];
					
					if(moved_char == "B")
						explanation.Push("[B]");
					else if(moved_char == "S")
						explanation.Push("[S]");
					else if(moved_char == "BOTTOM_LEFT")
					{
						explanation.Push(defines.__(StringId.TO_BOTTOM_LEFT));
						explanation.Push(", ");
					}
					else if(moved_char == "ABOVE")
						explanation.Push(defines.__(StringId.ABOVE));
				}
				
				explanation.Push(". ");
			}
			
			if(sentence.type == HelpType.TYPE_SOLUCE_SEQUENCE)
			{
				Soluce soluce = defines.LoadSoluceFromFile("MAIN",id);
				
				if(soluce != null)
				{	
					// An empty or missing count returns the tokens built so far, so any later
					// sentences of this hint are dropped.
					if(sentence.parameters.Length == 0 || sentence.parameters[0] == string.Empty)
						return explanation;
					
					explanation.Push(defines.__(StringId.START_WITH));
					// The count limits direction moves only; TG toggles add tokens without raising
					// idx.
					int length = UnityScript.Lang.UnityBuiltins.parseInt(sentence.parameters[0]);
					int idx = 0;
					int move_num = 0;
					String last_char = string.Empty;
					// Stops after length direction moves, or at the end of a solution with fewer.
					while(idx < length && move_num < soluce.GetCount())
					{
						String move = (String)soluce.moves[move_num];
						// A solution that does not start with TG opens with [BALL]. Example: moves
						// BR, TG, SU with a count of 2 give [BALL], [RIGHT], ", ", [SQUARE], [UP],
						// ".".
						if(move_num == 0 && move != "TG")
							explanation.Push("[BALL]");
						
						// The first TG, and any TG after a ball, gives [SQUARE]; a TG after a
						// square gives [BALL]. The comma appears only after a direction move has
						// been counted.
						if(move == "TG")
							if(last_char == "S")
							{
								if(idx > 0)
									explanation.Push(", ");
								
								last_char = "B";
								explanation.Push("[BALL]");
							}
							else
							{
								if(idx > 0)
									explanation.Push(", ");
									
								last_char = "S";	
								explanation.Push("[SQUARE]");	
							}
						
						if(move == "BR" || move == "SR")
						{
							explanation.Push("[RIGHT]");
							idx ++;
						}
							
						if(move == "BL" || move == "SL")
						{
							explanation.Push("[LEFT]");
							idx ++;
						}
						
						if(move == "BU" || move == "SU")
						{
							explanation.Push("[UP]");
							idx ++;
						}
						
						if(move == "BD" || move == "SD")
						{
							explanation.Push("[DOWN]");
							idx ++;
						}
						
						move_num ++;
					}
					// Without a loaded solution nothing is pushed for this sentence, not even the
					// opening words.
					explanation.Push(".");
				}
			}
		}
		
		return explanation;

	}
	
	// Use this for initialization
	public virtual void Start ()
	{
	}
	
	// Update is called once per frame
	public virtual void Update () {}
}
