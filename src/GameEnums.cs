/// <summary>
/// Plain enums shared by the game code, covering buttons, enemies, gold pool views, JiaActivity,
/// language, player slots, UI animation steps, props, settlement results and WuQiType. ButtonTypes,
/// EnemyType and SettleType put NotDefined or Null first, so that member is the default zero value
/// of a fresh field.
/// </summary>
public enum ButtonTypes {
    NotDefined,
    Previous,
    Next
}

public enum EnemyType {
    Null,
    Enemy01,
    Enemy02,
    Enemy03,
    Enemy04,
    Enemy05,
    Enemy06,
    Enemy07,
    Enemy08,
    Enemy09,
    Enemy10,
    Enemy11,
    Enemy12
}

public enum GoldPoolView {
    MainView,
    GameView
}

public enum JiaActivity {
    Activity001,
    Activity002
}

public enum Language {
    chinese,
    english
}

public enum PlayerType {
    Player1,
    Player2
}

public enum PlayerUIAnimationType {
    normal,
    ui01,
    ui02,
    ui03,
    ui04,
    end,
    init
}

public enum PropType {
    HuoLi_QiangHua,
    ShotSpeed_FanBei,
    EnemySpeed_XueRuo,
    ZhaoHuanDuiYou,
    DianShiChengJin,
    DongLiSuoJian,
    DiRenJiaSu,
    EnemyBodyx2,
    Box,
    Money
}

public enum SettleType {
    Null,
    Win,
    Fail
}

public enum WuQiType {
    WuQI01,
    WuQI02,
    WuQI03,
    WuQI04,
    WuQI05,
    WuQI06,
    WuQI07,
    WuQI08,
    WuQI09,
    WuQI10
}
