/// <summary>
/// Names the countdowns that CountDownTimeManager tracks. Its enum overloads pass the member name
/// from ToString as the key, so renaming a member changes its key but reordering members does not.
/// </summary>
public class CountDownTimeDefine
{
	public enum CountDownType
	{
        DrawCardZiTank = 0,
        DrawCardHotTankBatch,
        DrawCardHotTankFreeTimes,
        DrawCardRedTankBatch,
        DrawCardRedTankFreeTimes,

        HaoYouRecommendRefreshTimes,
        HumanAutoRecoveryPropTiLi,
        HumanAutoRecoveryPropNaiLi,
        HumanAutoRecoveryPropTiaoZhanCiShu,

        ZhanKuangInfo,
        OtherZhanKuangInfo,
		NoBattleEndTime,
        YouTianBox,
        HallTankMove,
        CenterCityAutoBuildTime,
        XianShiZhuanHuan,
        XianShiShenZhuang,
        WorldMapZhenYingZhanTime,
        WorldMapJunTuanZhanTime,
    }

}
