using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One unfinished game of a picture at a piece count and rotation.
/// </summary>
[Serializable]
public class GamePlayRecordInfo
{
    public int id;
    public PIECE_CNT cnt;
    public bool rotate;
}

[Serializable]
public class GameRecordData
{
    public List<GamePlayRecordInfo> data = new List<GamePlayRecordInfo>();
    public List<int> passed = new List<int>();
}

/// <summary>
/// Play records, saved as JSON under PrefsDef.GAME_RECORD: the unfinished games (the latest last)
/// and the pictures passed (in the order they were passed).
/// </summary>
public class RecordModel
{
    static readonly RecordModel _inst = new RecordModel();
    GameRecordData _data = new GameRecordData();

    public static RecordModel inst
    {
        get { return _inst; }
    }

    public void InitRecord()
    {
        string json = PlayerPrefs.GetString(PrefsDef.GAME_RECORD, string.Empty);
        _data = string.IsNullOrEmpty(json) ? new GameRecordData() : JsonUtility.FromJson<GameRecordData>(json);
    }

    public List<int> LstPassedPicture
    {
        get { return _data.passed; }
    }

    /// <summary>
    /// Passed pictures, the latest first.
    /// </summary>
    public List<int> FetchPassList()
    {
        List<int> lst = new List<int>(_data.passed);
        lst.Reverse();
        return lst;
    }

    /// <summary>
    /// Drops passed pictures; with keepContinue a passed picture that is being played again stays.
    /// </summary>
    public List<int> FilterMyPictruePlayed(List<int> lst, bool keepContinue = true)
    {
        return lst.FindAll((int id) => !_data.passed.Contains(id) || (keepContinue && CanContinue(id)));
    }

    public bool CanContinue(int id)
    {
        return _data.data.Exists((GamePlayRecordInfo r) => r.id == id);
    }

    public GamePlayRecordInfo FetchLastRecordInfo(int id)
    {
        return _data.data.FindLast((GamePlayRecordInfo r) => r.id == id);
    }

    public GamePlayRecordInfo FetchRecordInfo(int id, PIECE_CNT cnt, bool rotate)
    {
        return _data.data.Find((GamePlayRecordInfo r) => r.id == id && r.cnt == cnt && r.rotate == rotate);
    }

    /// <summary>
    /// A join makes (or moves) the game's record the picture's latest, so it can be continued.
    /// </summary>
    public void OnJoinGame(int id, PIECE_CNT cnt, bool rotate)
    {
        GamePlayRecordInfo item = FetchRecordInfo(id, cnt, rotate);
        if (item != null)
            _data.data.Remove(item);
        else
            item = new GamePlayRecordInfo() { id = id, cnt = cnt, rotate = rotate };
        _data.data.Add(item);
        PlayerPrefs.SetString(PrefsDef.GAME_RECORD, JsonUtility.ToJson(_data));
    }
}
