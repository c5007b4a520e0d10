//游戏状态
public enum GameState
{
    GameState_LoadUI,
    GameState_funcUI,
    GameState_JiuHuiUI,
    GameState_targetUI,
    GameState_chengJiuUI,
    GameState_settUI,
    GameState_zichanUI,
}

//个人等级
public enum PersonalLvl
{
    PersonalLvl_0,
    PersonalLvl_1,
    PersonalLvl_2,
    PersonalLvl_3,
    PersonalLvl_4,
    PersonalLvl_5,
    PersonalLvl_6,
    PersonalLvl_7,
    PersonalLvl_8,
    PersonalLvl_9,
    PersonalLvl_10,
    PersonalLvl_11,
    PersonalLvl_12,
    PersonalLvl_13,
    // 一键升级从这一级开放
    PersonalLvl_shengwang = PersonalLvl_3,
}

//货架类型
public enum GoodsBigType
{
    GoodsBigType_0,
    GoodsBigType_1,
    GoodsBigType_2,
    GoodsBigType_3,
    GoodsBigType_4,
    GoodsBigType_count,
}

//商品类型：0-29,30-51,52-59,60-89,90-99 依次属于五种货架
public enum GoodsSmallType
{
    GoodsSmallType_0, GoodsSmallType_1, GoodsSmallType_2, GoodsSmallType_3, GoodsSmallType_4, GoodsSmallType_5, GoodsSmallType_6, GoodsSmallType_7, GoodsSmallType_8, GoodsSmallType_9,
    GoodsSmallType_10, GoodsSmallType_11, GoodsSmallType_12, GoodsSmallType_13, GoodsSmallType_14, GoodsSmallType_15, GoodsSmallType_16, GoodsSmallType_17, GoodsSmallType_18, GoodsSmallType_19,
    GoodsSmallType_20, GoodsSmallType_21, GoodsSmallType_22, GoodsSmallType_23, GoodsSmallType_24, GoodsSmallType_25, GoodsSmallType_26, GoodsSmallType_27, GoodsSmallType_28, GoodsSmallType_29,
    GoodsSmallType_30, GoodsSmallType_31, GoodsSmallType_32, GoodsSmallType_33, GoodsSmallType_34, GoodsSmallType_35, GoodsSmallType_36, GoodsSmallType_37, GoodsSmallType_38, GoodsSmallType_39,
    GoodsSmallType_40, GoodsSmallType_41, GoodsSmallType_42, GoodsSmallType_43, GoodsSmallType_44, GoodsSmallType_45, GoodsSmallType_46, GoodsSmallType_47, GoodsSmallType_48, GoodsSmallType_49,
    GoodsSmallType_50, GoodsSmallType_51, GoodsSmallType_52, GoodsSmallType_53, GoodsSmallType_54, GoodsSmallType_55, GoodsSmallType_56, GoodsSmallType_57, GoodsSmallType_58, GoodsSmallType_59,
    GoodsSmallType_60, GoodsSmallType_61, GoodsSmallType_62, GoodsSmallType_63, GoodsSmallType_64, GoodsSmallType_65, GoodsSmallType_66, GoodsSmallType_67, GoodsSmallType_68, GoodsSmallType_69,
    GoodsSmallType_70, GoodsSmallType_71, GoodsSmallType_72, GoodsSmallType_73, GoodsSmallType_74, GoodsSmallType_75, GoodsSmallType_76, GoodsSmallType_77, GoodsSmallType_78, GoodsSmallType_79,
    GoodsSmallType_80, GoodsSmallType_81, GoodsSmallType_82, GoodsSmallType_83, GoodsSmallType_84, GoodsSmallType_85, GoodsSmallType_86, GoodsSmallType_87, GoodsSmallType_88, GoodsSmallType_89,
    GoodsSmallType_90, GoodsSmallType_91, GoodsSmallType_92, GoodsSmallType_93, GoodsSmallType_94, GoodsSmallType_95, GoodsSmallType_96, GoodsSmallType_97, GoodsSmallType_98, GoodsSmallType_99,
    GoodsSmallType_count,

    YaCangZhuanShi = GoodsSmallType_0,
    SheGouXingShou = GoodsSmallType_5,
    WuZhiA = GoodsSmallType_10,
    SuKuiYinMianBing = GoodsSmallType_15,
    ZiRanQiJin = GoodsSmallType_20,
    YuDaoLouYuJin = GoodsSmallType_25,

    QingGanKatongDianJi = GoodsSmallType_30,
    SuKuiTaiYangYinJing = GoodsSmallType_34,
    BaDaoZhongXiaoJiZu = GoodsSmallType_38,
    AiYaFeiJingxing = GoodsSmallType_42,
    LuoLiDianChi = GoodsSmallType_46,
    ShuiMingDianJuN3 = GoodsSmallType_49,

    HuaZhuangPinMaoBi = GoodsSmallType_52,
    MoLongNanShaoCun = GoodsSmallType_54,
    NvBaiGuiLiDou = GoodsSmallType_55,
    YerenHulianXuanFeng = GoodsSmallType_56,
    HuaWeiSiHaiDeng = GoodsSmallType_57,
    ANYiMinXinXiNai = GoodsSmallType_58,

    GuCheQiJia = GoodsSmallType_60,
    LuoMoDianTong = GoodsSmallType_65,
    SiTutingFoQiang = GoodsSmallType_70,
    ChiMiPiTaiFeng = GoodsSmallType_75,
    MuMianYuMaoJin = GoodsSmallType_80,
    LuoFengCangWoWang = GoodsSmallType_85,

    OuShi = GoodsSmallType_90,
    DanFanPuTao = GoodsSmallType_91,
    ShanaCaoLuoBeiJiang = GoodsSmallType_93,
    FuQiKaLuRi = GoodsSmallType_95,
    WeiGenRenFan = GoodsSmallType_97,
    KaXiSiBaoSong = GoodsSmallType_98,
}

//成就类型，顺序决定存档中的编号
public enum ChengJiuType
{
    ChengJiuType_PersonalLvl_1,
    ChengJiuType_PersonalLvl_2,
    ChengJiuType_PersonalLvl_3,
    ChengJiuType_PersonalLvl_4,
    ChengJiuType_PersonalLvl_5,
    ChengJiuType_PersonalLvl_6,
    ChengJiuType_PersonalLvl_7,
    ChengJiuType_PersonalLvl_8,
    ChengJiuType_PersonalLvl_9,
    ChengJiuType_PersonalLvl_10,
    ChengJiuType_PersonalLvl_11,
    ChengJiuType_PersonalLvl_12,
    ChengJiuType_PersonalLvl_13,
    ChengJiuType_playads_0,
    ChengJiuType_playads_1,
    ChengJiuType_playads_2,
    ChengJiuType_playads_3,
    ChengJiuType_playads_4,
    ChengJiuType_playads_5,
    ChengJiuType_playads_6,
    ChengJiuType_sw_0,
    ChengJiuType_sw_1,
    ChengJiuType_sw_2,
    ChengJiuType_sw_3,
    ChengJiuType_sw_4,
    ChengJiuType_editname_0,
    ChengJiuType_editname_1,
    ChengJiuType_editname_2,
    ChengJiuType_jiujijin_0,
    ChengJiuType_jiujijin_1,
    ChengJiuType_jiujijin_2,
    ChengJiuType_ouyu_0,
    ChengJiuType_ouyu_1,
    ChengJiuType_ouyu_2,
    ChengJiuType_car,
    ChengJiuType_shatan,
    ChengJiuType_all,
}

public enum RewardType
{
    RewardType_money,
    RewardType_time,
    RewardType_zhuanshi,
}

//按钮状态：正常、禁用、进行中
public enum BtnState
{
    BtnState_n,
    BtnState_d,
    BtnState_p,
}

public enum UIColor
{
    biaotibai,
    hongse1,
    huise,
    lvse,
    huangse,
}

public enum ProduceType
{
    ProduceType_0,
    ProduceType_1,
    ProduceType_2,
    ProduceType_3,
    ProduceType_4,
    ProduceType_5,
    ProduceType_6,
    ProduceType_7,
    ProduceType_8,
    ProduceType_9,
}

public enum MyPlatformType
{
    Platform_Tap,
    Platform_Ios,
    Platform_haouyou,
    Platform_4399,
}

public enum GameEventType
{
    GameEventType_none,
}

//统计事件
public enum GameUAPP_Event
{
    playads_click,
    playads_all,
    playads_editname,
    playads_monthend,
    playads_randomevent,
}

public enum LoadState
{
    LoadState_ready,
    LoadState_ing,
    LoadState_finish,
}

public enum TimeState
{
    state_init,
    state_success,
    state_fail,
}

//推荐的其他游戏
public enum GameType
{
    GameType_kjxxl,
    GameType_kjxxl2,
    GameType_yibixiao,
    GameType_litijihe6,
    GameType_lifangqishi,
    GameType_heibaidiedai,
    GameType_liusemipan,
    GameType_renshengzhilu,
    GameType_fanhkuaiguiwei,
    GameType_zhixingyingjkiu,
    GameType_shuzimiti,
    GameType_count,
}

public delegate int PopBoxDelegate(int type);
public delegate int PopBoxNumDelegate(long num);
public delegate int InputInfoBoxDelegate(int type, string str);
public delegate void NetWorkTimeDel(TimeState state);
public delegate void PalyAdsDelegate(PalyAdsInfo info);

public interface IGameManager
{
    void InitInfo();
}

public interface IUIManager
{
    void Init();
    void Show();
    void Hide();
}

//播放广告的请求与结果
public class PalyAdsInfo
{
    public PalyAdsDelegate palyAdsCallBack;
    public bool isPlayOk;
    public AdsState asdState = AdsState.AdsState_none;
}

public struct RewardInfo
{
    public long rewardvalue;
    public RewardType type;
}
