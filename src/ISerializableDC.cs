using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Convertion of certain Serializable Data Container objects to and from Dictionary
/// </summary>
public interface ISerializableDC  {
    void FromDictionary(Dictionary<string,object> dict);
    Dictionary<string,object> ToDictionary();
}
