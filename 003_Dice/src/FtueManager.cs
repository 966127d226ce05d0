/*
 * Decides which first-time lesson to show on each screen and remembers which ones the player has
 * finished. Start waits until services and authentication are ready, then loads cached completions
 * and lessons from local storage, then fetches lessons from the network and fetches them again
 * every 3600 seconds. Each lesson list is grouped by screen trigger and sorted by Priority, and
 * GetFtueLesson returns the first one the player qualifies for. CheckFtue runs that lookup in a
 * coroutine and pushes the lesson's view once the lesson view is no longer showing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Dice.Client;
using Dice.Client.Modules.Networking;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

[RegisteredSingleton]
public class FtueManager : PropertyNotifyingMonoBehaviour
{
	/// <summary>
	/// Ids of finished lessons. The whole set is replaced when a cached set loads, and the full set
	/// is saved again each time a new id is added.
	/// </summary>
	private HashSet<string> _completedLessons = new HashSet<string>();

	/// <summary>
	/// Rebuilt from scratch on every lessons response. Each list is in ascending Priority order, so
	/// a lower Priority value is offered first.
	/// </summary>
	private Dictionary<ScreenTrigger, List<FtueLessonModel>> _lessonsByScreen = new Dictionary<ScreenTrigger, List<FtueLessonModel>>();

	private int _daysSinceInstall;

	private const float refreshLessonsPeriodSeconds = 3600f;

	/// <summary>
	/// Set by SetAllComplete and never cleared, so lessons that arrive in later refreshes are also
	/// marked complete instead of being shown.
	/// </summary>
	private bool _forceAllComplete;

	private string CachedLessonsFilename
	{
		get
		{
			return Path.Combine(IOUtility.PersistentDataPath, "FtueLessons-v3.dat");
		}
	}

	private string CachedCompletedLessonssFilename
	{
		get
		{
			return Path.Combine(IOUtility.PersistentDataPath, "CompletedFtueLessons-v4.dat");
		}
	}

	private void Awake()
	{
		CommonServiceFactory.Register(this);
		string text = "FirstFtueRunDate";
		string text2 = PlayerPrefs.GetString(text, string.Empty);
		if (!string.IsNullOrEmpty(text2))
		{
			// RoundtripKind reads back the "o" text written below and keeps its DateTimeKind.
			DateTime dt = DateTime.Parse(text2, null, DateTimeStyles.RoundtripKind);
			_daysSinceInstall = (NetworkService.ApproximateServerTime - dt).Days;
		}
		else
		{
			// The stored time is written only on the first launch, so later launches count days from
			// it. Days truncates, so 47 hours gives 1, and with no stored value the count stays 0.
			PlayerPrefs.SetString(text, NetworkService.ApproximateServerTime.ToString("o"));
		}
	}

	private IEnumerator Start()
	{
		AuthenticationManager authManager = CommonServiceFactory.GetService<AuthenticationManager>();
		// Polled every frame. Nothing is loaded until both conditions hold. The first network
		// fetch comes from LoadCachedLessons, so this loop's first refresh runs a full period
		// later.
		yield return new WaitWhile(() => !AppConfig.IsTorneVikServicesInitialized || !authManager.IsReadyToPlay);
		LoadCachedLessons();
		while (true)
		{
			yield return new WaitForSeconds(refreshLessonsPeriodSeconds);
			UpdateLessons();
		}
	}

	/// <summary>
	/// Only lessons that are already loaded are completed here. The flag covers lessons that arrive
	/// later.
	/// </summary>
	public void SetAllComplete()
	{
		foreach (KeyValuePair<ScreenTrigger, List<FtueLessonModel>> item in _lessonsByScreen)
		{
			foreach (FtueLessonModel item2 in item.Value)
			{
				CompleteLesson(item2);
			}
		}
		_forceAllComplete = true;
	}

	public bool Enabled
	{
		get
		{
			ConfigManager service = CommonServiceFactory.GetService<ConfigManager>();
			return service.IsFtueEnabled;
		}
	}

	public void CheckFtue(ScreenTrigger trigger, bool shouldBypassLessonComplete = false)
	{
		if (Enabled)
		{
			StartCoroutine(RunCheckFtue(trigger, shouldBypassLessonComplete));
		}
	}

	private IEnumerator RunCheckFtue(ScreenTrigger trigger, bool shouldBypassLessonComplete = false)
	{
		// The lesson is chosen when the call is made, before the wait below, so its completion
		// state is not checked again afterwards.
		FtueLessonModel lesson = GetFtueLesson(trigger, shouldBypassLessonComplete);
		if (lesson != null)
		{
			FtueMenuViewModel ftueView = CommonServiceFactory.GetService<Views>().FtueView;
			// A missing or destroyed view makes this false, and the lesson is then dropped.
			if ((bool)ftueView)
			{
				// Waits until any lesson view that is showing is closed, so its lesson is not
				// swapped out while visible.
				yield return new WaitWhile(() => ftueView.gameObject.activeInHierarchy);
				ftueView.Lesson = lesson;
				CommonServiceFactory.GetService<RootViewStack>().Push(ftueView);
			}
		}
	}

	public void CompleteLesson(FtueLessonModel lesson)
	{
		// Adding an id that is already in the set does nothing and does not trigger a save.
		if (!_completedLessons.Contains(lesson.Id))
		{
			_completedLessons.Add(lesson.Id);
			LocalStorage.SaveObjectAsync(CachedCompletedLessonssFilename, _completedLessons);
		}
	}

	public bool IsLessonComplete(FtueLessonModel lesson)
	{
		// Lessons seen on a migrated account count as complete without being added to the set.
		return _completedLessons.Contains(lesson.Id) || NativeMigrator.HasMigratedAccountSeenFtueLessonId(lesson.Id);
	}

	public FtueLessonModel GetFtueLesson(ScreenTrigger screenTrigger, bool shouldBypassLessonComplete = false)
	{
		FtueLessonModel result = null;
		List<FtueLessonModel> value = null;
		AwardsManager service = CommonServiceFactory.GetService<AwardsManager>();
		int level = service.Level;
		if (_lessonsByScreen.TryGetValue(screenTrigger, out value))
		{
			for (int i = 0; i < value.Count; i++)
			{
				FtueLessonModel ftueLessonModel = value[i];
				// For example, with 3 days since install, a lesson with MaxDaysSinceInstall 2 is
				// skipped and one with 3 is eligible. The first eligible lesson in Priority order
				// is the only candidate.
				if ((!IsLessonComplete(ftueLessonModel) || shouldBypassLessonComplete) && ftueLessonModel.MinPlayerLevel <= level && ftueLessonModel.MaxDaysSinceInstall >= _daysSinceInstall)
				{
					if (_forceAllComplete)
					{
						// In forced mode the eligible lesson is marked complete and null is
						// returned. Each call therefore completes at most one lesson.
						CompleteLesson(ftueLessonModel);
						break;
					}
					result = value[i];
					break;
				}
			}
		}
		return result;
	}

	private void HandleLessonsResponse(FtueLessonsResponse data)
	{
		// Lessons missing from the new response are dropped rather than kept.
		_lessonsByScreen.Clear();
		foreach (FtueLessonModel item in data.Lessons.NullSafeEnumerable())
		{
			List<FtueLessonModel> value = null;
			if (!_lessonsByScreen.TryGetValue(item.ScreenTrigger, out value))
			{
				value = new List<FtueLessonModel>();
				_lessonsByScreen[item.ScreenTrigger] = value;
			}
			value.Add(item);
		}
		foreach (List<FtueLessonModel> value2 in _lessonsByScreen.Values)
		{
			// List.Sort is not stable, so lessons with equal Priority may come out in any order.
			value2.Sort((FtueLessonModel a, FtueLessonModel b) => a.Priority.CompareTo(b.Priority));
		}
	}

	private void LoadCachedLessons()
	{
		LocalStorage.GetObjectAsync<HashSet<string>>(CachedCompletedLessonssFilename, delegate(HashSet<string> cachedCompletions)
		{
			if (cachedCompletions != null)
			{
				_completedLessons = cachedCompletions;
				RaisePropertyChanged("CompletedLessons");
			}
		});
		LocalStorage.GetObjectAsync<FtueLessonsResponse>(CachedLessonsFilename, delegate(FtueLessonsResponse cachedLessons)
		{
			if (cachedLessons != null)
			{
				HandleLessonsResponse(cachedLessons);
			}
			// Runs whether or not a cache was found, so the first network fetch always follows the
			// cache read.
			UpdateLessons();
		});
	}

	public void UpdateLessons()
	{
		NetworkRequest request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetFtueLessons(delegate(Response<FtueLessonsResponse> response)
		{
			if (response != null)
			{
				if (response.Error != null)
				{
					// On error the current lessons and the saved file are left as they are.
					Debug.LogError("Failed to get lessons for user: " + response.Error);
				}
				else
				{
					HandleLessonsResponse(response.Data);
					LocalStorage.SaveObjectAsync(CachedLessonsFilename, response.Data);
				}
			}
			// Raised in every case, including a null response or an error.
			RaisePropertyChanged("Lessons");
		});
		NetworkService.QueueNetworkRequest(request);
	}
}
