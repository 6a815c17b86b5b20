/*
 * Looks up the game's display texts. Numbered templates live in one dictionary, and fixed arrays
 * hold the departments, weekdays and education levels, each indexed by the int value of an enum or
 * number. Templates keep {0}-style slots that callers fill with string.Format. The money helpers
 * format with the invariant culture, so separators do not follow the device's language.
 * Achievement names are built from the ChengJiuType member's own name rather than from a table.
 */
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The game's texts, by id.
/// </summary>
public static class LgManager
{
    /// <summary>
    /// Ids are sparse and not contiguous. Text 308, for example, takes the pool size as {0} in
    /// ZhaoPinManager.GetZhaoPinInfoString.
    /// </summary>
    private static readonly Dictionary<int, string> texts = new Dictionary<int, string>
    {
        { 0, "房型" }, { 1, "房间数" }, { 2, "价格" }, { 3, "部门" }, { 4, "工作量" },
        { 5, "员工" }, { 6, "工资" }, { 7, "{0}年{1}月{2}日 第{3}天" }, { 19, "资金" },
        { 20, "旅馆" }, { 21, "星级" }, { 28, "暂停" }, { 29, "继续" }, { 32, "招聘" },
        { 34, "确定" }, { 35, "取消" }, { 45, "等级" }, { 46, "{0}：{1}" }, { 49, "升级" },
        { 50, "升级中，剩余{0}天" }, { 51, "解雇" }, { 52, "{0}升级需要{1}天，花费{2}" },
        { 58, "解雇{0}需要支付遣散费{1}" }, { 59, "支付遣散费" }, { 60, "无偿解雇" },
        { 61, "姓名" }, { 62, "部门" }, { 64, "修改旅馆名" }, { 69, "资金不足" },
        { 76, "{0}已被解雇" }, { 77, "无偿解雇{0}，声望-{1}" }, { 78, "能力" }, { 79, "工资" },
        { 80, "学历" }, { 81, "年龄" }, { 82, "性别" }, { 83, "遣散费" }, { 84, "入职时间" },
        { 85, "员工越多、能力越强，部门的工作量越低；工作量过高的部门员工容易离职。" },
        { 94, "本月维护费" }, { 95, "本月收入" }, { 96, "部门维护费合计" }, { 97, "部门收入合计" },
        { 98, "部门工资合计" }, { 99, "客房维护费合计" }, { 100, "客房收入合计" }, { 112, "声望" },
        { 135, "{0}和{1}" }, { 144, "{0}已解锁" }, { 149, "的员工" }, { 155, "花费{0}解锁{1}？" },
        { 156, "观看一段广告即可修改旅馆名，是否观看？" }, { 157, "旅馆名称" },
        { 158, "请输入旅馆的名字" }, { 175, "{0}开业了" }, { 179, "{0}开始升级，需要{1}天" },
        { 204, "解锁" }, { 209, "旅馆达到{0}才能解锁{1}" },
        { 211, "观看广告领取当前资金的1/{0}到1/{1}作为奖金（{2}至{3}），有{4}%的机会获得声望" },
        { 212, "每月奖金" }, { 213, "获得奖金{0}，声望+{1}" }, { 217, "员工总数" }, { 231, "显示" },
        { 232, "速度 x{0}" }, { 249, "立即升级" }, { 250, "看广告时间减半" }, { 251, "税收" },
        { 252, "本月税收" },
        { 300, "{0}退休了" }, { 301, "{0}离职了" }, { 302, "{0}过生日了，今年{1}岁" },
        { 303, "{0}卷款逃跑了" }, { 304, "达成成就：{0}" }, { 305, "旅馆升为{0}" },
        { 306, "{0}加入了{1}" }, { 307, "{0}尚未开放，不能招聘" }, { 308, "待招聘：{0}人" },
        { 309, "破产" }, { 310, "资金已经用光，是否宣布破产、重新开始？" }, { 311, "宣布破产" },
        { 312, "{0}宣布破产" }, { 313, "存档" }, { 314, "读档" }, { 315, "空存档" },
        { 316, "（最新）" }, { 317, "这是一个空存档" }, { 318, "已存档" }, { 319, "{0}已开放" },
        { 320, "{0}年{1}月{2}日" }, { 321, "资金（万元）" }, { 322, "今日入住" },
        { 323, "已完成" }, { 324, "未完成" }, { 325, "进度" }, { 326, "开放" },
        { 327, "存档时间" }, { 328, "第{0}天" }, { 329, "未开放" },
        { 330, "标准间" }, { 331, "大床房" }, { 332, "情侣房" }, { 333, "套房" },
    };

    /// <summary>
    /// Indexed by (int)DepType, so the entries must follow the order of the DepType values. There
    /// are seven, and any value outside 0..6 throws IndexOutOfRangeException.
    /// </summary>
    private static readonly string[] depNames = { "办公室", "财务部", "餐饮部", "工程部", "客房部", "康乐部", "保安部" };

    /// <summary>
    /// Same order as depNames, one description per department.
    /// </summary>
    private static readonly string[] depDes =
    {
        "处理旅馆的日常事务。",
        "管理旅馆的账目。",
        "为住客提供餐食，按入住人数带来收入。",
        "维修旅馆的设施。",
        "打扫和整理客房。",
        "为住客提供娱乐，按入住人数带来收入。",
        "维护旅馆的安全。",
    };

    /// <summary>
    /// Index 0 is Monday, matching TimeInfo, where day 1 has weekDay 0 and NextDay wraps it with %
    /// 7.
    /// </summary>
    private static readonly string[] weekNames = { "星期一", "星期二", "星期三", "星期四", "星期五", "星期六", "星期日" };
    /// <summary>
    /// Four levels, 0..3, the range ZhaoPinManager draws with Random.Range(0, 4).
    /// </summary>
    private static readonly string[] xueLiNames = { "高中", "大专", "本科", "硕士" };

    public static string GetLgById(int id)
    {
        string text;
        // An unknown id gives an empty string rather than an exception, and formatting an empty
        // template also yields an empty string.
        return texts.TryGetValue(id, out text) ? text : string.Empty;
    }

    /// <summary>
    /// The name tells the target, as ChengJiuInfo.GetCurValue counts it.
    /// </summary>
    public static string GetChenhgJiuName(ChengJiuType type)
    {
        // The enum member's name is split on '_'. For example, ChengJiuType_diyitongjin_100 gives
        // parts[1] "diyitongjin" and parts[2] "100", while ChengJiuType_xiaomubiao has only two
        // parts, so count stays empty.
        string[] parts = type.ToString().Split('_');
        string count = parts.Length > 2 ? parts[2] : string.Empty;
        // parts[1] needs at least one '_' in the member's name, otherwise this throws.
        switch (parts[1])
        {
            // For the star achievements the second part is the star count itself, so "5" becomes
            // "5星旅馆".
            case "2": case "3": case "4": case "5": case "8":
                return string.Format("{0}星旅馆", parts[1]);
            case "pochang": return string.Format("破产{0}次", count);
            case "qinglv": return string.Format("情侣入住{0}", count);
            case "qinglvroom": return string.Format("情侣房{0}间", count);
            case "xiaozhao": return string.Format("招聘{0}人", count);
            case "playads": return string.Format("观看广告{0}次", type == ChengJiuType.ChengJiuType_playads_512 ? "521" : count);
            case "dajie": return string.Format("遭遇打劫{0}次", count);
            case "feiqiu": return string.Format("非酋{0}次", count);
            case "ouhuang": return string.Format("欧皇{0}次", count);
            case "diyitongjin": return "第一桶金";
            // Any second part not listed above, ChengJiuType_xiaomubiao among them, falls back to
            // this name.
            default: return "小目标";
        }
    }

    public static string GetChenhgJiuDes(ChengJiuType type)
    {
        switch (type)
        {
            case ChengJiuType.ChengJiuType_diyitongjin_100: return "资金达到100万元";
            case ChengJiuType.ChengJiuType_xiaomubiao: return "资金达到1亿元";
            // Members without their own text are described as reaching the named target.
            default: return string.Format("达成“{0}”", GetChenhgJiuName(type));
        }
    }

    public static string GetDepartmentName(DepType type)
    {
        return depNames[(int)type];
    }

    public static string GetDepartmentDes(DepType type)
    {
        return depDes[(int)type];
    }

    /// <summary>
    /// For example "12,345元".
    /// </summary>
    public static string GetMoneyStr(long money)
    {
        // "N0" rounds to whole units and groups by commas whatever the device locale, so -1500
        // gives "-1,500元".
        return money.ToString("N0", CultureInfo.InvariantCulture) + "元";
    }

    /// <summary>
    /// A short form from 10,000 up ("1.2万", "3.4亿"), else empty.
    /// </summary>
    public static string GetMoneyStr2(long money)
    {
        // The thresholds test the magnitude, so negative sums are shortened too and keep their
        // sign from money. For example, -25000 gives "-2.5万".
        long abs = System.Math.Abs(money);
        if (100000000 <= abs)
        {
            // "0.#" rounds to one decimal and drops a trailing zero: 123456789 gives "1.2亿", and
            // 200000000 gives "2亿".
            return (money / 100000000.0).ToString("0.#", CultureInfo.InvariantCulture) + "亿";
        }
        if (10000 <= abs)
        {
            // 12345 gives "1.2万". Rounding can carry across a boundary: 99999 gives "10万", and
            // 99999999 gives "10000万" because it is still below the 亿 threshold.
            return (money / 10000.0).ToString("0.#", CultureInfo.InvariantCulture) + "万";
        }
        // Below 10,000 in magnitude the result is empty.
        return string.Empty;
    }

    public static string GetHotelLvlStr(int level)
    {
        // Level 3 gives "3星".
        return string.Format("{0}星", level);
    }

    public static string GetXueLitName(int xueLi)
    {
        // xueLi must lie in 0..3.
        return xueLiNames[xueLi];
    }

    /// <summary>
    /// False is 男, true 女.
    /// </summary>
    public static string GetSex(bool sex)
    {
        return sex ? "女" : "男";
    }

    public static string GetWeekName(int weekDay)
    {
        // weekDay must lie in 0..6, with 0 as Monday.
        return weekNames[weekDay];
    }

    public static string GetPauseStr(int index)
    {
        // One dot per unit of index, so 3 gives "暂停...". A negative index makes the string
        // constructor throw.
        return "暂停" + new string('.', index);
    }
}
