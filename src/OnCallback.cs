/*
 * Declares callback types for plain success, failure carrying an exception, and success carrying a
 * string.
 */
using UnityEngine;
using System;

/// <summary>
/// 汎用コールバック関数型
/// </summary>
public delegate void OnSuccess();
public delegate void OnFailure(Exception ex);
public delegate void OnSuccessWith(string str);
