/*
 * Declares OnTCSHandler, a void delegate whose handlers receive one Wheel argument.
 */
using UnityEngine;
public delegate void OnTCSHandler(Wheel wheel);
