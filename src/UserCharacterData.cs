/// <summary>
/// Plain record of a user's character: id, char_id, four stat integers and bestscore.
/// </summary>
public class UserCharacterData {
	 
	 
	public int id	{ set; get; }
	public int char_id	{ set; get; }
	public int strangs	{ set; get; }
	public int stamina	{ set; get; }
	public int speed	{ set; get; }
	public int controll	{ set; get; }
	public int bestscore	{ set; get; }
}
