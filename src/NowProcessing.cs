/*
 * Animates the processing message by appending zero to three dots, one step every half second.
 */
using UnityEngine;
using UnityEngine.UI;

public class NowProcessing : MonoBehaviour
{
	private string message = "処理中です";
    public Text text;
	
	private string ten = ".";
	private int tenCount;
	
    private float time = 0.5f;

    void Update(){
        time = time - Time.deltaTime;
        if (time < 0){
			tenCount++;
			// The count cycles 1, 2, 3, 0, so the text returns to no dots.
			if(3 < tenCount){
				tenCount = 0;
			}
			
			text.text = message;
			for (int i = 0; i < tenCount; i++) 
			{
				text.text += ten;
			}
			
			time = 0.5f;
        }
    }

    public void OnClick(){
    }
}
