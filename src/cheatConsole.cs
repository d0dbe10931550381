/*
 * Keeps a single console component. The first one to start caches its toggles and its child
 * panels, hides them and then hides itself. Any later one removes only its own component. A static
 * count of started instances decides when the shared reference is cleared.
 */
using UnityEngine;

public class cheatConsole : MonoBehaviour
{
	private static int instance_count = 0;
	private static cheatConsole instance = null;

	bool bGetAllHandler = false;
	bool bInit = false;

	private Transform bg;
	private Transform[] players = new Transform[3];
	private Transform[] opponents = new Transform[3];

	private UIToggle switchBtn;
	private UIToggle unlock_tiers;
	private UIToggle ftue_inactive;//跳过教学
	private UIToggle fill_coins;//添加金币

	public void GetAllHandler()
	{
		// Once the lookups finish, the flag makes any further call do nothing.
		if (!bGetAllHandler)
		{
			this.bg = Utility.FindTransform(base.transform, "bg");
			this.switchBtn = Utility.FindTransform(base.transform, "switch").GetComponent<UIToggle>();
			this.unlock_tiers = Utility.FindTransform(base.transform, "unlock_tiers").GetComponent<UIToggle>();
			this.ftue_inactive = Utility.FindTransform(base.transform, "ftue_inactive").GetComponent<UIToggle>();
			this.fill_coins = Utility.FindTransform(base.transform, "fill_coins").GetComponent<UIToggle>();
			for (int i = 0; i < players.Length; i++)
			{
				players[i] = Utility.FindTransform(base.transform, "player_" + (i + 1));
				opponents[i] = Utility.FindTransform(base.transform, "opponent_" + (i + 1));
				players[i].gameObject.SetActive(false);
				opponents[i].gameObject.SetActive(false);
			}
			bg.gameObject.SetActive(false);
			// The children hidden above keep their own inactive state when this object is later
			// reactivated.
			gameObject.SetActive(false);

			bGetAllHandler = true;
		}
	}

	void Start() {
		instance_count++;
		if (instance == null) {
			instance = this;
			GetAllHandler();
		}
		else
		{
			// Only the component is destroyed, not its GameObject, and its OnDestroy still lowers
			// the count.
			Destroy(this);
		}
	}

	void OnDestroy() {
		players = null;
		opponents = null;
		instance_count--;

		if (instance_count <= 0) {
			instance = null;
		}
	}
}
