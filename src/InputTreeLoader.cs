/*
 * Builds CustomTreeStructure nodes from hierarchical data read through the inherited
 * GetAllChildrenNodeNamesList and GetDataForNode helpers, using slash-separated paths. Each node
 * element supplies Swipe, Action, QTE, four timing values and HighPriority, and it may hold its
 * child nodes under a Children element. GetChildrenInputs recurses through the Children elements
 * to build whole subtrees, while GetTreeNodeForPath fills one node. None of these methods sets
 * parent links, so callers run SetAllParents on the result.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

using Custom.InputTree;
public class InputTreeLoader: XMLReaderBase
{
	public InputTreeLoader(string a_path, eParserType a_resourceType, bool a_shouldCheckLocal):base(a_path,a_resourceType, a_shouldCheckLocal, false)
	{
	}
	public List<string> GetAllChildrenInputNames(string a_path)//eInputTreeLevel1/Train
	{
		return	GetAllChildrenNodeNamesList(a_path + "/Children");
	}
	/// <summary>
	/// Returns true when the element at the path has at least one child element; the recursion
	/// passes it the "/Children" path of a node.
	/// </summary>
	public bool HasChildrenInputs(string a_path)//eInputTreeLevel1/Train
	{
		List<string> t_rootNodeNames =	GetAllChildrenNodeNamesList(a_path);
		if(t_rootNodeNames.Count > 0)
			return true;
		return false;
	}
	/// <summary>
	/// Reads only the first element under the path, and only that node's own fields; its children
	/// are not loaded. An empty name list makes the index throw.
	/// </summary>
	public CustomTreeStructure LoadBaseDataToTree(string a_path)//eInputTreeLevel1/Train
	{
		CustomTreeStructure a_parentNode = new CustomTreeStructure();
		List<string> t_rootNodeNames =	GetAllChildrenNodeNamesList(a_path);
		a_parentNode = GetTreeNodeForPath(a_path+"/"+t_rootNodeNames[0]);
		return a_parentNode;
	}
	/// <summary>
	/// Returns null rather than an empty list when the path has no child elements. For example, if
	/// A/Children holds B and C, then A.m_children becomes [B, C], each built recursively.
	/// </summary>
	public List<CustomTreeStructure> GetChildrenInputs(string a_path)//eInputTreeLevel1/Train
	{
		List<CustomTreeStructure> a_objRoutList = null;
		CustomTreeStructure a_objTreeNode = null;
		List<string> t_rootNodeNames =	GetAllChildrenNodeNamesList(a_path);
		if(t_rootNodeNames.Count >0)
		{
			a_objRoutList = new List<CustomTreeStructure>();
			foreach(string a_nodeName in t_rootNodeNames)
			{
				a_objTreeNode = GetTreeNodeForPath(a_path+"/"+a_nodeName);
				if(HasChildrenInputs(a_path+"/"+a_nodeName+"/Children"))
				{
					a_objTreeNode.m_children = GetChildrenInputs(a_path+"/"+a_nodeName+"/Children");
				}
				a_objRoutList.Add(a_objTreeNode);
			}
		}
		return a_objRoutList;
	}
	public CustomTreeStructure GetTreeNodeForPath(string a_path)
	{
		CustomTreeStructure a_objTreeNode = null;
		a_objTreeNode = new CustomTreeStructure();
		a_objTreeNode.SwipeDirection = Strings.ParseEnum<FingerGestures.SwipeDirection>(FingerGestures.SwipeDirection.None,GetDataForNode(a_path+"/Swipe")); 
		a_objTreeNode.ActionType = Strings.ParseEnum<eCharacterState>(eCharacterState.None,GetDataForNode(a_path+"/Action")); 
		a_objTreeNode.QTevent = GetDataForNode(a_path+"/QTE"); 
		// The node name mirrors its swipe direction, and GetAllParents output uses it.
		a_objTreeNode.name = a_objTreeNode.SwipeDirection.ToString();
		
		// float.Parse uses the invariant culture and throws on a missing or malformed value; the
		// window times are clamped to at least 0.01.
		float a_time = float.Parse(GetDataForNode(a_path+"/TimeLower"), CultureInfo.InvariantCulture); 
		a_objTreeNode.m_lowerTimeRange = a_time>0.01f?a_time:0.01f;
		
		a_time = float.Parse(GetDataForNode(a_path+"/TimeUpper"), CultureInfo.InvariantCulture); 
		a_objTreeNode.m_upperTimeRange = a_time>0.01f?a_time:0.01f;
		
		a_time = float.Parse(GetDataForNode(a_path+"/TimePush"), CultureInfo.InvariantCulture); 
		a_objTreeNode.m_pushTime = a_time>0.01f?a_time:0.01f;
		
		a_time = float.Parse(GetDataForNode(a_path+"/BlockInput"), CultureInfo.InvariantCulture); 
		// Unlike the three windows, a block time may be 0, and negative values become 0; for
		// example, -0.5 gives 0.
		a_objTreeNode.BloclInputTime = a_time>0f?a_time:0f;
		
		// Only the exact text "YES" sets the flag, so "yes" or a missing value gives false.
		a_objTreeNode.IsHighPriority = GetDataForNode(a_path+"/HighPriority") == "YES"?true:false;
		
		return a_objTreeNode;
	}
}
