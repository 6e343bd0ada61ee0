/*
 * Shows either UserData.coin or UserData.gachaTicket, chosen by type, in the Text on the same
 * GameObject, and caches the last shown value so the string is rebuilt only when the source
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DispStatus : MonoBehaviour 
{
    public enum Type
    {
        Coin,
        gachaTicket
    }
    public Type type;

    //変更があった時だけ再計算
    private long   priCoin;
    private int    priGachaTicket;
    
    //出力先
    private Text priText;

    void OnEnable()
	{
        // Update uses priText, so the GameObject must carry a Text; OnEnable reruns on every
        // re-enable, which resyncs the display.
        priText = GetComponent<Text>();

        if (type == Type.Coin)
        {
            priText.text = UserData.coin.ToString();
            priCoin      = UserData.coin;
        }
        else if (type == Type.gachaTicket)
        {
            priText.text       = UserData.gachaTicket.ToString();
            priGachaTicket     = UserData.gachaTicket;
        }
    }

    void Update() 
    {
        if (type == Type.Coin && priCoin != UserData.coin)
        {
            priText.text = UserData.coin.ToString();
            priCoin      = UserData.coin;
        }
        else if (type == Type.gachaTicket && priGachaTicket != UserData.gachaTicket)
        {
            priText.text = UserData.gachaTicket.ToString();
            priGachaTicket = UserData.gachaTicket;
        }
    }
}
