/// <summary>
/// Holds projectile parameters, defaulting to velocity 1000 and explosion range and damage 100.
/// </summary>
public class RecordBullet
{
	public string explosionName;
	public float  velocity = 1000;
	public float  explosionRange = 100;
	public float  damage = 100;
}
