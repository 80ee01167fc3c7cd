using UnityEngine;

/// <summary>
/// デリゲート
/// </summary>
public delegate void RankingDelegate(Ranking ranking);
