/// <summary>
/// Data row keyed by id with glod_value, glod_gain and two string fields.
/// </summary>
public class GoldConfig 
{
    
	public int id;

	public int glod_value;

	public string value_expend;

	public int glod_gain;

	public string gain_expend;

}
