/*
 * Declares a callback type that receives the Request it concerns.
 */
using UnityEngine;

public delegate void RequestDelegate(Request req);
