/*
 * Tracks which numbered achievements have been released, keeping them in a static list that all
 * instances share; subclasses supply the achievement table, the unlock conditions and how the list
 * is stored. LoadAchievementsData replaces the list with the stored one. Add records a new number,
 * saves the whole list, and unlocks it on Google Play when an id exists and the service is
 * connected. GameServiceLoad asks the service to load achievements, and on success every locally
 * released achievement is unlocked again to sync it. ResetAchievements clears both storage and the
 * list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Casual.GameCenter
{
	public abstract class AbstractAchievementManager : MonoBehaviour
	{
		public abstract AbstractAchievementData[] GetAchievementDatas();

		protected abstract bool CheckReleaceAchivementCondition(int no);
		protected abstract void SaveReleaseAchievementList(List<int> releaseAchievementList);
		protected abstract List<int> LoadReleaseAchievementList();
		protected abstract void DeleteReleaseAchievementList();

		public abstract class AbstractAchievementData
		{
			public int no;
			public string googlePlayAchievemenId;
			public string gameCenterAchievemenId;
			
			public string GetAchievementId()
			{
				return googlePlayAchievemenId;
			}
		}
		
		/// <summary>
		/// Static, so it is shared across instances and scenes; numbers added before
		/// LoadAchievementsData are lost when the load replaces the list.
		/// </summary>
		public static List<int> releaseAchievementList = new List<int>();

		protected virtual void Awake()
		{
			// Keeps the manager alive across scene loads.
			DontDestroyOnLoad(gameObject);
		}

		public void LoadAchievementsData()
		{
			releaseAchievementList = LoadReleaseAchievementList();
		}

		public void GameServiceLoad()
		{
			if(!GameCenterServiceManager.Instance.CanRequest) return;
			// The handler removes itself when it runs, so it handles only one load result.
			GooglePlayManager.ActionAchievementsLoaded += OnAchievementsLoadedGooglePlay;
			GooglePlayManager.instance.LoadAchievements();
		}

		public void Add(AbstractAchievementData data)
		{
			// Numbers already released are ignored, so saving and unlocking happen only on first
			// release.
			if(!IsReleaseAchievement(data.no))
			{
				releaseAchievementList.Add(data.no);
				// An achievement skipped here while offline still gets unlocked by the sync after
				// the next successful GameServiceLoad.
				if(!string.IsNullOrEmpty(data.GetAchievementId())
				   && GameCenterServiceManager.Instance.IsConnect())
				{
					UnlockAchievement(data.GetAchievementId());
				}
				// The list is saved even when the remote unlock was skipped.
				SaveReleaseAchievementList(releaseAchievementList);
			}
		}
		
		/// <summary>
		/// 新実績を調査
		/// </summary>
		/// <returns>The new releaseover achivements.</returns>
		public AbstractAchievementData GetNewReleaseAchievement()
		{
			// Returns the first match in GetAchievementDatas order, or null when none qualifies.
			foreach (var achievement in GetAchievementDatas())
			{
				if (CheckNewReleaceAchivement(achievement.no))
				{
					return achievement;
				}
			}
			return null;
		}

		/// <summary>
		/// 新実績を調査
		/// </summary>
		/// <returns>The new releaseover achivements.</returns>
		public List<AbstractAchievementData> GetNewReleaseAchievementList()
		{
			var resultList = new List<AbstractAchievementData>();
			foreach (var achievement in GetAchievementDatas())
			{
				if (CheckNewReleaceAchivement(achievement.no))
				{
					resultList.Add(achievement);
				}
			}
			return resultList;
		}

		/// <summary>
		/// 未解除済みの実績で条件を満たしている物があるか調査
		/// </summary>
		/// <returns></returns>
		public bool CheckNewReleaceAchivement(int no)
		{
			// A released number never counts as new, even if its condition still holds.
			if (IsReleaseAchievement(no))return false;
			return CheckReleaceAchivementCondition(no);
		}

		/// <summary>
		/// 解除済みの実績かチェック
		/// </summary>
		/// <param name="no"></param>
		/// <returns></returns>
		public virtual bool IsReleaseAchievement(int no)
		{
			return releaseAchievementList.Contains(no);
		}

		/// <summary>
		/// UnityGooglePlayの実績を読込む
		/// </summary>
		/// <param name="result"></param>
		void OnAchievementsLoadedGooglePlay(GooglePlayResult result)
		{
			GooglePlayManager.ActionAchievementsLoaded -= OnAchievementsLoadedGooglePlay;

			if (result.isSuccess)
			{
				SynchronizedUnlockAchievement();
			}
			else
			{
				Debug.Log("Achievments Loaded error: " + result.message);
			}
		}
		
		/// <summary>
		/// 同期
		/// </summary>
		void SynchronizedUnlockAchievement()
		{
			if(!GameCenterServiceManager.Instance.CanRequest) return;
			foreach (var achievement in GetAchievementDatas())
			{
				// Sends every released achievement, not only ones missed earlier.
				if (releaseAchievementList.Contains(achievement.no))
				{
					UnlockAchievement(achievement.GetAchievementId());
				}
			}
		}


		#region GoogleDynamic

		/// <summary>
		/// 実績を解除する。
		/// </summary>
		void UnlockAchievement(string achievementId)
		{
			if(!GameCenterServiceManager.Instance.CanRequest) return;
			GooglePlayManager.instance.UnlockAchievementById(achievementId);
		}
		

		#endregion
		

		/// <summary>
		/// 全実績をリセットします。デバッグ用です。
		/// </summary>
		public void ResetAchievements()
		{
			// Local data is cleared before the CanRequest check, so it is reset even when the
			// remote reset cannot run.
			DeleteReleaseAchievementList();
			releaseAchievementList.Clear();
			if(!GameCenterServiceManager.Instance.CanRequest) return;
			GooglePlayManager.instance.ResetAllAchievements();
		}
	}
}
