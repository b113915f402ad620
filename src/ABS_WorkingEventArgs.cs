/*
 * Declares OnABS_Working, a void delegate type for handlers that take no arguments.
 */
using UnityEngine;
public delegate void OnABS_Working();
