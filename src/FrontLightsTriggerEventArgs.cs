/*
 * Declares OnFrontLightsTrigger, a void delegate whose handlers receive one bool, isOn.
 */
using UnityEngine;


    public delegate void OnFrontLightsTrigger(bool isOn);
