using UnityEngine;

/// <summary>
/// ランキング記録更新用デリゲート
/// </summary>
public delegate void RecordPosterDelegate(RecordPoster u);
