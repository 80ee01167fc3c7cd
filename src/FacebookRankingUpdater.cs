using UnityEngine;

/// <summary>
/// ランキング更新用のデリゲート
/// </summary>
public delegate void RankingUpdaterDelegate(FacebookRankingUpdater u);
