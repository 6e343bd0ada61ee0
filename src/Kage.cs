/*
 * Once the flying area is ready, keeps this object under the character by copying its x and z each
 * frame while keeping its own y. The character is the first child of the object named Character,
 * found once and cached.
 */
using UnityEngine;

public class Kage : MonoBehaviour
{
    private GameObject charObj;
    Vector3 priVector = new Vector3();

    private Vector3 getVector(float x,float y,float z){
        priVector.x = x;
        priVector.y = y;
        priVector.z = z;
        return priVector;
    }

    void Update(){

        if (Manager.Instance.flyingAreaSetting().nowReady){

            if (charObj == null)
            {
                charObj = GameObject.Find("Character").transform.GetChild(0).gameObject;
            }

            this.gameObject.transform.position = getVector(charObj.transform.position.x,transform.position.y,charObj.transform.position.z);
        }
    }
    
    
}
