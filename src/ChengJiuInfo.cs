/*
 * Tracks one achievement. GetCurValue picks the live counter and the goal for the achievement's
 * type, CheckUpdate compares them and latches IsFinish, and Save and Open persist only that
 * finished flag as a chengjiu XML element. Progress itself is not stored here; it is read each
 * time from Game.GameDataManager (hotel level) and its ChengJiuM object. MaxValue is filled in
 * only by GetCurValue, so GetCurValue must run before MaxValue is read, and CheckUpdate does this
 * for its caller. Display text comes from LgManager, keyed by the type.
 */
using UnityEngine;
using System.Xml;
public class ChengJiuInfo : CellDataInfo
{
    public ChengJiuType ChengJiuType { get; set; }
    public int desId;
    public ChengJiuInfo()
    {
    }
    public override string GetName()
    {
        return LgManager.GetChenhgJiuName(ChengJiuType);
    }

    public string GetDes()
    {
        return LgManager.GetChenhgJiuDes(ChengJiuType);
    }

    /// <summary>
    /// Set to true by CheckUpdate or by Open. CheckUpdate never clears it, so an achievement stays
    /// finished even if its counter later drops.
    /// </summary>
    public bool IsFinish { get; set; }
    /// <summary>
    /// Goal for the current type. It is 0 until GetCurValue has run at least once, and each call to
    /// GetCurValue rewrites it.
    /// </summary>
    public long MaxValue { get; private set; }

    /// <summary>
    /// Unfinished achievements give an empty string, so only finished ones leave an element in the
    /// save data, and the written isfinish attribute is therefore always 1.
    /// </summary>
    public string Save()
    {
        string ret = string.Empty;
        if (IsFinish == true) {
            ret = string.Format("<chengjiu type=\"{0}\" isfinish=\"{1}\" />",  (int)ChengJiuType, IsFinish ? 1 : 0);
        }
        return ret;
    }

    /// <summary>
    /// Reads back isfinish as Save wrote it, so a finished achievement stays finished after loading.
    /// </summary>
    public void Open(XmlElement chengjiuElm)
    {
        IsFinish = int.Parse(chengjiuElm.GetAttribute("isfinish")) == 1;
    }
    /// <summary>
    /// Returns current progress and, as a side effect, sets MaxValue to this type's goal. The star
    /// types compare HotelLvl against the star count, so the 3-star type finishes once HotelLvl is
    /// 3 or more. A type with no case returns 0 and leaves MaxValue unchanged.
    /// </summary>
    public long GetCurValue()
    {
        long curValue = 0;

        switch (ChengJiuType)    {
        case ChengJiuType.ChengJiuType_2_Star:
            curValue = Game.GameDataManager.HotelLvl;
            MaxValue = 2;
            break;

        case ChengJiuType.ChengJiuType_3_Star:
            curValue = Game.GameDataManager.HotelLvl;
            MaxValue = 3;
            break;

        case ChengJiuType.ChengJiuType_4_Star:
            curValue = Game.GameDataManager.HotelLvl;
            MaxValue = 4;
            break;

        case ChengJiuType.ChengJiuType_5_Star:
            curValue = Game.GameDataManager.HotelLvl;
            MaxValue = 5;
            break;

        case ChengJiuType.ChengJiuType_8_Star:
            curValue = Game.GameDataManager.HotelLvl;
            MaxValue = 8;
            break;

        case ChengJiuType.ChengJiuType_pochang_5:
            curValue = Game.GameDataManager.ChengJiuM.GetPoChanCount();
            MaxValue = 5;
            break;

        case ChengJiuType.ChengJiuType_pochang_15:
            curValue = Game.GameDataManager.ChengJiuM.GetPoChanCount();
            MaxValue = 15;

            break;

        case ChengJiuType.ChengJiuType_qinglv_2000:
            curValue = Game.GameDataManager.ChengJiuM.GetQingLvRuZhuCount();
            MaxValue = 2000;

            break;

        case ChengJiuType.ChengJiuType_qinglvroom_1000:
            curValue = Game.GameDataManager.ChengJiuM.GetQingLvRoomCount();
            MaxValue = 1000;

            break;

        case ChengJiuType.ChengJiuType_xiaozhao_500:
            curValue = Game.GameDataManager.ChengJiuM.GetXiaoZhaoPeopleCount();
            MaxValue = 500;

            break;

        case ChengJiuType.ChengJiuType_playads_5:
            curValue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
            MaxValue = 5;
            break;

        case ChengJiuType.ChengJiuType_playads_15:
            curValue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
            MaxValue = 15;
            break;

        case ChengJiuType.ChengJiuType_playads_40:
            curValue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
            MaxValue = 40;

            break;

        case ChengJiuType.ChengJiuType_playads_60:
            curValue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
            MaxValue = 60;

            break;

        case ChengJiuType.ChengJiuType_playads_80:
            curValue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
            MaxValue = 80;

            break;

        case ChengJiuType.ChengJiuType_playads_150:
            curValue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
            MaxValue = 150;

            break;

        case ChengJiuType.ChengJiuType_playads_512:
            curValue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
            MaxValue = 521;

            break;

        case ChengJiuType.ChengJiuType_dajie_20:
            curValue = Game.GameDataManager.ChengJiuM.GetDaJieCount();
            MaxValue = 20;

            break;

        case ChengJiuType.ChengJiuType_dajie_100:
            curValue = Game.GameDataManager.ChengJiuM.GetDaJieCount();
            MaxValue = 100;

            break;

        case ChengJiuType.ChengJiuType_feiqiu_1:
            curValue = Game.GameDataManager.ChengJiuM.GetFeiQiuCount();
            MaxValue = 1;

            break;

        case ChengJiuType.ChengJiuType_feiqiu_5:
            curValue = Game.GameDataManager.ChengJiuM.GetFeiQiuCount();
            MaxValue = 5;

            break;

        case ChengJiuType.ChengJiuType_feiqiu_20:
            curValue = Game.GameDataManager.ChengJiuM.GetFeiQiuCount();
            MaxValue = 20;

            break;

        case ChengJiuType.ChengJiuType_feiqiu_50:
            curValue = Game.GameDataManager.ChengJiuM.GetFeiQiuCount();
            MaxValue = 50;

            break;

        case ChengJiuType.ChengJiuType_ouhuang_1:
            curValue = Game.GameDataManager.ChengJiuM.GetOuHuangCount();
            MaxValue = 1;

            break;

        case ChengJiuType.ChengJiuType_ouhuang_5:
            curValue = Game.GameDataManager.ChengJiuM.GetOuHuangCount();
            MaxValue = 5;

            break;

        case ChengJiuType.ChengJiuType_ouhuang_20:
            curValue = Game.GameDataManager.ChengJiuM.GetOuHuangCount();
            MaxValue = 20;

            break;

        case ChengJiuType.ChengJiuType_ouhuang_50:
            curValue = Game.GameDataManager.ChengJiuM.GetOuHuangCount();
            MaxValue = 50;

            break;

        // Both money-based types read the same GetMoney counter; only their goals differ, 1000000
        // here and 100000000 below.
        case ChengJiuType.ChengJiuType_diyitongjin_100:
            curValue = Game.GameDataManager.ChengJiuM.GetMoney();
            MaxValue = 1000000;

            break;

        case ChengJiuType.ChengJiuType_xiaomubiao:
            curValue = Game.GameDataManager.ChengJiuM.GetMoney();
            MaxValue = 100000000;

            break;
        }
        return curValue;
    }

    /// <summary>
    /// Refreshes MaxValue through GetCurValue, then marks the achievement finished when progress
    /// reaches or passes the goal. For example, 5 ad plays against a goal of 5 finishes it.
    /// </summary>
    public bool CheckUpdate(int day)
    {
        long curValue = GetCurValue();
        // If MaxValue is still 0 and progress is 0, as for a type with no case before any goal was
        // set, this comparison is true.
        if (MaxValue <= curValue) {
            IsFinish = true;
        }
        return IsFinish;
    }
}
