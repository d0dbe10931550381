/*
 * Holds price and support-card data and drives one prefight card view. SetCard finds the card's
 * child widgets on its first call and tints each icon and value white or grey from the card's
 * flags. For opponent cards it hides the energy group instead, and it sets the card's x scale to
 * zero. The two Animate methods then add ping-pong scale tweens to whichever widgets SetCard left
 * white, so they must run after SetCard.
 */
using UnityEngine;

public class PriceStructure
{
    public ePurchaseType picedIn;
    public string originalPrice;
    public string discountPrice;
}

/// <summary>
/// Each pair of flags drives one widget pair: the Available flag tints the icon and the Boosted
/// flag tints the value.
/// </summary>
public class StructPrefightSupportCard
{
    public eRobotCardTypes cardType;
    public bool isHealthCardAvailable;
    public bool isDamageCardAvailable;
    public bool isBatteryCardAvailable;

    public bool isHealthCardBoosted;
    public bool isDamageCardBoosted;
    public bool isBatteryCardBoosted;
}

public class PrefightSupportCardHandler : MonoBehaviour
{
    /// <summary>
    /// Once set, the widgets found from the first card object are reused for every later SetCard
    /// call, even if a different object is passed.
    /// </summary>
    bool			bHandlersAvailable = false;
    UISprite 		frame;
	UISprite 		armour_icon;
	UILabel 		armour_value;
	UISprite 		energy_icon;
	UILabel 		energy_value;
	UISprite 		power_icon;
	UILabel 		power_value;
	
	void GetAllHandler(GameObject robotCardObj)
	{
		if(!bHandlersAvailable)
        {
			Transform mainCardTra = robotCardObj.transform;
			frame 		= 	Utility.FindTransform(mainCardTra , "frame").GetComponent<UISprite>();
		    armour_icon = 	Utility.FindTransform(mainCardTra , "armour_icon").GetComponent<UISprite>();
		    armour_value = 	Utility.FindTransform(mainCardTra , "armour_value").GetComponent<UILabel>();
		    power_icon 	= 	Utility.FindTransform(mainCardTra , "power_icon").GetComponent<UISprite>();
		    power_value	= 	Utility.FindTransform(mainCardTra , "power_value").GetComponent<UILabel>();
		    energy_icon = 	Utility.FindTransform(mainCardTra , "energy_icon").GetComponent<UISprite>();
		    energy_value= 	Utility.FindTransform(mainCardTra , "energy_value").GetComponent<UILabel>();
			bHandlersAvailable	= true;
		}
	}
	
	public void SetCard(GameObject robotCardObj , StructPrefightSupportCard cardInfo , eCardType cardType)
    {
		GetAllHandler(robotCardObj);
		
        if(robotCardObj != null)
        {
		  Color disableColor = new Color(0.34f, 0.34f, 0.34f);
		  // The frame sprite is named by the enum value's text, so the atlas needs a sprite named
		  // after each card type used.
		  frame.spriteName = (cardInfo.cardType).ToString();
		  
		  armour_icon.color =  cardInfo.isHealthCardAvailable ? Color.white : disableColor;
		  armour_value.color = cardInfo.isHealthCardBoosted ? Color.white : disableColor;
		  
		  power_icon.color =  cardInfo.isDamageCardAvailable ? Color.white : disableColor;
		  power_value.color = cardInfo.isDamageCardBoosted ? Color.white : disableColor;

            // The energy icon's parent is deactivated, and nothing here activates it again, so it
            // stays hidden on later calls and the battery flags are ignored for opponents.
            if (cardType == eCardType.Opponent)
            {
                energy_icon.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                energy_icon.color = cardInfo.isBatteryCardAvailable ? Color.white : disableColor;
                energy_value.color = cardInfo.isBatteryCardBoosted ? Color.white : disableColor;
            }

		  // With an x scale of 0 the card has no width and does not show.
		  robotCardObj.transform.localScale = new Vector3(0 , 1 , 1);
        }
	}

    public void AnimateBoostPowerTextforOpponent()
    {
        // Checking for white works as a flag test because SetCard assigns only white or the grey
        // disable colour. Each call adds a new TweenScale, which pulses from 1x to 2x and back
        // over 0.5 s cycles.
        if (armour_value.color == Color.white)
        {
            TweenScale ts = armour_value.gameObject.AddComponent<TweenScale>();
            ts.from = Vector3.one;
            ts.to = new Vector3(2f, 2f, 2f);
            ts.duration = 0.5f;
            ts.style = UITweener.Style.PingPong;
        }

        if (power_value.color == Color.white)
        {
            TweenScale ts = power_value.gameObject.AddComponent<TweenScale>();
            ts.from = Vector3.one;
            ts.to = new Vector3(2f, 2f, 2f);
            ts.duration = 0.5f;
            ts.style = UITweener.Style.PingPong;
        }
    }


    public void AnimatePowerCardSymbolforOpponent()
    {
        if (armour_icon.color == Color.white)
        {
            TweenScale ts = armour_icon.gameObject.AddComponent<TweenScale>();
            ts.from = Vector3.one;
            ts.to = new Vector3(2f, 2f, 2f);
            ts.duration = 0.5f;
            ts.style = UITweener.Style.PingPong;
        }

        if (power_icon.color == Color.white)
        {
            TweenScale ts = power_icon.gameObject.AddComponent<TweenScale>();
            ts.from = Vector3.one;
            ts.to = new Vector3(2f, 2f, 2f);
            ts.duration = 0.5f;
            ts.style = UITweener.Style.PingPong;
        }

    }


}
