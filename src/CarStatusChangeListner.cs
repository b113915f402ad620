/*
 * Declares CarStatusChangeListner, a delegate type for void handlers that take no arguments.
 */
using UnityEngine;
public delegate void CarStatusChangeListner();
