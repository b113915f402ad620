using UnityEngine;


/// <summary>
/// Movement type. Uses Joystick or slider 
/// </summary>
public enum MovementType{Slider,Joystick,Automatic};
