/*
 * Shuffles lists in place and returns the same list. Each element type uses one swap pass from the
 * last index down.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shuffler : MonoBehaviour {
	
	public List<bool> shuffleBool(List<bool> list){
		// Each step picks random in 0 to index - 1 (Random.Range excludes the int maximum, so %
		// index changes nothing) and swaps that entry into position index - 1. That position then
		// stays fixed for the rest of the pass.
		for (int index = list.Count, i = 0; index > 1; index--, i++) {
			int random = Random.Range(0, index) % index;
			bool value = list[random];
			list[random] = list[index - 1];
			list[index - 1] = value;
		}

		return list;
	}

	public List<int> shuffleInt(List<int> list){
		for (int index = list.Count, i = 0; index > 1; index--, i++) {
			int random = Random.Range(0, index) % index;
			int value = list[random];
			list[random] = list[index - 1];
			list[index - 1] = value;
		}

		return list;
	}

	public List<ObstacleType> shuffleObstacleType(List<ObstacleType> list){
		for (int index = list.Count, i = 0; index > 1; index--, i++) {
			int random = Random.Range(0, index) % index;
			ObstacleType value = list[random];
			list[random] = list[index - 1];
			list[index - 1] = value;
		}

		return list;
	}

	public List<LevelType> shuffleLevelType(List<LevelType> list){
		for (int index = list.Count, i = 0; index > 1; index--, i++) {
			int random = Random.Range(0, index) % index;
			LevelType value = list[random];
			list[random] = list[index - 1];
			list[index - 1] = value;
		}

		return list;
	}

	public List<ObstaclePattern> shuffleObstaclePattern(List<ObstaclePattern> list){
		for (int index = list.Count, i = 0; index > 1; index--, i++) {
			int random = Random.Range(0, index) % index;
			ObstaclePattern value = list[random];
			list[random] = list[index - 1];
			list[index - 1] = value;
		}

		return list;
	}

	//This was added to shuffle obstacle position in each rows. There won't be any duplicates.
	public List<GameObject> shuffleObstacleGO(List<GameObject> list){
		
		// Uses the same downward pass, but swaps only when both the picked entry and the entry at
		// index - 1 are inactive. If either one is active nothing moves, so active objects keep
		// their positions and only inactive ones trade places.
		for (int index = list.Count, i = 0; index > 1; i++) {
			int random = Random.Range(0, index) % index;
			GameObject value = list[random];
			if((value.activeSelf && list[index - 1].activeSelf) || (value.activeSelf && !list[index - 1].activeSelf) || (!value.activeSelf && list[index - 1].activeSelf)){
				list[random] = value;
				index--;
			}else{
				list[random] = list[index - 1];
				list[index - 1] = value;
				index--;
			}
		}
		
		return list;
	}
}
