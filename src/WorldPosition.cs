/*
 * Lays out and recycles two kinds of ground along z: the level's strips with their lengths
 * (_platformAssetList and _platformLength, kept in step) and the base platforms, spaced 1584
 * apart. Call Initialize first, then SetPlatformList and CreatPlatform, then SetPlatformAssetList
 * and CreateWorld. MoveWorld, run each frame, moves the rearmost piece to the front once the
 * player has passed it, by taking the head of a list and appending it to the end. It also raises
 * _levelFinished during a level transition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WorldPosition : MonoBehaviour
{
    public bool _levelFinished = false;

    private List<GameObject> _platformAssetList;
    private List<float> _platformLength;
    private List<GameObject> _platformList;
    private GameObject _player;
    private int _firstIndex;
    private int _lastIndex;
    private float _lenghtOfPlatform;
    private float _pLength;
    private Vector3 _startPos;
    private Vector3 _nextPos;
    private Vector3 _startPlatformPos;
    private Vector3 _nextPlatformPos;
    private Vector3 _platformPos;
    private Vector3 _assetPos;
    private int _count;


    public void Initialize()
    {
        _platformAssetList = new List<GameObject>();
        _platformLength = new List<float>();
        _levelFinished = false;

        _firstIndex = 0;
        _count = 0;

        _platformPos = new Vector3(0, 0, 0);
        _assetPos = new Vector3(0, 0, 0);
    }

    public void SetPlatformAssetList(List<GameObject> platformAssetList, List<float> platformLength)
    {
        // These are the same list instances WorldGenerator owns, and they are rotated in place
        // here.
        _platformAssetList = platformAssetList;
        _platformLength = platformLength;
    }

    public void SetPlatformList(List<GameObject> platformList)
    {
        _platformList = platformList;
    }

    public void SetPlayer(GameObject player)
    {
        _player = player;
    }

    /// <summary>
    /// Places each base platform 1584 beyond the previous one, starting at z = 0. With two
    /// platforms they end up at z 0 and 1584.
    /// </summary>
    public void CreatPlatform()
    {
        _nextPlatformPos = new Vector3(0, 0, 0);
        _startPlatformPos = new Vector3(0, 0, 0);
        SetPlatfromPosition();
        for (int i = 0; i < _platformList.Count; i++)
        {
            _pLength = 1584; // Match to terrain bounds size ; 1584 is for new platform
            _startPlatformPos.z = _pLength;
            RecyclePlatfrom();
        }
    }

    /// <summary>
    /// _firstIndex stays 0, so each pass places the current head and rotates it to the back. For
    /// three forest strips of 1440 each, the strips land at z 500, 1940 and 3380. At least two
    /// strips are needed, because SetWorldPosition reads the last two lengths.
    /// </summary>
    public void CreateWorld()
    {
        _lastIndex = _platformAssetList.Count - 1;

        _nextPos = new Vector3(0, 0, 500);
        _startPos = new Vector3(0, 0, _lenghtOfPlatform);
        SetWorldPosition();

        for (int i = 0; i < _platformAssetList.Count; i++)
        {
            _lenghtOfPlatform = _platformLength[_firstIndex];
            _startPos.z = _lenghtOfPlatform;
            RecycleWorld();
        }
    }

    /// <summary>
    /// _count goes up with each placement and wraps back to zero once it equals the number of base
    /// platforms.
    /// </summary>
    private void RecycleWorld()
    {
        _count++;

        Vector3 rPosition = _nextPos;

        GameObject RFirst = _platformAssetList[_firstIndex];
        RFirst.transform.position = rPosition;
        RFirst.SetActive(true);
        _platformAssetList.Remove(RFirst);
        _platformAssetList.Add(RFirst);

        float RFLength = _platformLength[_firstIndex];    

        // List.Remove drops the first entry equal to the value. With _firstIndex at 0 that entry
        // is the head itself, so both lists rotate in step.
        _platformLength.Remove(RFLength);
        _platformLength.Add(RFLength);

        _nextPos = _nextPos + _startPos;

        if (_count == _platformList.Count)
        {
            _count = 0;
        }
    }

    private void RecyclePlatfrom()
    {
        Vector3 rPlatformPosition = _nextPlatformPos;
        GameObject RFirstP = _platformList[0];
        RFirstP.transform.position = rPlatformPosition;


        _platformList.Remove(RFirstP);
        _platformList.Add(RFirstP);

        _nextPlatformPos = _nextPlatformPos + _startPlatformPos;
    }

    /// <summary>
    /// Using the forest example, strips sit at 500, 1940 and 3380. Once the player passes 1940 +
    /// 1440 = 3380, the head moves to 3380 + 1440 = 4820.
    /// </summary>
    public void MoveWorld(GameObject _player)
    {
        float curLength = _platformLength[_firstIndex];
        if (_player.transform.position.z > _platformAssetList[_firstIndex+1].transform.position.z + curLength)
        {
            _assetPos.Set(0, 0, _platformAssetList[_lastIndex].transform.position.z + _platformLength[_lastIndex]);
            _nextPos = _assetPos;

            RecycleWorld();
        }

        // Once the player is 1500 past the head base platform, it moves 1584 beyond the last one.
        // With platforms at 0 and 1584, it moves to 3168.
        if (_player.transform.position.z > _platformList[_firstIndex].transform.position.z + 1500)  // Match before Recycle 
        {

            _platformPos.Set(0, 0, _platformList[_platformList.Count - 1].transform.position.z + 1584); // match to new platform bounds of 1584
            _nextPlatformPos = _platformPos;

            RecyclePlatfrom();
        }

        if (LevelTransitionState.changeLevel)
        {
            // This reads the third entry, so at least three strips are needed. Nothing shown here
            // resets the flag except Initialize.
            if (_platformAssetList[_firstIndex + 2].transform.position.z > _player.transform.position.z)
            {
                _levelFinished = true;
            }
        }
    }

    /// <summary>
    /// Adds half of each of the last two lengths, rounded to two decimals. Two 1440 strips give 720
    /// + 720 = 1440.
    /// </summary>
    private void SetWorldPosition()
    {        
        float last5pBL = _platformLength[_lastIndex];
        float lastS5pBL = _platformLength[_lastIndex-1];
        float lastSecDBL = (float) Math.Round((lastS5pBL / 2), 2);
        float last5DBL = (float) Math.Round((last5pBL / 2), 2);


        _lenghtOfPlatform = lastSecDBL + Mathf.Abs(last5DBL);
    }


    /// <summary>
    /// Half of 1584 twice gives 792 + 792 = 1584.
    /// </summary>
    private void SetPlatfromPosition()
    {  
        float pLength = 1584; // match Platform length newly created 
        float pLengthS = 1584;
        float lastPlength = (float) Math.Round((pLengthS / 2), 2);
        float lsatPlengthS = (float) Math.Round((pLength / 2), 2);


        _pLength = lastPlength + Mathf.Abs(lsatPlengthS);
    }

}
