/*
 * Stores simple values under string keys in a lazily created map and reads them back with type
 * conversion. Save keeps int, long, string, float, bool and DateTime values as they are, stores
 * enums as their int value, and logs a warning and skips any other type. Get converts a value
 * taken from a dictionary to the requested type. Subclasses override FromDictionary and
 * ToDictionary, and the base ToDictionary returns the map itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BasicSerializableDC : ISerializableDC
{
	private Dictionary<string, object> _dataMap;

	protected Dictionary<string, object> dataMap
	{
		get
		{
			// The map is created on first use, so Save and ToDictionary never see null.
			if(_dataMap == null)
			{
				_dataMap = new Dictionary<string, object>();
			}

			return _dataMap;
		}
	}

	/// <summary>
	/// Reads from the dictionary passed in, not from dataMap, and returns defaultReturn when the
	/// key is missing. Values go through Convert, so a stored 2.6f read as int gives 3. Types
	/// without a branch are cast directly, and that cast throws if the stored value has another
	/// type.
	/// </summary>
	public T Get<T>(Dictionary<string, object> data, string key, T defaultReturn)
	{
		// Check if we have that key
		if(data.ContainsKey(key))
		{
			Type type = typeof(T);

			// Enums are read back through Convert.ToInt32, which matches Save storing them as int.
			if(type.IsEnum || type == typeof(int))			 return (T)(object)Convert.ToInt32(data[key]);
			else if(type == typeof(float)) 					 return (T)(object)Convert.ToSingle(data[key]);
			else if(type == typeof(bool)) 	 				 return (T)(object)Convert.ToBoolean(data[key]);
			else if(type == typeof(string)) 				 return (T)(object)Convert.ToString(data[key]);
			else if(type == typeof(DateTime))				 return (T)(object)Convert.ToDateTime(data[key]);
			else if(type == typeof(long))					 return (T)(object)Convert.ToInt64(data[key]);
			else 											 return (T)data[key];
		}

		return defaultReturn;
	}

	public void Save<T>(string key, T data)
	{
		Type t = typeof(T);

		if(t == typeof(int) || t == typeof(Int64) || t== typeof(string) || t == typeof(float) || t == typeof(bool) || t == typeof(DateTime))
		{
			// Removing the key first makes Save overwrite an existing entry instead of throwing on
			// a duplicate key.
			if(dataMap.ContainsKey(key)) dataMap.Remove(key);
			dataMap.Add(key, data);
		}
		else if(t.IsEnum)
		{
			if(dataMap.ContainsKey(key)) dataMap.Remove(key);
			dataMap.Add(key, Convert.ToInt32(data));
		}
		else
		{
			Debug.LogWarning("[BasicSerializableDC.Save()] Type: " + t.ToString() + " can't be serialized");
		}
	}

	public virtual void FromDictionary(Dictionary<string,object> dict)
	{
	}

	/// <summary>
	/// Returns the live map rather than a copy, so changes the caller makes show up in later saves
	/// and the other way round.
	/// </summary>
	public virtual Dictionary<string,object> ToDictionary()
	{
		return dataMap;
	}
}
