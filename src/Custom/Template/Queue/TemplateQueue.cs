/*
 * Keeps a bounded first-in, first-out list of TemplateQueue<T> items, not of T values. Init sets
 * the capacity, Enqueue drops anything past it, and Dequeue takes from the front.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Custom.Template.Queue
{
	public class TemplateQueue<T> 
	{

		int m_limit;
		List<TemplateQueue<T>> m_actionBuffer = new List<TemplateQueue<T>>();
		
		public bool HasContents
		{
			get
			{
				return m_actionBuffer != null && m_actionBuffer.Count > 0 ? true : false;
			}
		}
		
		public int Count
		{
			get
			{
				return m_actionBuffer.Count;
			}
		}
		
		public void Init(int a_limit)
		{
			m_limit = a_limit;
		}
		
		/// <summary>
		/// m_limit is 0 until Init runs, so every item is discarded before Init. Items over the
		/// limit are dropped without any signal.
		/// </summary>
		public void Enqueue(TemplateQueue<T> a_action)
		{
			if(m_actionBuffer.Count < m_limit)
			{
				m_actionBuffer.Add(a_action);
			}
		}
		
		/// <summary>
		/// Callers must check HasContents first, because indexing an empty list throws
		/// ArgumentOutOfRangeException. RemoveAt(0) shifts every remaining item down by one.
		/// </summary>
		public TemplateQueue<T> Dequeue()
		{
			var _temp = m_actionBuffer[0];
			m_actionBuffer.RemoveAt(0);
			return _temp;
		}
		
		public void ClearQueue()
		{
			m_actionBuffer.Clear();
		}
	}
}
