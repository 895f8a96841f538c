/*
 * Records a solution as a list of move strings and serialises it as JSON, with id, pkg and moves
 * nested under a "soluce" key.
 */
using System;
using SimpleJSON;

[Serializable]
public class Soluce
{
	public string			pkg;
	public string			id;
	public JSONArray		moves;
	
	public Soluce()
	{
		pkg = "MAIN";
		id  = "EMPTY";
		moves = new JSONArray();
	}
	
	public virtual void Reset()
	{
		moves = new JSONArray();		
	}
	
	public virtual int GetCount()
	{
		return moves.Count;
	}
	
	public virtual string GetMoveAt(int i)
	{
		return (string)moves[i];
	}
	
	public virtual void LogMove(object move)
	{
		// Each move is stored as its ToString() text, so GetMoveAt returns strings and not the
		// original objects.
		moves.Add(move.ToString());
	}
	
	public virtual string ToJSON()
	{
		JSONClass j = new JSONClass();
		j["soluce"]["id"] = id;
		j["soluce"]["pkg"] = pkg;
		
		for(int i = 0; i < moves.Count; i++)
			j["soluce"]["moves"][i] = moves[i];
			
		return j.ToString();
	}
}
