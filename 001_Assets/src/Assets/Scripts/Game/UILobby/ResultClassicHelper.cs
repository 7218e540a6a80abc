/*
 * Merges reward entries that share an id into one entry holding the summed value, so result
 * screens can concatenate rewards from several sources and still show each id once.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using static zenvodor.protocol.ss2c;
public class ResultClassicHelper
{
	public static List<RewardElemInfo> dealList(List<RewardElemInfo> list)
	{
		// Null or empty input is returned as the same reference.
		if (list == null || list.Count < 1)
		{
			return list;
		}
		List<RewardElemInfo> list2 = new List<RewardElemInfo>();
		Dictionary<uint, RewardElemInfo> dictionary = new Dictionary<uint, RewardElemInfo>();
		RewardElemInfo existing;
		foreach (RewardElemInfo current in list)
		{
			if (current != null)
			{
				if (dictionary.TryGetValue(current.id, out existing))
				{
					existing.value += current.value;
					dictionary[current.id] = existing;
				}
				else
				{
					dictionary.Add(current.id, current);
				}
			}
		}
		foreach (RewardElemInfo current2 in dictionary.Values)
		{
			list2.Add(current2);
		}
		return list2;
	}
}
