/// <summary>
/// Plain data row with id, name and level, keyed by id in Config_ExampleManager.
/// </summary>
public class Config_Example 
{
    
	public int id;

	public string name;


	public int level;

}
