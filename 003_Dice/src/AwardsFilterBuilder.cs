/*
 * Filters achievements from an AchievementGetResponse by optional criteria set through chained
 * setters, each of which returns the builder. The response overload flattens the nested
 * scope-then-type dictionary into one list, narrowing by scope and type while flattening when
 * those are set. It then hands that list to the list overload, which checks every criterion on
 * each entry. A criterion left unset matches everything, so setters can be called in any order
 * before Filter.
 */
using System.Collections.Generic;
using System;
using TorneVik.Common;
using Dice.Client.Modules.Achievements;

public class AwardsFilterBuilder {

	public AwardsFilterBuilder ()
	{
	}

	/// <summary>
	/// Each criterion stays null until its setter runs, and null means the property is not checked.
	/// </summary>
	AchievementType? _type;
	AchievementScope? _scope;
	AchievementStatus? _status;
	AchievementTrackingMethod? _trackingMethod;
	AchievementWithProgress _achievement;
	string _metricWithoutPrefix;
	AchievementGroup? _achievementGroup;

	public AwardsFilterBuilder SetType (AchievementType type)
	{
		_type = type;
		return this;
	}
	public AwardsFilterBuilder SetScope (AchievementScope scope)
	{
		_scope = scope;
		return this;
	}
	
	public AwardsFilterBuilder SetStatus (AchievementStatus? status)
	{
		_status = status;
		return this;
	}
	
	public AwardsFilterBuilder SetTrackingMethod (AchievementTrackingMethod trackingMethod)
	{
		_trackingMethod = trackingMethod;
		return this;
	}
	public AwardsFilterBuilder SetMetricWithoutPrefix (string metricWithoutPrefix)
	{
		_metricWithoutPrefix = metricWithoutPrefix;
		return this;
	}

	public AwardsFilterBuilder SetAchievement (AchievementWithProgress achievement)
	{
		_achievement = achievement;
		return this;
	}

	public AwardsFilterBuilder SetAchievementGroup (AchievementGroup achievementGroup)
	{
		_achievementGroup = achievementGroup;
		return this;
	}

	public List<AchievementWithProgress> Filter (AchievementGetResponse responseDto)
	{
		var orderedList = new List<AchievementWithProgress>();
		// A null response or an empty achievements map gives an empty list, never null.
		if (null == responseDto || responseDto.Achievements.IsNullOrEmpty ()) {
			return orderedList;
		}
		
		Dictionary<AchievementScope, Dictionary<AchievementType, List<AchievementWithProgress>>> achievements1 = new Dictionary<AchievementScope, Dictionary<AchievementType, List<AchievementWithProgress>>> ();
		// With a scope set, only that scope's inner map is kept; if the scope is absent or maps to
		// null, achievements1 stays empty and the result is empty.
		if (_scope.HasValue) {
			Dictionary<AchievementType, List<AchievementWithProgress>> aByType1 = null;
			if (responseDto.Achievements.TryGetValue (_scope.Value, out aByType1) && null != aByType1) {
				achievements1.Add (_scope.Value, aByType1);
			}
		} else {
			// Without a scope the response's own map is used as is; it is only read below.
			achievements1 = responseDto.Achievements;
		}
		
		List<AchievementWithProgress> filterInput = new List<AchievementWithProgress>();
		
		if (_type.HasValue) {
			foreach (Dictionary<AchievementType, List<AchievementWithProgress>> aByType2 in achievements1.Values.NullSafeEnumerable()) {
				if (null != aByType2 && aByType2.ContainsKey (_type.Value)) 
				{
					List<AchievementWithProgress> withProgresses = null;
					if (aByType2.TryGetValue(_type.Value, out withProgresses) && null != withProgresses)
					{
						filterInput.AddRange(withProgresses);
					}
				}
			}
		} else {
			foreach (Dictionary<AchievementType, List<AchievementWithProgress>> aByType2 in achievements1.Values.NullSafeEnumerable()) {
				if (null == aByType2) {
					continue;
				}
				foreach (List<AchievementWithProgress> achievements2 in aByType2.Values.NullSafeEnumerable()) {
					if (null != achievements2)
					{
						filterInput.AddRange (achievements2);
					}
				}
			}
		}
		// The list overload checks type and scope again, so entries gathered here pass those
		// checks.
		return Filter (filterInput);
	}

	/// <summary>
	/// Can be called on its own with any list; every criterion is checked per entry, and the entry
	/// is added only if none rejects it.
	/// </summary>
	public List<AchievementWithProgress> Filter (List<AchievementWithProgress> input)
	{
		var outputList = new List<AchievementWithProgress>();
		foreach (AchievementWithProgress aWithProgress in input) {

			// Checks to see if the achievement has metadata
			// Because JsonConvert will create an object but with null values
			AchievementGroupMetadata metadata = null;
			// An empty Metadata string leaves metadata null.
			if (!string.IsNullOrEmpty(aWithProgress.Metadata))
			{
				// If it has metadata, it's an unlockable and not an achievement
				metadata = aWithProgress.GetAchievementGroupMetaData();
			}

			if (_status.HasValue && aWithProgress.Status != _status.GetValueOrDefault()) {
				continue;
			}

			if (_trackingMethod.HasValue && aWithProgress.TrackingMethod != _trackingMethod.GetValueOrDefault()) {
				continue;
			}


			// Metrics match on their last dot-separated segment, so a filter of "wins" accepts the
			// metric "daily.wins".
			if (null == _metricWithoutPrefix || _metricWithoutPrefix == this.GetMetricWithoutPrefix (aWithProgress.Metric)) 
			{
				if (_type.HasValue && aWithProgress.Type != _type.GetValueOrDefault ()) {
					continue;
				}
				if (_scope.HasValue && aWithProgress.Scope != _scope.GetValueOrDefault ()) {
					continue;
				}
				// The achievement is compared with ==, which is reference equality unless the type
				// overloads it. In the group check below, entries whose metadata is null are kept
				// whatever group is set.
				if (null == _achievement || aWithProgress == _achievement)
				{
					// If the filter is an unlockable, only add it if the metadata's AchievementGroup matches
					if (_achievementGroup.HasValue && metadata != null && !metadata.AchievementGroup.Equals(_achievementGroup))
					{
						continue;
					}
					outputList.Add (aWithProgress);
				}
			}
		}
		return outputList;
	}
	public string GetMetricWithoutPrefix (string metric)
	{
		if (string.IsNullOrEmpty (metric)) {
			return metric;
		}
		// RemoveEmptyEntries drops blank segments, so "a..b." yields "b", and "..." yields no
		// segments, which returns the metric unchanged.
		var split = metric.Split (new string[] { "." },
                                 StringSplitOptions.RemoveEmptyEntries);
		return split.Length > 0 ? split [split.Length - 1] : metric;
	}

}
