/*
 * Drives the reward entry button from RewardSystem.instance: twice a second it shows either a
 * countdown to the next reward or, when a reward is available by interval or video, the available
 * sprite and blip. A click that passes the network check sends analytics events and loads the
 * Rewards scene additively on top of the current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RewardButton : MonoBehaviour
{
	private Button _button;
	public Image blip;
	public Image timerPatch;
	public Text timer;
	public Sprite availableImage;
	private Sprite originalImage;

	private void Awake()
	{
		_button = GetComponent<Button>();
		// Captured before any update swaps the sprite, so the original can be restored when no
		// reward is available.
		originalImage = _button.image.sprite;
		_button.onClick.AddListener(OpenRewardScreen);
		// Run once here so the button shows the right state before the first repeating call from
		// Start.
		UpdateRewardButton();
	}

	// Use this for initialization
	private void Start()
	{
		// Refreshes every 0.5 seconds, starting 0.1 seconds after Start.
		InvokeRepeating("UpdateRewardButton", 0.1f, 0.5f);
	}

	private void UpdateRewardButton()
	{
		// Without a RewardSystem or network, the timer, patch and blip are hidden and the sprite
		// stays as last set.
		if (RewardSystem.instance && EventButtonUtility.NetworkAvailable(false))
		{
			var t = RewardSystem.instance.GetRemainingTime();
			RewardSystem.instance.CheckifRewardsAvailable();
			// Only the Hours component of the TimeSpan is printed, so days are dropped; 1 h 5 min
			// 9 s shows as 01:05:09.
			timer.text = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
			timer.gameObject.SetActive(!(RewardSystem.instance.isRewardAvailable || RewardSystem.instance.isRewardAvailablebyVideo));
			timerPatch.gameObject.SetActive(!(RewardSystem.instance.isRewardAvailable || RewardSystem.instance.isRewardAvailablebyVideo));
			_button.image.sprite = !(RewardSystem.instance.isRewardAvailable || RewardSystem.instance.isRewardAvailablebyVideo) ? originalImage : availableImage;
			blip.gameObject.SetActive((RewardSystem.instance.isRewardAvailable) || (RewardSystem.instance.isRewardAvailablebyVideo));
		}
		else
		{
			timer.gameObject.SetActive(false);
			timerPatch.gameObject.SetActive(false);
			blip.gameObject.SetActive(false);
		}
		
	}

	public void OpenRewardScreen()
	{
		if (EventButtonUtility.NetworkAvailable(false))
		{
			RALVENIXGameConstants.rewardsystemClickedFrom = "End Screen";
			GAHelper.LogEvent("End Screen Reward Shown", string.Empty);
			if (RewardSystem.instance)
			{
				if (RewardSystem.instance.isRewardAvailable || RewardSystem.instance.isRewardAvailablebyVideo)
				{
					GAHelper.LogFireBaseEvent("gift_box_open", "gift_availability", "available");
				}
				else
				{
					GAHelper.LogFireBaseEvent("gift_box_open", "gift_availability", "not_available");
				}
                if (GameDatas.instance.onlineContest)
                {
                    GAHelper.LogFireBaseEvent("gift_box_open", "chapter_name", "style_events");
                    GAHelper.LogFireBaseEvent("gift_box_open", "event_name", InGameScript.instance?.EventName);
                    GAHelper.LogFireBaseEvent("gift_box_open", "level", int.Parse(GameDatas.instance.EventCount) + 1, true);
                }
                else
                {
                    GAHelper.LogFireBaseEvent("gift_box_open", "chapter_name", "style_diary");
                    GAHelper.LogFireBaseEvent("gift_box_open", "event_name", InGameScript.instance?.EventName);
                    GAHelper.LogFireBaseEvent("gift_box_open", "level", int.Parse(GameDatas.instance.contestId.ToString()) + 1, true);
                }
			}
			// The scene loads even when RewardSystem.instance is missing; only the analytics
			// events are skipped.
			SceneManager.LoadScene("Rewards", LoadSceneMode.Additive);
		}
		else
		{
			// Offline, the scene is not loaded and the network check is repeated with true.
			EventButtonUtility.NetworkAvailable(true);
		}
		
	}
}
