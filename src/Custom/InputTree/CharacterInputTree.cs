/*
 * Keeps a bounded first-in-first-out buffer of input-tree nodes, and a tree node type whose
 * children are matched by swipe direction to walk through a sequence of gestures. Each node holds
 * timing windows, an action, a swipe direction and a priority flag. The node used for tracking
 * keeps a cursor in m_currentNode, and AddInputToBuffer moves that cursor down one level when an
 * input matches a child. SetCurrentNode must be called before AddInputToBuffer. Parent links are
 * not serialized, so SetAllParents has to run on the root before HasParent, GetParent or
 * GetGrandParent report anything.
 */
using UnityEngine;
using Custom.InputTree;
using System.Collections.Generic;
using System;
using System.Linq;
namespace Custom.InputTree
{
	/// <summary>
	/// Queue of nodes with a fixed capacity taken from the constructor; it never grows past that
	/// limit.
	/// </summary>
	public class CustomQueueStructure
	{
		private int  m_limit;
		private List<CustomTreeStructure> m_actionBuffer = new List<CustomTreeStructure>();
		
		public CustomQueueStructure(int a_limit)
		{
			m_limit = a_limit;
		}
		public bool HasContents
		{
			get
			{
				if(m_actionBuffer != null && m_actionBuffer.Count > 0)
				{
					return true;
				}
				return false;
			}
		}
		public int Count
		{
			get
			{
				return m_actionBuffer.Count;
			}
		}
		/// <summary>
		/// When the buffer is full the new node is dropped, and the oldest entry is not replaced.
		/// For example, with a limit of 3 a fourth Enqueue is ignored, and a limit of 0 or less
		/// stores nothing.
		/// </summary>
		public void Enqueue(CustomTreeStructure a_action)
		{
			if(m_actionBuffer.Count < m_limit)
			{
				m_actionBuffer.Add(a_action);
			}
		}
		/// <summary>
		/// Takes the front node and shifts the rest forward. On an empty buffer the index access
		/// throws, so callers check HasContents first.
		/// </summary>
		public CustomTreeStructure Dequeue()
		{
			CustomTreeStructure o = m_actionBuffer[0];
			m_actionBuffer.RemoveAt(0);
			return o;
		}
		public void ClearQueue()
		{
			m_actionBuffer.Clear();
		}
		
		/// <summary>
		/// Lists the swipe directions in queue order, each followed by a comma, including the last
		/// one; an empty buffer gives an empty string.
		/// </summary>
		public string GetQueueContents()
		{
			string a_str = string.Empty;
			foreach(CustomTreeStructure a_node in m_actionBuffer)
			{
				a_str = a_str+a_node.SwipeDirection.ToString()+",";
			}
			return a_str;
		}
	}
	/// <summary>
	/// Unity serializes the public fields and m_isHighPriority; the [Range] attributes limit the
	/// inspector sliders to 0–2. m_parent and m_currentNode are not serialized and must be rebuilt
	/// at runtime.
	/// </summary>
	[System.Serializable]
	public class CustomTreeStructure
	{
		[Range(0f,2f)]
		public float m_lowerTimeRange;
		[Range(0f,2f)]
		public float m_upperTimeRange;
		[Range(0f,2f)]
		public float m_pushTime;
		/// <summary>
		/// A null list and an empty list both mean a leaf, as far as HasChildren and
		/// AddInputToBuffer are concerned.
		/// </summary>
		public List<CustomTreeStructure> m_children;
		
		private FingerGestures.SwipeDirection m_swipeDirection;
		private eCharacterState  m_actionType;
		
		private CustomTreeStructure m_parent = null;
		
		/// <summary>
		/// Cursor into the tree, starting as null; it is only meaningful on the node that callers
		/// use for tracking.
		/// </summary>
		private CustomTreeStructure m_currentNode = null;
		
		public string name = string.Empty;
		
		[SerializeField]
		private bool m_isHighPriority = false;
		
		private string m_QTevent = string.Empty;
		private float m_bloclInputTime = 0f;
		
		public bool HasParent
		{
			get
			{
				if(m_parent != null)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		public bool HasChildren
		{
			get
			{
				if(m_children != null && m_children.Count>0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		public bool IsHighPriority 
		{
			get
			{
				return m_isHighPriority;
			}
			set
			{
				m_isHighPriority= value;
			}
		}
		
		public float BloclInputTime 
		{
			get
			{
				return m_bloclInputTime;
			}
			set
			{
				m_bloclInputTime = value;
			}
		}
		
		
		public eCharacterState ActionType 
		{
			get
			{
				return m_actionType ;
			}
			set
			{
				m_actionType = value;
			}
		}
		public string QTevent 
		{
			get
			{
				return m_QTevent ;
			}
			set
			{
				m_QTevent = value;
			}
		}
		public CustomTreeStructure(){}
		
		public CustomTreeStructure GetParent
		{
			get
			{
				if(HasParent)
				{
					return m_parent;
				}
				return null;
			}
		}
		public CustomTreeStructure GetGrandParent
		{
			get
			{
				if(HasParent && GetParent.HasParent)
				{
					return m_parent.GetParent;
				}
				return null;
			}
		}
		public CustomTreeStructure CurrentNode
		{
			get
			{
				return m_currentNode;
			}
		}
		public FingerGestures.SwipeDirection SwipeDirection
		{
			get
			{
				return m_swipeDirection;
			}
			set
			{
				m_swipeDirection = value;
			}
		}
		
		/// <summary>
		/// A null argument is ignored, so this method cannot clear the cursor.
		/// </summary>
		public void SetCurrentNode(CustomTreeStructure a_treeNode)
		{
			if(a_treeNode!= null)
			{
				m_currentNode = a_treeNode;
			}
		}
		
		/// <summary>
		/// Only the direct children of the cursor are checked, and the first child in list order
		/// with a matching direction wins. On a match the cursor moves to that child and the method
		/// returns true; otherwise the cursor stays put. For example, if the children are [Up,
		/// Left] and the input is Left, the cursor moves to the second child. This throws if the
		/// cursor was never set.
		/// </summary>
		public bool AddInputToBuffer(FingerGestures.SwipeDirection a_input)
		{
			if(m_currentNode.m_children != null && m_currentNode.m_children.Count>0)
			{
				for(int i =0; i<m_currentNode.m_children.Count;i++)
				{
					if(m_currentNode.m_children[i].m_swipeDirection == a_input)
					{
						
						SetCurrentNode(m_currentNode.m_children[i]);
						return true;
					}
				}
			}
			return false;
		}
		
		private int GetChildrenCount(CustomTreeStructure a_treeNode)
		{
			if(a_treeNode == null)
			{
				return 0;
			}
			int count = 0;
			if(a_treeNode.m_children != null)
			{
					count = a_treeNode.m_children.Count;
			}
			return count;
		}
		/// <summary>
		/// Counts every descendant recursively, not counting the node itself. For example, a root
		/// with 2 children, one of which has 3 children, gives 3 + 2 = 5.
		/// </summary>
		public int GetAllChildrenCount(CustomTreeStructure a_treeNode)
		{
			if(a_treeNode==null)
			{
				return 0;
			}
			int count = 0;
			if(a_treeNode.m_children!= null && a_treeNode.m_children.Count >0)
			{
				for(int i =0; i<a_treeNode.m_children.Count; i++)
				{
					count+=GetAllChildrenCount(a_treeNode.m_children[i]);
				}
			}
			if(a_treeNode.m_children != null)
			{
				count += a_treeNode.m_children.Count;
			}
			return count;
		}
		private List<CustomTreeStructure> GetChildrenForNode(CustomTreeStructure a_treeNode)
		{
			if(a_treeNode== null)
			{
				return null;
			}
			if(a_treeNode.m_children!= null)
			{
				return a_treeNode.m_children;
			}
			return null;
		}
		
		/// <summary>
		/// Works top down: each child gets its parent link before its own subtree is walked. The
		/// root's own parent is left untouched.
		/// </summary>
		public void SetAllParents(CustomTreeStructure a_treeNode)
		{
			if (a_treeNode== null)
			{
				return;
			}
			
			//top down approach
			if(a_treeNode.HasChildren)
			{
				for(int i =0; i < a_treeNode.m_children.Count;i++)
				{
					a_treeNode.m_children[i].SetParent(a_treeNode);
					a_treeNode.m_children[i].SetAllParents(a_treeNode.m_children[i]);
				}
			}
		}
		private void SetParent(CustomTreeStructure a_treeNopde)
		{
			this.m_parent = a_treeNopde;
		}
		
		/// <summary>
		/// Collects the names from the nearest parent up to the root, each followed by a comma.
		/// </summary>
		private string GetAllParents(CustomTreeStructure a_treeNode)
		{
			string a_name = string.Empty;
			if(a_treeNode != null && a_treeNode.HasParent)
			{
				a_name = a_name+ a_treeNode.m_parent.name+",";
				a_name += GetAllParents(a_treeNode.m_parent);
			}
			return a_name;
		}
		private CustomTreeStructure GetParentForNode(CustomTreeStructure a_treeNode)
		{
			if(a_treeNode == null)
			{
				return null;
			}
			if(a_treeNode.HasParent && a_treeNode.m_parent!= null)
			{
				return a_treeNode.m_parent;
			}
			return null;
		}
		/// <summary>
		/// Uses the cursor; returns None when no cursor has been set.
		/// </summary>
		public eCharacterState GetActionForNode()
		{
			if( CurrentNode == null)
			{
				return eCharacterState.None;
			}
			return GetActionForNode(CurrentNode);
		}
		public eCharacterState GetActionForNode(CustomTreeStructure a_treeNode)
		{
			if(a_treeNode == null)
			{
				return eCharacterState.None;
			}
			return a_treeNode.m_actionType;
		}
	}
}
