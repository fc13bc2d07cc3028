/*
 * Holds one player's saved account state as a plain serializable object. Every field is public and
 * is read or written directly, with no validation or derived values.
 */
using System;

[Serializable]
public class RecordAccount
{
	public enum SEX {
		UNKNOWN,
		MALE,
		FEMALE
	};
	
	public enum Version {
		UNKNOWN,
		FULL,
		LITE
	};
	
	public SEX sex = SEX.UNKNOWN;
	public Money money;
	public int score = 0;
	public int energy = 0;
	public long energyTime = 0;
	public int energyCount = 0;
	public RecordResult[] results;
	public RecordWeapon[] weapons;
	public Version version = Version.UNKNOWN;
    public bool musicOn = false;
    public bool soundOn = false;
    public Language language = Language.Unknown;
    public string[] person_ids;
    public string[] unlocked_scene_ids;
    public DateTime reviewDate;
    public int xk = 0;

    /// <summary>
    /// Reports only version and money. Money is joined by string concatenation, so a null money
    /// prints as an empty value.
    /// </summary>
    public string ToString()
    {
        return "RecordAccount[" +
            "version=" + version.ToString() +
            ", money=" + money +
            "]";
    }
}
