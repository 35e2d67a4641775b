using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// One achievement's template from Resources/cfg/AchieveTemplate (a JSON list): the count that
/// completes it, the point award range (iMaxPoint 0 means exactly iPoint) and its ACH_TYPE.
/// </summary>
public class AchieveTemplateData
{
    public uint id;
    public int iType;
    public int iCheckCnt;
    public int iPoint;
    public int iMaxPoint;

    private static Dictionary<uint, AchieveTemplateData> _dicData;

    public static AchieveTemplateData GetData(uint id)
    {
        if (_dicData == null)
            Load();
        AchieveTemplateData data;
        return _dicData.TryGetValue(id, out data) ? data : null;
    }

    private static void Load()
    {
        _dicData = new Dictionary<uint, AchieveTemplateData>();
        TextAsset ta = Resources.Load<TextAsset>("cfg/AchieveTemplate");
        if (ta == null)
        {
            Debug.LogWarning("un find achieve template @cfg/AchieveTemplate");
            return;
        }
        foreach (AchieveTemplateData data in JsonMapper.ToObject<AchieveTemplateData[]>(ta.text))
            _dicData.Add(data.id, data);
    }
}
