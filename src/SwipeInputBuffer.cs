/*
 * Turns swipe directions into queued move nodes using one input tree per player in the tag team.
 * Start loads the trees from XML resources named after each robot and creates a primary queue of
 * capacity 5 and a secondary queue of capacity 10. AddInputToBuffer steps the active tree. On a
 * match it arms three timers that Update checks against Time.realtimeSinceStartup, so time scaling
 * has no effect on them: push sends the current node to a queue by priority, flush returns the
 * tree to its root, and block ends an input lock. While the buffer is locked, raw directions
 * bypass the tree and go to QTEventManager.
 */
using UnityEngine;
using System.Collections.Generic;
using Custom.Template.Tree;
using Custom.Template.Queue;
using Custom.InputTree;

public class SwipeInputBuffer : MonoBehaviour
{
	[Range (0f, 2f)] public float m_minRangeTimer;
	[Range (0f, 2f)] public float m_bufferFlushTimer;
	[Range (0f, 1f)] public float m_inputPushTimer;

	/// <summary>
	/// Index into m_tree selecting the player whose tree receives swipes. ClearInputBuffer and
	/// UnBlockInput reset it to 0.
	/// </summary>
	int m_activeIndex;

	/// <summary>
	/// Paired fields: m_pushTimer, m_bufferFlush and m_blockTimer hold start timestamps.
	/// m_inputPushTimer, m_bufferFlushTimer and m_inputBlockTimer hold the matching durations in
	/// seconds.
	/// </summary>
	float m_minTimer;
	float m_bufferFlush;
	float m_pushTimer;
	float m_blockTimer;
	float m_inputBlockTimer;

	bool m_shouldCheckForBufferFlush = true;
	bool m_shouldPushInput;
	bool m_shouldBlockInput;
	bool m_shouldLockBuffer;
	bool m_shouldUpdateBuffers = true;

	static SwipeInputBuffer instance = null;

	BasicGesturesSample m_basicGestureSample;
	List<CustomTreeStructure> m_tree;

	CustomQueueStructure m_primaryBuffer;
	CustomQueueStructure m_secondaryBuffer;

	AnimationController m_animController;

	public static void Init () //to initialize from gesture input
	{
		instance = Instance;
	}

	/// <summary>
	/// Creates the "Gesture Input Handler" object from a resource if no object has that name. It
	/// then reuses the component on an existing "Swipe Input Buffer" object, or creates that object
	/// with a new component.
	/// </summary>
	public static SwipeInputBuffer Instance
	{
		get
		{
			if (instance == null) 
			{
				GameObject _gestureObj = null;

				_gestureObj = GameObject.Find("Gesture Input Handler");
				if(_gestureObj == null)
				{
					var m_gestureManager = Instantiate(AssetBundles.LoadResource("SwipeInput/Gesture Input Handler")) as GameObject;
					m_gestureManager.name = "Gesture Input Handler";
				}

				_gestureObj = null;
				_gestureObj = GameObject.Find("Swipe Input Buffer");

				if(_gestureObj == null)
				{
					var _obj = new GameObject();
					_obj.name = "Swipe Input Buffer";
					instance = _obj.AddComponent<SwipeInputBuffer>();
				}
				else
				{
					instance = _gestureObj.GetComponent<SwipeInputBuffer>();
				}
			}
			
			return instance;
		}
	}

	#region Properties

	public int ActiveIndex
	{
		get{return m_activeIndex;}
		// Needs Start to have run, since it uses m_tree and both queues. ClearInputBuffer forces
		// the index to 0, so the new index is stored only afterwards, and then that tree is reset
		// to its own root.
		set
		{ 
			InitMembers();
			ClearInputBuffer();
			m_activeIndex = value;
			m_tree[m_activeIndex].SetCurrentNode(m_tree[m_activeIndex]);
			ClearBufferQueues();
		}
	}

	public bool IsLongTap
	{
		get{ return m_basicGestureSample != null ? m_basicGestureSample.IsLongTap : false;}
	}

	public bool IsDualLongTap
	{
		get{ return m_basicGestureSample != null ? m_basicGestureSample.IsDualLongTap : false;}
	}

	public bool IsTap
	{
		get{ return m_basicGestureSample != null ? m_basicGestureSample.IsTap : false;}
	}

	public bool IsSwipe
	{
		get{ return m_basicGestureSample != null ? m_basicGestureSample.IsSwipe : false;}
	}

	public bool ShouldRecordTap
	{
		get{ return m_basicGestureSample != null ? m_basicGestureSample.ShouldRecordTap : false;}
		// There is no null check here, so Init(BasicGesturesSample) must run before this is set.
		set{ m_basicGestureSample.ShouldRecordTap = value;}
	}

	public bool ShouldBlockInput
	{
		get{return m_shouldBlockInput;}
		set{m_shouldBlockInput = value;}
	}

	public bool ShouldLockBuffer
	{
		get{return m_shouldLockBuffer;}
		set{ m_shouldLockBuffer = value;}
	}

	public bool ShouldUpdateBuffers
	{
		get{return m_shouldUpdateBuffers;}
		set{m_shouldUpdateBuffers = value;}
	}

	public CustomQueueStructure PrimaryBuffer
	{
		get{return m_primaryBuffer;}
	}

	public CustomQueueStructure SecondaryBuffer
	{
		get{return m_secondaryBuffer;}
	}

	#endregion

	void Start()
	{
		InitMembers();
		LoadXml(TagTeamController.GetInstance().GetPlayerList().Count);

		m_primaryBuffer = new CustomQueueStructure(5);
		m_secondaryBuffer = new CustomQueueStructure(10);
	}

	#region InitMembers
	/// <summary>
	/// Also zeroes the inspector-set ranges, so values from the inspector last only until the first
	/// swipe match overwrites them.
	/// </summary>
	void InitMembers()
	{
		m_minRangeTimer = 0;
		m_bufferFlushTimer = 0;
		m_inputPushTimer = 0;
		
		m_minTimer = 0;
		m_bufferFlush = 0;
		m_pushTimer = 0;

		m_shouldCheckForBufferFlush = true;
		m_shouldPushInput = false;
		m_shouldLockBuffer = false;
	}

	public void Init(BasicGesturesSample a_gestureClass)
	{
		m_basicGestureSample = a_gestureClass;
	}

	public void Init(AnimationController a_animationcontroller)
	{	
		m_animController = a_animationcontroller;
	}

	#endregion

	#region LoadXML
	/// <summary>
	/// Builds one tree per player by index, so m_tree[i] belongs to player i. Each root gets its
	/// children from "root/None/Children", then its cursor is set to itself and its parent links
	/// are filled.
	/// </summary>
	void LoadXml(int a_count = 1)
	{
		m_tree = new List<CustomTreeStructure>();

		for(int i = 0; i < a_count; i++)
		{
			InputTreeLoader input = null;
			input = new InputTreeLoader ("SwipeInput/InputData/" + TagTeamController.GetInstance().GetPlayerList()[i].m_acRobot.CardInfo.RobotName, XMLReaderBase.eParserType.LOCAL_DATA, true);
			
			if(input == null)
			{
				input = new InputTreeLoader ("SwipeInput/InputData/" + "default", XMLReaderBase.eParserType.LOCAL_DATA, true);
			}
			
			CustomTreeStructure root = input.LoadBaseDataToTree ("root");
			m_tree.Add(root);
			
			if(input.HasChildrenInputs("root/None/Children"))
			{
				m_tree[i].m_children = input.GetChildrenInputs("root/None/Children");
			}
			
			m_tree[i].SetCurrentNode(m_tree[i]);
			m_tree[i].SetAllParents(m_tree[i]);
		}
	}
	#endregion

	#region Update
	void Update()
	{
		if(m_shouldBlockInput)
		{
			if(m_inputBlockTimer > 0)
			{
				// Unblocks once start + duration <= now. For example, a 0.5 s block started at
				// 10.0 ends on the first frame at or after 10.5.
				if(m_blockTimer <= Time.realtimeSinceStartup - m_inputBlockTimer)
				{
					UnBlockInput();
				}
			}
		}
			

		if(m_shouldPushInput)
		{
			if(m_pushTimer <= Time.realtimeSinceStartup - m_inputPushTimer)
			{
				PushInput();
			}
		}

		if(m_shouldCheckForBufferFlush)
		{
			// A node whose upper range is 0 never flushes on time; the tree stays on that node
			// until something else clears it.
			if(m_bufferFlushTimer > 0)
			{
				if(m_bufferFlush <= Time.realtimeSinceStartup - m_bufferFlushTimer)
				{
					ClearInputBuffer();
				}
			}
		}
	}
	#endregion

	#region TreeParsing
	public void AddInputToBuffer(FingerGestures.SwipeDirection a_value)
	{		
		if(GameStateMachine.GetState() == GameState.GamePaused)
			return;

		if(m_shouldBlockInput)
			return;	

		if(m_shouldLockBuffer)
		{
			TransmitInputToPlayer(a_value);
			return;
		}

		// Left and Right are merged into one combined flag, so a tree entry for that flag matches
		// a horizontal swipe in either direction.
		if(a_value == FingerGestures.SwipeDirection.Left || a_value == FingerGestures.SwipeDirection.Right)
		{
			a_value = FingerGestures.SwipeDirection.Left | FingerGestures.SwipeDirection.Right;
		}


		// When the tree accepts the input, CurrentNode is now the matched node, and its push time,
		// time ranges and block time arm the timers below.
		if(m_tree[m_activeIndex].AddInputToBuffer(a_value))
		{
			m_shouldPushInput = true;
			m_pushTimer = Time.realtimeSinceStartup;
			m_inputPushTimer = m_tree[m_activeIndex].CurrentNode.m_pushTime;

			m_minTimer = Time.realtimeSinceStartup;
			m_minRangeTimer = m_tree[m_activeIndex].CurrentNode.m_lowerTimeRange;

			m_shouldCheckForBufferFlush = true;
			m_bufferFlushTimer = m_tree[m_activeIndex].CurrentNode.m_upperTimeRange;
			m_bufferFlush = Time.realtimeSinceStartup;

			if(m_tree[m_activeIndex].CurrentNode.BloclInputTime > 0)
			{
				BlockInputs(m_tree[m_activeIndex].CurrentNode.BloclInputTime);
			}

		}
	}

	/// <summary>
	/// Sets tree 0 back to its root and stops the flush check. It does not touch the queues or the
	/// block state.
	/// </summary>
	public void ClearInputBuffer()
	{
		m_activeIndex = 0;
		m_tree[m_activeIndex].SetCurrentNode(m_tree[m_activeIndex]);
		m_shouldCheckForBufferFlush = false;
	}

	public void ClearBufferQueues()
	{
		m_primaryBuffer.ClearQueue();
		m_secondaryBuffer.ClearQueue();
	}

	/// <summary>
	/// Blocking comes first so that the block timer starts now. The tree and the queues are then
	/// emptied.
	/// </summary>
	public void ClearAndBlockAllInputs(float a_blokTime)
	{
		BlockInputs(a_blokTime);
		ClearInputBuffer();
		ClearBufferQueues();
	}

	void BlockInputs(float a_time)
	{
		m_shouldBlockInput = true;
		m_blockTimer = Time.realtimeSinceStartup;
		m_inputBlockTimer = a_time;
	}

	//Call to push the given node and store it in the queue
	public void PushInput()
	{
		// High-priority nodes go to the primary queue (capacity 5) and all others to the secondary
		// queue (capacity 10). Clearing m_shouldPushInput makes each match push only once.
		if(m_tree[m_activeIndex].CurrentNode.IsHighPriority)
		{
			m_primaryBuffer.Enqueue(m_tree[m_activeIndex].CurrentNode);
		}
		else
		{
			m_secondaryBuffer.Enqueue(m_tree[m_activeIndex].CurrentNode);
		}
		
		m_shouldPushInput = false;
	}
	#endregion



	#region OnPatternRecognised

	void TransmitInputToPlayer(FingerGestures.SwipeDirection a_value)
	{
		QTEventManager.Instance.ReceiveInputs(a_value);
	}

	#endregion

	/// <summary>
	/// Fully resets input once the block ends: tree 0 is back at its root, both queues are empty
	/// and tap recording is off. m_basicGestureSample must already be set through Init.
	/// </summary>
	public void UnBlockInput()
	{
		m_shouldBlockInput = false;
		m_activeIndex = 0;
		ClearInputBuffer();
		ClearBufferQueues();
		m_basicGestureSample.ShouldRecordTap = false;

		m_blockTimer = 0;
		m_inputBlockTimer = 0;
	}
}
