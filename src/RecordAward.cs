/*
 * A plain serializable reward record, read and written field by field.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class RecordAward
{
	public Money money;
	public string item_id;
	public uint item_count;
	public int score;

	public string ToString()
	{
		// Calls money.ToString() directly, so this throws when money is null. Score is not
		// printed.
		return "RecordAward[ money=" + money.ToString() + ", item_id=" + item_id + ", item_count=" + item_count + " ]";
	}
}
