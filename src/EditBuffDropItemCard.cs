/*
 * A buff-card drag-and-drop item for NGUI that moves buff cards between a scroll list and a grid
 * of slots, keeping the buff inventory and each slot's display in step. Scroll-list cards are told
 * apart by a "clone" name, and slot cards by a name that is exactly a buff enum name.
 * OnDragDropStart works out which buff is being dragged and stores it in eDragBuff, which
 * OnDragDropRelease then relies on. On release, ConsumeBuff takes a buff out of the inventory when
 * one is placed from the list, and RestoreBuff gives it back when a slot card is removed or
 * replaced. UpdateParent re-seats a card under another slot during a swap.
 */
using UnityEngine;

public class EditBuffDropItemCard : UIDragDropItem
{
    /// <summary>
    /// Holds the name of the card being dragged; it is set on every drag start and parsed into
    /// eDragBuff.
    /// </summary>
    string dragBuffName = "NONE";
    eBuffs eDragBuff = eBuffs.NONE;
    /// <summary>
    /// Raised with the affected buff after every inventory change made by RestoreBuff or
    /// ConsumeBuff, so listeners can refresh buff counts or icons.
    /// </summary>
    public static event System.Action <eBuffs> buffValueChanged;
    protected override void OnDragDropStart()
    {
        base.OnDragDropStart();
        Debug.LogError("OnDragDropStart Card Name >>"+gameObject.name);
        // A scroll-list card is a clone, so its name carries Unity's "(Clone)" suffix. For
        // example, "X(Clone)" is cut at '(' to give "X". The result must be a valid eBuffs name,
        // or Enum.Parse below throws.
        if (gameObject.name.ToLower().Contains("clone"))
        {	
	        dragBuffName=gameObject.name.Substring(0,gameObject.name.IndexOf('('));
        }
        else
        {
        	// Dragging a card out of a slot at once shows that slot as empty: the NONE sprite, the
        	// NONE title in red, and the NONE vfx toggled. mParent.parent is the slot holder that
        	// contains buff_holder and buff_name.
        	mParent.parent.Find("buff_holder/Sprite").GetComponent<UISprite>().spriteName = eBuffs.NONE.ToString().ToLower();
			Utility.FindTransform(mParent.parent, "buff_name").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get(eBuffs.NONE+ "_BUFF_title");
			Utility.FindTransform(mParent.parent, "buff_name").GetComponent<UILabel>().color = Color.red;
			Utility.FindTransform(mParent.parent.Find("buff_holder/vfx_holder"), eBuffs.NONE.ToString().ToLower() + "_vfx").GetComponent<ToggleGameObject>().Toggle();
			dragBuffName=gameObject.name;
        }
		Debug.Log(">>"+dragBuffName);
		eDragBuff=(eBuffs)System.Enum.Parse(typeof(eBuffs),dragBuffName);
		Debug.Log("OnDragDropStart  eDragBuff>>"+eDragBuff);
		// Resets the card to full scale while it is dragged; placed slot cards are set to 0.8
		// scale.
		gameObject.transform.localScale=Vector3.one;
    }

    protected override void OnDragDropRelease(GameObject surface)
    {	
    	Debug.Log("eDragBuff>>"+eDragBuff);
    	// With no surface, a list card goes through the base release only. A slot card is
    	// destroyed and its buff is returned to the inventory.
    	if(surface==null)//not dragged on surface
		{
			Debug.Log("No Surface Present --- ");
			if(gameObject.name.ToLower().Contains("clone"))
			{
				Debug.Log("sroll list to no surface ");
				base.OnDragDropRelease(surface);
			}else
			{
				Debug.Log("slot to no surface ");
				RestoreBuff(gameObject.transform,eDragBuff);
				Globals.PlayButtionClickSounds(eGroopName.MenuSFX,eSoundName.T3_sfx_card_removed);
			}	
		} 
		else 
		{
			Debug.Log("surface --->> "+surface.name+" dropped item"+gameObject.name);
			// A drop counts as landing on a slot if it hits the slot background itself or any card
			// already sitting in that slot's SlotGrid.
			if(surface.name.Contains("slotBg_")||surface.transform.parent.name.Contains("SlotGrid"))
	        {
	        	Debug.Log("dropped on "+surface.name);
	        	if(gameObject.name.ToLower().Contains("clone"))
	        	{
		        	// Picks the grid that holds slot cards: the SlotGrid child of a slotBg_
		        	// background, or the parent of the card that was hit.
		        	Transform slotBg=surface.name.Contains("slotBg_")?Utility.FindTransform(surface.transform,"SlotGrid"):surface.transform.parent;
		        	
		        	// An empty slot receives a fresh popup card. The dragged list clone is not
		        	// itself reused in the slot.
		        	if(slotBg.childCount==0)// add first buff on empty slot
		        	{
		        		BuffCardHandler temp = Globals.InstantiateBuffCard(eDragBuff,slotBg, eCardType.POPUP);
		        		temp.gameObject.AddComponent<UIDragScrollView>();
		        		temp.transform.localScale=new Vector3(0.8f,0.8f,1);
		        		// Each placed card gets its own EditBuffDropItemCard and a drag scroll
		        		// view. This lets it be dragged again later and take the slot-card
		        		// branches, because its name is the buff name rather than a clone name.
		        		EditBuffDropItemCard temp_itemDragDropAdded= temp.gameObject.AddComponent<EditBuffDropItemCard>();
		        		temp_itemDragDropAdded.restriction=Restriction.None;
		        		temp.GetComponent<BoxCollider>().enabled=true;

		        		slotBg.parent.Find("buff_holder/Sprite").GetComponent<UISprite>().spriteName = eDragBuff.ToString().ToLower();
						Utility.FindTransform(slotBg.parent, "buff_name").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get(eDragBuff+ "_title");
						Utility.FindTransform(slotBg.parent, "buff_name").GetComponent<UILabel>().color = Color.white;
						Utility.FindTransform(slotBg.parent.Find("buff_holder/vfx_holder"), eDragBuff.ToString().ToLower() + "_vfx").GetComponent<ToggleGameObject>().Toggle();

						// The card is created and the slot display is updated before the inventory
						// is checked. ConsumeBuff may still undo the display or mark the card for
						// purchase when none is owned.
						ConsumeBuff(eDragBuff,temp);
						Globals.PlayButtionClickSounds(eGroopName.MenuSFX,eSoundName.T3_sfx_card_assign);

		        	}else 
		        	{
			        	// The card already in the slot is read as a buff by its name. Dropping the
			        	// same buff does nothing; a different buff replaces the old one.
			        	if(eDragBuff != (eBuffs)System.Enum.Parse(typeof (eBuffs), slotBg.GetChild(0).name)) //add diff buff 
			        	{
			        		BuffCardHandler temp = Globals.InstantiateBuffCard(eDragBuff,slotBg, eCardType.POPUP);
			        		temp.gameObject.AddComponent<UIDragScrollView>();
			        		temp.transform.localScale=new Vector3(0.8f,0.8f,1);
			        		EditBuffDropItemCard temp_itemDragDropAdded= temp.gameObject.AddComponent<EditBuffDropItemCard>();
			        		temp_itemDragDropAdded.restriction=Restriction.None;
			        		temp.GetComponent<BoxCollider>().enabled=true;

			        		slotBg.parent.Find("buff_holder/Sprite").GetComponent<UISprite>().spriteName = eDragBuff.ToString().ToLower();
							Utility.FindTransform(slotBg.parent, "buff_name").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get(eDragBuff+ "_title");
							Utility.FindTransform(slotBg.parent, "buff_name").GetComponent<UILabel>().color = Color.white;
							Utility.FindTransform(slotBg.parent.Find("buff_holder/vfx_holder"), eDragBuff.ToString().ToLower() + "_vfx").GetComponent<ToggleGameObject>().Toggle();
			        		
			        		// The old card is destroyed and its buff returned to the inventory
			        		// before the new buff is taken, so a replacement nets out as one in
			        		// and one out.
			        		RestoreBuff(slotBg.GetChild(0),(eBuffs)System.Enum.Parse(typeof (eBuffs), slotBg.GetChild(0).name));

			        		ConsumeBuff(eDragBuff,temp);
							Globals.PlayButtionClickSounds(eGroopName.MenuSFX,eSoundName.T3_sfx_card_shuffle);
			        	}else
			        	{
			        		Debug.Log("Same buff exists do nothing >>"+eDragBuff);
			        	}
		        	}
		        }else 
		        {
		        	Debug.Log("slot to slot");//slot to slot
		        	// This branch handles a slot card dropped on another slot.
		        	gameObject.transform.localScale = new Vector3(0.8f,0.8f,1);
		        	Transform slotBg=surface.name.Contains("slotBg_")?Utility.FindTransform(surface.transform,"SlotGrid"):surface.transform.parent;
		        	// Moving into an empty slot builds a new card there and destroys the dragged
		        	// one. The inventory is not touched, because the buff only changes slots.
		        	if(slotBg.childCount==0)// slot is empty
		        	{
		        		Debug.Log("slot empty");
		        		BuffCardHandler temp = Globals.InstantiateBuffCard(eDragBuff,slotBg, eCardType.POPUP);
		        		temp.gameObject.AddComponent<UIDragScrollView>();
		        		temp.transform.localScale=new Vector3(0.8f,0.8f,1);
		        		EditBuffDropItemCard temp_itemDragDropAdded= temp.gameObject.AddComponent<EditBuffDropItemCard>();
		        		temp_itemDragDropAdded.restriction=Restriction.None;
		        		temp.GetComponent<BoxCollider>().enabled=true;

		        		slotBg.parent.Find("buff_holder/Sprite").GetComponent<UISprite>().spriteName = eDragBuff.ToString().ToLower();
						Utility.FindTransform(slotBg.parent, "buff_name").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get(eDragBuff+ "_title");
						Utility.FindTransform(slotBg.parent, "buff_name").GetComponent<UILabel>().color = Color.white;
						Utility.FindTransform(slotBg.parent.Find("buff_holder/vfx_holder"), eDragBuff.ToString().ToLower() + "_vfx").GetComponent<ToggleGameObject>().Toggle();
						// The source slot's display was already reset to NONE at drag start, so no
						// further update is needed for it here.
						NGUITools.Destroy(gameObject);
						Globals.PlayButtionClickSounds(eGroopName.MenuSFX,eSoundName.T3_sfx_card_assign);

		        	}else
		        	{
		        		// On a swap, the target slot's card is moved under this card's old grid,
		        		// and both slot displays are rewritten from the card names. Inventory
		        		// counts stay unchanged.
		        		Debug.Log("slot not empty swap buff "+slotBg.childCount);
		        		Debug.Log("card name>"+gameObject.name+" P>>"+mParent.name+" PP>>"+mParent.parent.name);
		        		EditBuffDropItemCard temp_itemDragDrop =slotBg.GetChild(0).GetComponent<EditBuffDropItemCard>();

						// The other card must be moved before this card's own UpdateParent call.
						// That call overwrites mParent, which is still needed here as the source
						// grid.
						temp_itemDragDrop.UpdateParent(mParent);
						mParent.parent.Find("buff_holder/Sprite").GetComponent<UISprite>().spriteName = temp_itemDragDrop.gameObject.name.ToLower();
						Utility.FindTransform(mParent.parent, "buff_name").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get(temp_itemDragDrop.gameObject.name+ "_title");
						Utility.FindTransform(mParent.parent, "buff_name").GetComponent<UILabel>().color = Color.white;
						Utility.FindTransform(mParent.parent.Find("buff_holder/vfx_holder"), temp_itemDragDrop.gameObject.name.ToLower() + "_vfx").GetComponent<ToggleGameObject>().Toggle();

						UpdateParent(slotBg);
						slotBg.parent.Find("buff_holder/Sprite").GetComponent<UISprite>().spriteName = gameObject.name.ToLower();
						Utility.FindTransform(slotBg.parent, "buff_name").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get(gameObject.name+ "_title");
						Utility.FindTransform(slotBg.parent, "buff_name").GetComponent<UILabel>().color = Color.white;
						Utility.FindTransform(slotBg.parent.Find("buff_holder/vfx_holder"), gameObject.name.ToLower() + "_vfx").GetComponent<ToggleGameObject>().Toggle();
						Globals.PlayButtionClickSounds(eGroopName.MenuSFX,eSoundName.T3_sfx_card_shuffle);
		        	}
		        }
		        // The base release is called for every drop on a slot, whatever branch was taken
		        // above.
		        base.OnDragDropRelease(surface);
	        }
	        else if (surface.transform.parent.name == "ScrollGrid")
	        {
	        	Debug.Log("dropped on scroll list");
	        	// A list card dropped back on the list is just discarded. A slot card dropped
	        	// there clears its slot and returns its buff.
	        	if(gameObject.name.ToLower().Contains("clone"))
				{
					Debug.Log("scroll list to scroll list");
					NGUITools.Destroy(gameObject);
				}else
				{
					Debug.Log("slot to scroll list");
					
					Debug.Log("card name>"+gameObject.name+" PP>>"+mParent.parent.name+" PPP>>"+mParent.parent.parent.name);
					
					mParent.parent.Find("buff_holder/Sprite").GetComponent<UISprite>().spriteName = eBuffs.NONE.ToString().ToLower();
					Utility.FindTransform(mParent.parent, "buff_name").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get(eBuffs.NONE+ "_BUFF_title");
					Utility.FindTransform(mParent.parent, "buff_name").GetComponent<UILabel>().color = Color.red;
					Utility.FindTransform(mParent.parent.Find("buff_holder/vfx_holder"), eBuffs.NONE.ToString().ToLower() + "_vfx").GetComponent<ToggleGameObject>().Toggle();

					RestoreBuff(gameObject.transform,eDragBuff);
					Globals.PlayButtionClickSounds(eGroopName.MenuSFX,eSoundName.T3_sfx_card_removed);
				}
	        }else
	        {
	        	Debug.Log("Draged on not konwn surface");
	        	// An unknown surface is treated like a drop on nothing. Note that the slot display
	        	// was already reset at drag start.
	        	if(gameObject.name.ToLower().Contains("clone"))
				{
					Debug.Log("sroll list to not konwn surface ");
					base.OnDragDropRelease(surface);
				}else
				{
					Debug.Log("slot to not konwn surface ");
					RestoreBuff(gameObject.transform,eDragBuff);
					Globals.PlayButtionClickSounds(eGroopName.MenuSFX,eSoundName.T3_sfx_card_removed);
				}
	        }
		}
    }

	/// <summary>
	/// Destroys the given card and puts one of the given buff back into the inventory. The buff is
	/// passed in explicitly, because the card being destroyed may not be the one being dragged.
	/// </summary>
	void RestoreBuff(Transform buffTrans,eBuffs ebuff)
	{
			NGUITools.Destroy(buffTrans.gameObject);

			Debug.Log("removed bufff add to inventory>>"+ebuff);
			SecureData.PlayerGameData.Instance.temp_IncreaseBuffCardByValue(ebuff, 1);

			//****added for buff icon update on  remove
			if (buffValueChanged != null) {
				buffValueChanged (ebuff);
			}
	}

	void ConsumeBuff(eBuffs ebuff,BuffCardHandler attachedBuff)
	{
		Debug.Log("buff added on slot>>"+ebuff);
		// A buff is taken only while the owned quantity is above zero. Otherwise the card stays
		// placed until one of the zero-stock branches below deals with it.
		if(SecureData.PlayerGameData.Instance.temp_GetBuffCardQuantity(ebuff)>0)// if buff quantity is > 0
		{
			SecureData.PlayerGameData.Instance.temp_DecreaseBuffCardByValue(ebuff, 1);
			//****added for buff icon update on  consume
			if (buffValueChanged != null) {
				buffValueChanged (ebuff);
			}
		}	
		else if(ebuff==eBuffs.THUG_WAYS)//if buff quantity is 0
		{
			//show popup msg
			string[] buttonTextArray = new string[]	{I2.Loc.ScriptLocalization.Get("ok_text").ToUpper()};
			PopUpController.ButtonStates[] buttonStateArray = new PopUpController.ButtonStates[1];
			GameObject _msgBoxGraphics=(GameObject)Instantiate(AssetBundles.LoadResource("Prefabs/LaurenImage", typeof(GameObject)));// (i.e. just to show some content in msg box graphics)
			string p_fullMsgText=I2.Loc.ScriptLocalization.Get("thug_ways_buy_popup_description");
			PopUpController.Instance.ShowImgMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON,I2.Loc.ScriptLocalization.Get("thug_ways_buy_popup_heading"),
				p_fullMsgText,
				null,null,false,buttonTextArray,buttonStateArray,_msgBoxGraphics.transform);

			// The card's parent is the SlotGrid, and its grandparent is the slot holder whose
			// display is reset.
			Transform slotHolder = attachedBuff.transform.parent.parent;
			slotHolder.Find("buff_holder/Sprite").GetComponent<UISprite>().spriteName = eBuffs.NONE.ToString().ToLower();
			Utility.FindTransform(slotHolder, "buff_name").GetComponent<UILabel>().text = I2.Loc.ScriptLocalization.Get(eBuffs.NONE+ "_BUFF_title");
			Utility.FindTransform(slotHolder, "buff_name").GetComponent<UILabel>().color = Color.red;
			Utility.FindTransform(slotHolder.Find("buff_holder/vfx_holder"), eBuffs.NONE.ToString().ToLower() + "_vfx").GetComponent<ToggleGameObject>().Toggle();

			Destroy(attachedBuff.gameObject);
		}else{
			// For any other buff with none owned, the card is renamed with a "_purchasing" suffix
			// and the purchase popup is opened for the shop item named after the buff. Because of
			// the suffix, the card's name no longer parses as a buff.
			attachedBuff.gameObject.name=attachedBuff.gameObject.name+"_purchasing";
			SecureData.ShopData.ShopItemData p_ItemData = SecureData.ShopData.Instance.GetItemDataFromItemName(ebuff.ToString());
		    SecureData.InAppPurchase.Instance.ShowProductPurchasePopup(p_ItemData.m_ProductID);
		}
	}

	/// <summary>
	/// Reparents this card under newParent and then refreshes the cached mParent, grid and table.
	/// Later drags and repositioning then act on the new slot.
	/// </summary>
	public void UpdateParent(Transform newParent)
	{
		mTrans.parent=newParent;
		Vector3 pos = mTrans.localPosition;
		// The local z is zeroed after reparenting, so the card sits flat in the new grid's plane.
		pos.z = 0;// 0f
		mTrans.localPosition = pos;
		mParent=mTrans.parent;

		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
        mTable = NGUITools.FindInParents<UITable>(mParent);
        
        if (mDragScrollView != null)
            mDragScrollView.enabled = true;

        if(mCollider!=null)
        {	
        	mCollider.enabled = true;
        }

        // The parent is marked as changed, and repositionNow is set on the grid or table. The new
        // layout then places the card in the next layout pass.
        NGUITools.MarkParentAsChanged(gameObject);

        if (mTable != null)
            mTable.repositionNow = true;
        if(mGrid!=null)
        	mGrid.repositionNow = true;
	}
}
