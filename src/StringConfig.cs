/// <summary>
/// Data row keyed by id with chinese_text, english_text and traditionalchinese_text strings.
/// </summary>
public class StringConfig 
{
    
	public int id;

	public string chinese_text;

	public string english_text;

	public string traditionalchinese_text;

}
