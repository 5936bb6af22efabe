/*
 * Mirrors the paging state of the offline event list onto next and previous buttons, and forwards
 * paging and oops-panel actions to OfflineEventsListsManager through the static instance that
 * Awake sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandleOfflinePage : MonoBehaviour
{
    public GameObject nextButton;
    public GameObject previousButton;
    public static HandleOfflinePage instance;


    void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// The direction is passed unchanged to the manager, which loads the event details.
    /// </summary>
    public void showEvents(int direction)
    {
        OfflineEventsListsManager.instance.loadEventDetails(direction);
    }
    /// <summary>
    /// Next is hidden once EndVal reaches the xml count, so a count of 10 with EndVal 10 hides it.
    /// Previous is hidden when StartVal is zero or less.
    /// </summary>
    public void HandleButtonVisibility(int StartVal, int EndVal)
    {
        if (EndVal >= GameDatas.instance.xmls.Count)
        {
            nextButton.SetActive(false);
        }
        else
        {
            nextButton.SetActive(true);
        }
        if (StartVal <= 0)
        {
            OfflineEventsListsManager.instance.prevButton.SetActive(false);
            previousButton.SetActive(false);
        }
        else
        {
            OfflineEventsListsManager.instance.prevButton.SetActive(true);
            previousButton.SetActive(true);
        }
        previousButton.SetActive(false);
    }
    public void displayOopsPanel()
    {
        OfflineEventsListsManager.instance.oopsPanel.SetActive(true);
    }
    public void hideOopsPanel()
    {
        OfflineEventsListsManager.instance.oopsPanel.SetActive(false);
        OfflineEventsListsManager.instance.addButtonToOfflineContest();
    }
}
