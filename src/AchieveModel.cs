/*
 * Singleton model that keeps the player's accepted achievements keyed by id, together with an
 * achievement point balance and a lottery round. InitAchieve loads all three from saved data, and
 * GenerateAchieveData serializes the dictionary back to JSON. An achievement moves through
 * AcceptAchieve, which creates it as ACCEPTED, then AddCheckCnt, which marks it COMPLETE once its
 * counter reaches the template threshold, then AwardAchieve, which grants random or fixed points.
 * Every state change is announced through SendEvent so views can refresh.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public sealed class AchieveModel : ModelBase
{

    #region 单例
    static readonly AchieveModel _inst;
    public Dictionary<uint, Achieve> dicAchieve;

    static AchieveModel()
    {
        _inst = new AchieveModel();
    }

    AchieveModel()
    {
        achievePoint = 0;
        dicAchieve = new Dictionary<uint, Achieve>();
    }

    public static AchieveModel inst { get { return _inst; } }
    #endregion

    public int achievePoint { get; private set; }

    public int lotteryRound { get; private set; }

    public void InitAchieve(string json, int point, int round)
    {
        // Replaces the whole dictionary and sets point and round directly, so no change events are
        // sent during initialization.
        dicAchieve = JsonUtlis.JsonToDic<uint, Achieve>(json);
        achievePoint = point;
        lotteryRound = round;
    }

    public string GenerateAchieveData()
    {
        return JsonUtlis.DicToJson(dicAchieve);
    }

    public Achieve GetAchieve(uint id)
    {
        if (dicAchieve.ContainsKey(id))
        {
            return dicAchieve[id];
        }
        return null;
    }

    public List<Achieve> GetAchieveList()
    {
        return dicAchieve.Values.ToList();
    }

    public void AddAchievePoint(int point)
    {
        achievePoint += point;
        SendEvent(AchieveEvent.ACHIEVE_POINT_CHANGE);
    }

    public bool UseAchievePoint(int point)
    {
        // An insufficient balance returns false and leaves the points untouched; on success the
        // new balance is announced.
        if (achievePoint < point)
        {
            return false;
        }
        achievePoint -= point;
        SendEvent(AchieveEvent.ACHIEVE_POINT_CHANGE);
        return true;
    }

    public void SetLottryRound(int round)
    {
        // Skips the update event when the round has not changed.
        if (lotteryRound == round) return;

        this.lotteryRound = round;
        SendEvent(AchieveEvent.ACHIEVE_LOTTERY_UPDATE);
    }

    public void AcceptAchieve(uint id, bool init = false)
    {
        // Re-accepting an existing id discards the old entry, so its checkCnt, state and
        // acceptTime all start over; passing init as true suppresses the event.
        if (dicAchieve.ContainsKey(id))
        {
            dicAchieve.Remove(id);
        }
        dicAchieve.Add(id, new Achieve() { id = id, state = ACH_STATE.ACCEPTED, acceptTime = TimeTool.GetUtcSecond() });
        if (!init)
        {
            SendEvent(AchieveEvent.ACHIEVE_ACCEPTED, id);
        }
    }

    /// <summary>
    /// 成就触发
    /// </summary>
    public void AddCheckCnt(uint id, int cnt)
    {
        if (!dicAchieve.ContainsKey(id))
        {
            Debug.LogWarning("@AchieveModel->AddCheckCnt un accept this achieve id = " + id);
            return;
        }
        var achieve = dicAchieve[id];
        achieve.checkCnt += cnt;
        var data = AchieveTemplateData.GetData(id);
        // The state test makes COMPLETE fire once: with iCheckCnt 3, going from 2 to 3 completes
        // it, while later calls keep raising the count without another event.
        if (achieve.checkCnt >= data.iCheckCnt && achieve.state < ACH_STATE.COMPLETE)
        {
            achieve.state = ACH_STATE.COMPLETE;
            SendEvent(AchieveEvent.ACHIEVE_COMPLETE, id);
        }
    }

    /// <summary>
    /// 领取成就奖励
    /// </summary>
    public void AwardAchieve(uint id)
    {
        if (!dicAchieve.ContainsKey(id))
        {
            Debug.LogWarning("@AchieveModel->AwardAchieve un accept this achieve id = " + id);
            return;
        }
        var achieve = dicAchieve[id];
        if (achieve.state != ACH_STATE.COMPLETE)
        {
            Debug.LogWarning("@AchieveModel->AwardAchieve achieve is not complete " + id);
            return;
        }
        var data = AchieveTemplateData.GetData(id);

        // Random.Range with ints excludes the upper bound, hence the +1: iPoint 5 and iMaxPoint 10
        // give 5 to 10 inclusive; a zero iMaxPoint gives exactly iPoint.
        var point = data.iMaxPoint > 0 ? Random.Range(data.iPoint, data.iMaxPoint + 1) : data.iPoint;
        AddAchievePoint(point);

        // Only REPEAT and CYCLE entries stay stored after awarding; any other type is removed, so
        // GetAchieve returns null for it afterwards.
        if (data.iType != ACH_TYPE.CYCLE && data.iType != ACH_TYPE.REPEAT)
        {
            dicAchieve.Remove(id);
        }

        SendEvent(AchieveEvent.ACHIEVE_AWARDED, id);
    }
}
