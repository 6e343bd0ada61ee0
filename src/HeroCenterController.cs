/*
 * Shows either rankingOnObj or rankingOffObj depending on Game Center login. If already connected
 * it shows the board at once. Otherwise it subscribes to OnAuthFinished and calls init, and the
 * result picks which object to show. The handler is removed in OnDestroy.
 */
using UnityEngine;

public class HeroCenterController : MonoBehaviour
{
    public GameObject rankingOnObj;
    public GameObject rankingOffObj;

    // Use this for initialization
    void Awake()
    {
        // Callback登録をしていなかった場合
        if (!Casual.GameCenter.GameCenterServiceManager.Instance.IsConnect())
        {
            // The handler is removed first, so a retry keeps one subscription.
            GameCenterManager.OnAuthFinished -= OnAuthFinished;
            GameCenterManager.OnAuthFinished += OnAuthFinished;
            GameCenterManager.init();
        }
        else
        {
            showRankingBoard();
        }
    }

    // Retryボタンを押したとき
    // 各AwakeはNGUIのアタッチのタイミングで呼ばれることがあり、
    // そのときにNGUIからコールされると関数の定義が無いのでエラーになるのでここに用意してあります。
    public void authRetry()
    {
        // Reruns the whole Awake check, so a connected player sees the board immediately.
        this.Awake();
    }

    void OnDestroy()
    {
        // The event is static, so without this it would keep calling a destroyed component.
        GameCenterManager.OnAuthFinished -= OnAuthFinished;
    }

    private void OnAuthFinished(ISN_Result res)
    {
        if (res.IsSucceeded) {
            Debug.Log("Connected!");
            showRankingBoard();
        }
        else {
            Debug.Log(@"Game Center Player auth failed");
            hideRankingBoard();
        }
    }

    void showRankingBoard(){
        rankingOnObj.SetActive(true);
        rankingOffObj.SetActive(false);
    }

    void hideRankingBoard(){
        rankingOnObj.SetActive(false);
        rankingOffObj.SetActive(true);
    }
}
