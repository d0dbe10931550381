/*
 * Drives one achievement row of the achievements list. SetAchievementReference stores the
 * Achievement, looks up the child widgets by path and then draws the row. UpdateAchievementData is
 * the single drawing path: it sets medals, reward text and progress, then picks one of three
 * states (ongoing, level reward waiting, all levels done) and shows or hides widgets to match.
 * While the panel is enabled it listens to the static Achievement events and redraws only when the
 * event's id matches its own achievement.
 */
using UnityEngine;
using System;
using I2.Loc;

public class AchievementPanel : MonoBehaviour {
    // show achievement completed callback
    public static event Action CbAchievementCompleted;
	UIButton m_CollectReward;
	UIProgressBar m_ProgressBar;
	/// <summary>
	/// Set by SetAchievementReference and read by every draw and both event handlers.
	/// </summary>
	Achievement achievementRef;
	UILabel m_AchievementName;
	UILabel m_AchievementDescription;
	UILabel m_AchievementCompletedTxt;
	UILabel m_CollectRewardTxt;
	UILabel m_RewardTxt;
	UISprite m_GoldMedal;
	UISprite m_SilverMedal;
	UISprite m_BonzeMedal;
	UILabel m_progressBarStatus;

	void Start () {
	
	}

	/// <summary>
	/// Paired with OnDisable so that a hidden or destroyed panel is removed from the static events
	/// and no longer redraws.
	/// </summary>
	void OnEnable(){
		Achievement.missionAccomplished += PartAchievementComplete; // events from achievement to update achievement data.
		Achievement.achievementUpdated += UpdateAchievementProgress;
	}

	void OnDisable(){
		Achievement.missionAccomplished -= PartAchievementComplete;
		Achievement.achievementUpdated -= UpdateAchievementProgress;
	}

	/// <summary>
	/// Paths are relative to this panel, so a renamed child makes Find return null and GetComponent
	/// throw. Call it once per panel: each call adds another CollectReward handler to the button.
	/// </summary>
	public void GetHandler(){ // get info required to show mission details
		m_CollectReward = transform.Find ("collect_button").GetComponent<UIButton> ();
		m_ProgressBar = transform.Find ("progressbar").GetComponent<UIProgressBar> ();
		// The progress label is a child of the progress bar, not of the panel itself.
		m_progressBarStatus = m_ProgressBar.transform.Find ("progress").GetComponent<UILabel> ();
		m_AchievementName = transform.Find ("achievement_name").GetComponent<UILabel> ();
		m_AchievementDescription = transform.Find ("achievement_description").GetComponent<UILabel> ();
		m_AchievementCompletedTxt = transform.Find ("achievement_completed").GetComponent<UILabel> ();
		m_CollectRewardTxt = transform.Find ("collect_button/collect_btn_text").GetComponent<UILabel> ();
		m_RewardTxt = transform.Find ("Reward_text").GetComponent<UILabel> ();
		m_GoldMedal = transform.Find ("medal_container/gold_silhouette").GetComponent<UISprite> ();
		m_SilverMedal = transform.Find ("medal_container/silver_silhouette").GetComponent<UISprite> ();
		m_BonzeMedal = transform.Find ("medal_container/bronze_silhouette").GetComponent<UISprite> ();
		UIEventListener.Get (m_CollectReward.gameObject).onClick += CollectReward;
	}

	void CollectReward(GameObject obj){ // Method invoked when tapped on Collect Reward button
		Globals.PlayButtionClickSounds (eGroopName.MenuSFX, eSoundName.T3_sfx_button_tap);
		// The button's parent is this panel (see the collect_button path in GetHandler). The
		// controller pays and advances pendingReward, and the redraw below then shows the next
		// state.
		AchievementsController.ClaimReward (obj.transform.parent.GetComponent<AchievementPanel> ().achievementRef.missionId);
		UpdateAchievementData ();
    }

	/// <summary>
	/// Both handlers redraw only for events about this panel's own achievement and ignore the rest.
	/// </summary>
	void PartAchievementComplete(ACHIEVEMENTS achievement){
		if (achievementRef.missionId == achievement) {
			UpdateAchievementData();
		}
	}
	void UpdateAchievementProgress(ACHIEVEMENTS achievement){
		if (achievementRef.missionId == achievement) {
			UpdateAchievementData();
		}
	}

	/// <summary>
	/// Shows the reward-waiting state: collect button and reward text visible, progress bar and
	/// completed text hidden. It changes widgets only; the reward is paid by
	/// AchievementsController.ClaimReward.
	/// </summary>
	public void ClaimReward(){
		m_CollectReward.gameObject.SetActive (true);
		m_ProgressBar.gameObject.SetActive (false);
		m_AchievementCompletedTxt.gameObject.SetActive(false);
		m_RewardTxt.gameObject.SetActive (true);
	}

	/// <summary>
	/// The null check skips the update when GetHandler has not run yet.
	/// </summary>
	public void AchievementOngoing(float progress){ // if achievement is not completed and ongoing, show the progress and status of it
        if (m_CollectReward != null)
        {
            m_CollectReward.gameObject.SetActive(false);
            m_ProgressBar.gameObject.SetActive(true);
            // Fraction of the current target level, e.g. progress 15 against a target of 50 gives
            // 0.3.
            m_ProgressBar.value = (float)progress / achievementRef.levelTargets[achievementRef.TargetLevel()];
            m_AchievementCompletedTxt.gameObject.SetActive(false);
            m_RewardTxt.gameObject.SetActive(true);
        }
    }
	public void AchievementComplete(){
        if (m_CollectReward != null)
        {
            m_CollectReward.gameObject.SetActive(false);
            m_ProgressBar.gameObject.SetActive(false);
            m_AchievementCompletedTxt.gameObject.SetActive(true);
            m_RewardTxt.gameObject.SetActive(false);
            // Swaps this panel's own background sprite to mark the row as finished.
            UISprite panel = transform.GetComponent<UISprite>();
            panel.spriteName = "achievement_bg_completed";
            if (CbAchievementCompleted != null)
                CbAchievementCompleted();
        }
    }

	/// <summary>
	/// level is curlevel cast to int: 0 lights bronze, 1 bronze and silver, 2 all three, -1 none.
	/// The lit overlay is each medal's first child. Any other value leaves the medals as they were.
	/// </summary>
	void UpdateMedals(int level){ // update medals on each level completion
		switch (level) {
		case -1:
			m_GoldMedal.transform.GetChild(0).gameObject.SetActive(false);
			m_SilverMedal.transform.GetChild(0).gameObject.SetActive(false);
			m_BonzeMedal.transform.GetChild(0).gameObject.SetActive(false);
			break;
		case 0:
			m_GoldMedal.transform.GetChild(0).gameObject.SetActive(false);
			m_SilverMedal.transform.GetChild(0).gameObject.SetActive(false);
			m_BonzeMedal.transform.GetChild(0).gameObject.SetActive(true);
			break;
		case 1:
			m_GoldMedal.transform.GetChild(0).gameObject.SetActive(false);
			m_SilverMedal.transform.GetChild(0).gameObject.SetActive(true);
			m_BonzeMedal.transform.GetChild(0).gameObject.SetActive(true);
			break;
		case 2:
			m_GoldMedal.transform.GetChild(0).gameObject.SetActive(true);
			m_SilverMedal.transform.GetChild(0).gameObject.SetActive(true);
			m_BonzeMedal.transform.GetChild(0).gameObject.SetActive(true);
			break;
		}
	}

	void Update () {
	
	}

	/// <summary>
	/// GetHandler must run before UpdateAchievementData, because drawing writes to the widget
	/// fields it fills.
	/// </summary>
	public void SetAchievementReference(Achievement reference){
		achievementRef = reference;
		GetHandler ();
		UpdateAchievementData ();
	}

	public void UpdateAchievementData(){ // will only update mission details on the panel.
		UpdateMedals ((int)achievementRef.curlevel);
		// With nothing to claim (pendingReward -1) the text shows the next level's reward;
		// otherwise it shows the amount waiting. Other coin types leave the text unchanged.
		if (achievementRef.coinType == eRewardTypes.GoldPoint)
			m_RewardTxt.text = string.Format (ScriptLocalization.Get ("achivement_reward_txt"), (achievementRef.pendingReward == -1 ? achievementRef.levelRewards [achievementRef.TargetLevel ()] : achievementRef.GetPendingReward ()).ToString ());
		else if (achievementRef.coinType == eRewardTypes.DigiPoint)
			m_RewardTxt.text = string.Format (ScriptLocalization.Get ("achivement_digi_reward_txt"), (achievementRef.pendingReward == -1 ? achievementRef.levelRewards [achievementRef.TargetLevel ()] : achievementRef.GetPendingReward ()).ToString ());
		m_CollectRewardTxt.text = ScriptLocalization.Get ("claim_reward".ToLower ());
		m_AchievementCompletedTxt.text = ScriptLocalization.Get ("achivement_completed");
		string prgTarget = achievementRef.levelTargets [achievementRef.TargetLevel ()].ToString ();
		// A target of 0 is shown against 1, e.g. progress 1 shows "1/1".
		if (prgTarget.CompareTo ("0") == 0) {
			m_progressBarStatus.text = achievementRef.curPrgress.ToString () + "/1";
		} else {
			m_progressBarStatus.text = achievementRef.curPrgress.ToString () + "/" + prgTarget;
		}

		if (achievementRef != null) {
			if (!achievementRef.IsCompleted ()) {
				if (achievementRef.pendingReward == -1) {
					// not completed
					AchievementOngoing (achievementRef.curPrgress);
					// The key is built from the lower-cased name and the target level, e.g. name
					// RACE at level 1 gives "lock_achievement_race_1". If the translation has {0},
					// the level target is put there.
					string lockAchievementKeyString = ScriptLocalization.Get("lock_achievement_" + achievementRef.name.ToLower()+ "_" + achievementRef.TargetLevel().ToString());
					bool containFormatNumber = lockAchievementKeyString.Contains("{0}");
					if(containFormatNumber == true)
						m_AchievementDescription.text = string.Format(lockAchievementKeyString, achievementRef.levelTargets[achievementRef.TargetLevel()].ToString());
					else
						m_AchievementDescription.text = lockAchievementKeyString;
					m_AchievementName.text = ScriptLocalization.Get("title_" + achievementRef.name.ToLower()+ "_" + achievementRef.TargetLevel().ToString());
				}
				else{
					// level completed
					string unlockAchievementKeyString = ScriptLocalization.Get ("unlock_achievement_" + achievementRef.name.ToLower () + "_" + achievementRef.pendingReward);
					bool containFormatNumber = unlockAchievementKeyString.Contains ("{0}");
					if (containFormatNumber == true)
						m_AchievementDescription.text = string.Format (unlockAchievementKeyString, achievementRef.levelTargets [achievementRef.TargetLevel ()].ToString ());
					else
						m_AchievementDescription.text = unlockAchievementKeyString;
					m_AchievementName.text = ScriptLocalization.Get ("title_" + achievementRef.name.ToLower () + "_" +  achievementRef.pendingReward);
					ClaimReward ();
				}
			} else {
				// all levels completed
				string completedAchievementKeyString = ScriptLocalization.Get ("unlock_achievement_" + achievementRef.name.ToLower () + "_" + achievementRef.TargetLevel ());
				bool containFormatNumber = completedAchievementKeyString.Contains ("{0}");
				if (containFormatNumber == true)
					m_AchievementDescription.text = string.Format (completedAchievementKeyString, achievementRef.levelTargets [achievementRef.TargetLevel ()].ToString ());
				else
					m_AchievementDescription.text = completedAchievementKeyString;
				m_AchievementName.text = ScriptLocalization.Get ("title_" + achievementRef.name.ToLower () + "_" +  achievementRef.TargetLevel ());
				AchievementComplete ();
			}
		}
		
	}
}
