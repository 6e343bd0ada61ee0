// Stand-in of the Adfurikun reward-video plug-in (AdfurikunMovieRewardUtility, ADF_MovieStatus) as the
// game's scripts call it. Written from those callers. A component beside the game's reward manager: after
// initializeMovieReward a video is prepared; playMovieReward plays it for MovieSeconds (frames of
// Time.deltaTime) and sends "MovieRewardCallback" (status, ad network, movie name) to the source object:
// PLAYING at once, then FINISHED and CLOSE when the video has run.
using System.Collections;
using UnityEngine;

public class AdfurikunMovieRewardUtility : MonoBehaviour
{
	public enum ADF_MovieStatus
	{
		NOT_PREPARED,
		PREPARED,
		PLAYING,
		FINISHED,
		FAILED,
		CLOSE
	}

	public const float MovieSeconds = 1f;
	const string AdNetworkKey = "local";
	const string MovieName = "reward movie";

	GameObject srcObject;
	bool prepared;
	bool playing;
	float playedSeconds;

	// What tests read.
	public int InitializeCount { get; private set; }
	public int PlayCount { get; private set; }

	public void setMovieRewardSrcObject(GameObject srcObject)
	{
		this.srcObject = srcObject;
	}

	public void initializeMovieReward()
	{
		InitializeCount++;
		prepared = true;
		Debug.Log("Adfurikun: reward video prepared");
		Send(ADF_MovieStatus.PREPARED);
	}

	public bool isPreparedMovieReward()
	{
		return prepared && !playing;
	}

	public void playMovieReward()
	{
		if (!isPreparedMovieReward())
		{
			Debug.Log("Adfurikun: no reward video prepared");
			Send(ADF_MovieStatus.FAILED);
			return;
		}
		PlayCount++;
		playing = true;
		playedSeconds = 0f;
		Debug.Log("Adfurikun: reward video playing");
		Send(ADF_MovieStatus.PLAYING);
	}

	void Update()
	{
		if (!playing)
		{
			return;
		}
		playedSeconds += Time.deltaTime;
		if (playedSeconds < MovieSeconds - 0.0001f)
		{
			return;
		}
		playing = false;
		Debug.Log("Adfurikun: reward video finished and closed");
		Send(ADF_MovieStatus.FINISHED);
		Send(ADF_MovieStatus.CLOSE);
	}

	void Send(ADF_MovieStatus status)
	{
		if (srcObject == null)
		{
			return;
		}
		ArrayList vars = new ArrayList();
		vars.Add((int)status);
		vars.Add(AdNetworkKey);
		vars.Add(MovieName);
		srcObject.SendMessage("MovieRewardCallback", vars);
	}
}
