/// <summary>
/// Holds one character's master data as settable auto-properties with no logic: id, name, four stat
/// values, four matching _max values and unlock_coin.
/// </summary>
public class CharacterMstBean {

	public int id	{ set; get; }
	public string name	{ set; get; }
	public int strangs	{ set; get; }
	public int stamina	{ set; get; }
	public int speed	{ set; get; }
	public int controll	{ set; get; }
	public int strangs_max	{ set; get; }
	public int stamina_max	{ set; get; }
	public int speed_max	{ set; get; }
	public int controll_max	{ set; get; }
	public int unlock_coin	{ set; get; }

}
