/*
 * Lists only the direct children of a Transform through its built-in enumeration, unlike
 * GetChildren, which goes to every depth.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TransformExtension
{
	public static IEnumerable<Transform> EnumChildren(this Transform parent)
	{
		return parent.OfType<Transform>();
	}
}
