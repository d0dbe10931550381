/*
 * Derives an empty class from Queue<int>, adding no members of its own.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Custom.Template.Queue
{
	public class A : Queue<int>
	{
		
	}
}
