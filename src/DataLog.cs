/*
 * Exposes createLogSet, which receives a list of strings and a token.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class DataLog {
	
	public DataLog() {
		
	}
	
	//pass a stringified data set
	public void createLogSet(List<string> dataSet, string token)
	{
		
	}
}
