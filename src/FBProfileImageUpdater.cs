using UnityEngine;

/// <summary>
/// FBプロフィール更新用のデリゲート
/// </summary>
public delegate void FBProfileImageUpdaterDelegate(FBProfileImageUpdater u);
