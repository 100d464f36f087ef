/// <summary>
/// Data row keyed by id: float shotSpeed, int bulletCount, the rest strings.
/// </summary>
public class PlayerConfig 
{
    
	public int id;

	public float shotSpeed;

	public int bulletCount;

	public string shotPrice;

	public string atk;

	public string atkPrice;

}
