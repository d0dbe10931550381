/*
 * Holds one pack's identifier and its item list. The constructor starts the list empty, and
 * ToString renders the id line followed by every item's own string form.
 */
using System.Collections.Generic;
using SecureData;
using UnityEngine;

namespace SecureData
{
	//single pack structure with contents
	public class StructPackInfo
	{
		#region public members
		public ePackCardID packId = ePackCardID.None;
		public List<StructPackItem> m_objPackContentsList;
		#endregion
		#region constructor
		public StructPackInfo()
		{
			m_objPackContentsList = new List<StructPackItem>();
		}
		/// <summary>
		/// Clears and drops the list reference at collection, checking for null first.
		/// </summary>
		~StructPackInfo()
		{
			if(m_objPackContentsList != null){
				m_objPackContentsList.Clear();
				m_objPackContentsList = null;
			}
		}
		#endregion
		#region override functions
		public override string ToString()
		{
			string str = string.Format("packId {0} \n",packId);
			if(m_objPackContentsList!=null){
				foreach(StructPackItem _objItem in m_objPackContentsList){
					// Items are concatenated with no separator, so line layout depends on each
					// item's ToString.
					str+=_objItem;
				}
			}
			return str;
		}
		#endregion
	}
}
