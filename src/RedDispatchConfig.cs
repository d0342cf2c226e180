/*
 * Editor-created asset holding the settings for red-packet pool rounds. There are per-round lists
 * of pool curves, amounts, start times and durations, plus leaderboard limits and an opening
 * level.
 */
using UnityEngine;
using System.Collections.Generic;


[CreateAssetMenuAttribute(fileName = "RedDispatchConfig", menuName = "RedDispatchConfig")]
public class RedDispatchConfig : ScriptableObject 
{
    [Header("红包池变化曲线")]
	public List<AnimationCurve> curves;
    [Header("红包池金额(单位：元)")]
	public List<string> totalMoneys;
    [Header("开始时间(单位：秒)")]
	public List<string> roundStartTimes;
    [Header("持续时间(单位：秒)")]
	public List<string> sustainTimes;
    [Header("排行榜上下限(单位：分)")]
	public int upperLimit;
	public int lowerLimit;
    [Header("开启关卡")]
	public int openLevel;
	
}
