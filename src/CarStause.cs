using UnityEngine;

/// <summary>
/// Car Stause Button 
/// enum can be Forward \ Stopped \ Backward \ Braking \ Neutral
/// </summary>
public enum CarStause{Forward,Stopped,Backward,Braking,Neutral};
