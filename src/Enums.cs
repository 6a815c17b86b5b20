/// <summary>
/// The seven departments, in the order the game keeps them.
/// </summary>
public enum DepType
{
    DepType_bangongshi,
    DepType_caiwu,
    DepType_canyin,
    DepType_gongcheng,
    DepType_kefang,
    DepType_kangle,
    DepType_baoan,
}

public enum ChengJiuType
{
    ChengJiuType_2_Star,
    ChengJiuType_3_Star,
    ChengJiuType_4_Star,
    ChengJiuType_5_Star,
    ChengJiuType_8_Star,
    ChengJiuType_pochang_5,
    ChengJiuType_pochang_15,
    ChengJiuType_qinglv_2000,
    ChengJiuType_qinglvroom_1000,
    ChengJiuType_xiaozhao_500,
    ChengJiuType_playads_5,
    ChengJiuType_playads_15,
    ChengJiuType_playads_40,
    ChengJiuType_playads_60,
    ChengJiuType_playads_80,
    ChengJiuType_playads_150,
    ChengJiuType_playads_512,
    ChengJiuType_dajie_20,
    ChengJiuType_dajie_100,
    ChengJiuType_feiqiu_1,
    ChengJiuType_feiqiu_5,
    ChengJiuType_feiqiu_20,
    ChengJiuType_feiqiu_50,
    ChengJiuType_ouhuang_1,
    ChengJiuType_ouhuang_5,
    ChengJiuType_ouhuang_20,
    ChengJiuType_ouhuang_50,
    ChengJiuType_diyitongjin_100,
    ChengJiuType_xiaomubiao,
}

public enum LogType
{
    LogType_good,
    LogType_bad,
    LogType_error,
}

public enum UIColor
{
    biaotibai,
    hongse1,
}

public enum SaveType
{
    saveFile,
    fetchFile,
}

public enum MyPlatformType
{
    Platform_Android,
    Platform_Ios,
    Platform_haouyou,
    Platform_4399,
}

public enum GameState
{
    GameState_funcUI,
    GameState_roomUI,
    GameState_departmentUI,
    GameState_chengJiuUI,
    GameState_settUI,
}

/// <summary>
/// Room types: standard, king bed, couple and suite.
/// </summary>
public enum RoomType
{
    RoomType_biaozhun,
    RoomType_dachuang,
    RoomType_qinglv,
    RoomType_taofang,
}

/// <summary>
/// Handler of InputUI: type 0 is OK, 1 cancel (or an unchanged text); 0 back closes the box.
/// </summary>
public delegate int InputInfoBoxDelegate(int type, string str);

/// <summary>
/// Handler of PopBox's buttons; 0 back closes the box.
/// </summary>
public delegate int PopBoxDelegate(int type);
