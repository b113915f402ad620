/*
 * Defines two enums: six value kinds (object, array, string, number, boolean, null) and a choice
 * between double and single float width.
 */
using System;
using UnityEngine;

namespace DalroNix
{
	public enum JObjectKind
	{
		Object,
		Array,
		String,
		Number,
		Boolean,
		Null
	}
	
	public enum FloatSize
	{
		Double,
		Single
	}
	
}
