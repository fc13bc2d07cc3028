/*
 * One quest's result as kept in RecordAccount.results and saved with it by XmlSerializer: the quest
 * id, the stars earned (1-3) and the time in seconds.
 */
using System;

[Serializable]
public class RecordResult
{
	public string scene_id;
	public int stars;
	public float time;
}
