/*
 * Opens the Android store URL from Manager when clicked.
 */
using UnityEngine;

public class OpenStoreURL : MonoBehaviour
{
    private string url;

    // Use this for initialization
    void Start()
    {
		url = Manager.Instance.storeUrlAndroid;
    }

    public void OnClick()
    {
        Application.OpenURL(url);
    }
}
