/*
 * Builds and holds the month's pool of hiring candidates, each given a random name, age,
 * education, ability and department. Wages follow from the department's base wage scaled by
 * ability. ZhaoPin moves a chosen candidate from the pool into its department: it assigns a job
 * number, adds a report and log line, and counts the hire toward achievements.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The recruitment pool: candidates for the departments, made anew each month.
/// </summary>
public class ZhaoPinManager
{
    private static readonly string[] xing = { "王", "李", "张", "刘", "陈", "杨", "赵", "黄", "周", "吴" };
    private static readonly string[] ming = { "伟", "芳", "娜", "敏", "静", "强", "磊", "洋", "艳", "勇", "杰", "娟" };

    private List<PeopleInfo> pool = new List<PeopleInfo>();

    public void NewPool()
    {
        pool.Clear();
        // Random.Range with ints excludes the upper bound, so the pool holds 4 to 8 candidates,
        // drawn from departments 0..6.
        int count = Random.Range(4, 9);
        for (int i = 0; i < count; ++i)
        {
            pool.Add(NewPeople((DepType)Random.Range(0, 7)));
        }
    }

    private static PeopleInfo NewPeople(DepType type)
    {
        PeopleInfo p = new PeopleInfo();
        p.Name = xing[Random.Range(0, xing.Length)] + ming[Random.Range(0, ming.Length)];
        p.Sex = Random.Range(0, 2) == 1;
        // Ages 20 to 57.
        p.Age = Random.Range(20, 58);
        p.XueLi = Random.Range(0, 4);
        // The mean rises by 2 per education level with a spread of 3: xueLi 3 gives a mean of 14.
        // Ability never falls below 1.
        p.Ability = Mathf.Max(1f, GlobaleData.NormalRand(8 + p.XueLi * 2, 3));
        p.DepType = type;
        // The multiplier is 0.7 + ability / 30, so ability 9 pays exactly the base wage and
        // ability 15 pays 1.2 times it. The int cast truncates.
        p.Wages = (int)(new DepInfo(type).BaseWages() * (0.7f + p.Ability / 30f));
        p.BirthMonthValue = Random.Range(1, 13);
        return p;
    }

    public void GetZhaoPinList(out List<CellDataInfo> list)
    {
        // Returns a new list, so changing it leaves the pool as it is, though the PeopleInfo
        // objects are shared.
        list = new List<CellDataInfo>(pool);
    }

    public string GetZhaoPinInfoString()
    {
        return string.Format(LgManager.GetLgById(308), pool.Count);
    }

    /// <summary>
    /// Hires a candidate into its department, which must be open.
    /// </summary>
    public bool ZhaoPin(PeopleInfo p)
    {
        DepInfo dep = Game.GameDataManager.GetDepInfo(p.DepType);
        // A closed department stops the hire before anything is changed, and the candidate stays
        // in the pool.
        if (dep.IsOpen == false)
        {
            Game.Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(307), dep.GetName()), LogType.LogType_error);
            return false;
        }
        pool.Remove(p);
        p.JobNumber = Game.GameDataManager.NextJobNumber();
        dep.AddPeople(p);
        string msg = string.Format(LgManager.GetLgById(306), p.GetName(), dep.GetName());
        Game.GameDataManager.AddReport(msg);
        Game.Instance.LogTextUI.Show(msg, LogType.LogType_good);
        Game.GameDataManager.ChengJiuM.AddXiaoZhaoPeopleCount();
        return true;
    }
}
