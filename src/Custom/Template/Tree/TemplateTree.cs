/*
 * Models a tree in which each node holds a list of child nodes of the same type, a parent link and
 * a current-node cursor. Parent links are never set as children appear. SetAllParentsRecursively
 * must be run from the root to fill them depth first, and only then do HasParent, GetParent,
 * GetGrandParent and the ancestor list give results. Counting recurses down through the children
 * lists, and ancestor lookup climbs the parent links.
 */
using System;
using System.Collections.Generic;

namespace Custom.Template.Tree
{
		[Serializable]
		public class TemplateTree<T> 
		{
			List<TemplateTree<T>> m_childrenList;
			TemplateTree<T> m_parent;
			/// <summary>
			/// Cursor into the tree; SetCurrentNode ignores null, so assigning null through
			/// CurrentNode leaves the old node in place.
			/// </summary>
			TemplateTree<T> m_currentNode;
			
			public List<TemplateTree<T>> Children
			{
				get{return m_childrenList;}
			}
			
			public bool HasParent
			{
				get{return m_parent != null ? true : false;}
			}
			
			public bool HasChildren
			{
				get{return m_childrenList != null && m_childrenList.Count > 0 ? true : false ;}
			}
			
			public TemplateTree<T> GetParent
			{
				get{ return this.HasParent ? m_parent : null; }
			}
			
			/// <summary>
			/// Returns null when either the parent link or the parent's own parent link is missing.
			/// </summary>
			public TemplateTree<T> GetGrandParent
			{
				get{return this.HasParent && this.GetParent.HasParent ? m_parent.GetParent : null;}
			}
			
			public TemplateTree<T> CurrentNode
			{
				get{return m_currentNode;}
				set{SetCurrentNode(value);}
			}
			
			public void SetCurrentNode(TemplateTree<T> a_treeNode)
			{
				if(a_treeNode != null)
				{
					m_currentNode = a_treeNode;
				}
			}
			
			int GetChildrenCountForNode(TemplateTree<T> a_treeNode)
			{
				if(a_treeNode == null)
				{
					return 0;
				}
				
				int _childrenCount = 0;
				
				if(a_treeNode.m_childrenList != null)
				{
					_childrenCount = a_treeNode.m_childrenList.Count;
				}
				
				return _childrenCount;
			}
			
			/// <summary>
			/// Counts every descendant but not the node itself. For example, a root with children A
			/// and B, where A has three children, gives 0 + 3 + 0 from the recursion plus 2 direct
			/// children, totalling 5.
			/// </summary>
			public int GetRecursiveChildrenCountForNode(TemplateTree<T> a_treeNode)
			{
				if(a_treeNode == null)
				{
					return 0;
				}
				
				int _childrenCount = 0;
				
				if(a_treeNode.m_childrenList != null && a_treeNode.m_childrenList.Count > 0)
				{
					for(int i = 0; i < a_treeNode.m_childrenList.Count; ++i)
					{
						_childrenCount += GetRecursiveChildrenCountForNode(a_treeNode.m_childrenList[i]);
					}

					_childrenCount += a_treeNode.m_childrenList.Count;
				}
				return _childrenCount;
			}
			
			List<TemplateTree<T>> GetChildrenForNode(TemplateTree<T> a_treeNode)
			{
				if(a_treeNode == null)
				{
					return null;
				}
				
				if(a_treeNode.m_childrenList != null)
				{
					return a_treeNode.m_childrenList;
				}
				
				return null;
			}
			
			void SetParent(TemplateTree<T> a_treeNopde)
			{
				m_parent = a_treeNopde;
			}
			
			/// <summary>
			/// Each child's parent is set before descending into it, so the whole subtree is linked
			/// in one pass from the root. A null node or a leaf ends that branch.
			/// </summary>
			public void SetAllParentsRecursively(TemplateTree<T> a_treeNode)
			{
				if(a_treeNode == null)
				{
					return;
				}
				
				if(a_treeNode.HasChildren)
				{
					for(int i = 0; i < a_treeNode.m_childrenList.Count; ++i)
					{
						a_treeNode.m_childrenList[i].SetParent(a_treeNode);
						a_treeNode.m_childrenList[i].SetAllParentsRecursively(a_treeNode.m_childrenList[i]);
					}
				}
			}
			
			TemplateTree<T> GetParentForNode(TemplateTree<T> a_treeNode)
			{
				if(a_treeNode == null)
				{
					return null;
				}
				
				if(a_treeNode.HasParent && a_treeNode.m_parent != null)
				{
					return a_treeNode.m_parent;
				}
				
				return null;
			}
			
			/// <summary>
			/// Returns ancestors nearest first, ending at the root. A null node or a root gives an
			/// empty list.
			/// </summary>
			List<TemplateTree<T>> GetAllParentsByName(TemplateTree<T> a_treeNode)
			{
				List<TemplateTree<T>> _allParents = new List<TemplateTree<T>>();
				
				if(a_treeNode != null && a_treeNode.HasParent)
				{
					_allParents.Add(a_treeNode.m_parent);
					_allParents.AddRange(GetAllParentsByName(a_treeNode.m_parent));
				}
				
				return _allParents;
			}
		}
}
