/*
 * Keeps entries that pair an id with a time in a plain array, where null means empty. It offers
 * lookup by id, merging, removal by id or by time, and a diff against another array. Every add
 * checks GetIndex first, so an id already held is never added twice and keeps its stored time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine.Advertisements;

[Serializable]
public class IdDataList
{
	IdData[]      list;

	public IdDataList() {}
	
	/// <summary>
	/// Linear scan that returns the first matching position, or -1 when the id is absent or nothing
	/// is held.
	/// </summary>
	public int GetIndex (int id)
	{
		if (list != null) 
		{
			for (int i = 0; i < list.Length; i++)
			{
				if (list [i].id == id) 
				{
					return i;
				}
			}
		}
		return -1;
	}
	public float GetTime (int id)
	{
		int i = GetIndex (id);
		if (i >= 0) 
		{
			return list [i].time;
		}
		return -1;
	}
	
	public void Add (IdData[] idds)
	{
		if (idds != null)
		{
			if (list == null) 
			{
				// Adopts the caller's array itself rather than a copy, and any ids repeated inside
				// it are kept.
				list = idds;
			}
			else
			{
				// keep old
				ArrayList newEntries = new ArrayList ();
				foreach (IdData idd in idds)
				{
					// Only the current list is checked, so ids repeated inside idds all pass and
					// are appended together.
					if (GetIndex (idd.id) < 0) 
					{
						newEntries.Add (idd);
					}
				}
				if (newEntries.Count > 0)
				{
					IdData[] l = new IdData[list.Length + newEntries.Count];
					list.CopyTo (l, 0);
					for (int i = 0; i < newEntries.Count; i++)
					{
						l [i + list.Length] = (IdData)newEntries [i];
					}
					list = l;
				}
			}
		}
	}
	public void Add (int id, float time)
	{
		IdData idd = new IdData ();
		idd.id = id;
		idd.time = time;
		if (list == null) 
		{
			list = new IdData[1]{ idd };
		}
		else
		{
			int index = GetIndex (id);
			// An id already held is left as it is, so calling this again cannot update its time.
			if (index < 0)
			{
				IdData[] l = new IdData[ list.Length + 1 ];
				list.CopyTo (l, 0);
				l [l.Length - 1] = idd;
				list = l;
			}
		}
	}
	public void RemoveAtTime (float time)
	{
		if (list == null) 
		{
			return;
		}
		ArrayList kept = new ArrayList ();
		
		foreach (IdData idd in list)
		{
			// Keeps entries at or after the given time: with times 1, 5 and 9 and time 5, the
			// entries at 5 and 9 remain.
			if (idd.time >= time) 
			{
				kept.Add (idd);
			}
		}
		if (kept.Count > 0)
		{
			list = new IdData[kept.Count];
			for (int i = 0; i < kept.Count; i++) 
			{
				list [i] = (IdData)kept [i];
			}
		}
		else
		{
			list = null;
		}
	}
	public void Remove (int id)
	{
		int index = GetIndex (id);
		if (index >= 0) 
		{
			if (list.Length > 1)
			{
				IdData[] l = new IdData[ list.Length - 1 ];
				// Copies into one slot fewer and skips index: with three entries and index 1, the
				// result holds entries 0 and 2.
				for (int i = 0; i < list.Length - 1; i++) 
				{
					if (i < index)
					{
						l[i] = list[i];
					}
					if (i >= index)
					{
						l[ i ] = list[ i + 1 ];
					}
				}
				list = l;
			}
			else 
			{
				list = null;
			}
		}
	}
	public void Remove (IdData[] idds)
	{
		if (idds != null) 
		{
			foreach (IdData idd in idds)
			{
				Remove (idd.id);
			}
		}
	}
	public void Clear()
	{
		list = null;
	}
	public IdData[] Compare (IdData[] idds)
	{
		if (list == null) 
		{
			// With nothing held, the given array itself is returned as all new.
			return idds;
		}
		
		IdData[] newEntries = null;
		if (idds != null) 
		{
			ArrayList arr = new ArrayList ();
			foreach (IdData idd in idds) 
			{
				if (GetIndex (idd.id) < 0) 
				{
					arr.Add(idd);
				}

			}
			if (arr.Count > 0)
			{
				newEntries = new IdData[arr.Count];
				for (int i = 0; i < arr.Count; i++)
				{
					newEntries[i] = (IdData)arr[i];
				}
			}
		}
		return newEntries;
	}
	public IdData[] GetList ()
	{
		return list;
	}
	public int Count ()
	{
		if (list != null)
		{
			return list.Length;
		}
		return 0;
	}
}
