/*
 * Collects free-text player feedback with an optional gender and age group and posts it as a form
 * to a feedback server. Start fills both dropdowns with a placeholder at index 0. Update enables
 * submit only while the text has a non-space character. feedback() sends when the network is
 * reachable, and a coroutine waits for the post, closes on success, then clears the text and logs
 * analytics.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Prime31;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

public class Feedback : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so it points at the most recently awakened instance.
	/// </summary>
	public static Feedback feedbackScript;
	private string uploadurl = "http://s01.feedback-server.example/feedback/submit";
    public InputField feedbackText;
    public InputField emailText;
    public static bool isFeedbackOpen;
    public Button submitButton;
    bool hasOneKey;

	void Awake (){
		feedbackScript = this;
	}
	
	void Start(){
		this.gender.ClearOptions ();
		List<Dropdown.OptionData> genderItems = new List<Dropdown.OptionData>();
		Dropdown.OptionData gender1 = new Dropdown.OptionData ();
		gender1.text = "Boy";
		Dropdown.OptionData gender2 = new Dropdown.OptionData ();
		gender2.text = "Girl";
		Dropdown.OptionData gender3 = new Dropdown.OptionData ();
		gender3.text = "<CHOOSE>";
		this.gender.transform.GetChild (0).GetComponent<Text> ().text = "I am a";
		// The placeholder goes first so that index 0 means no choice; with this order index 1 is
		// "Girl" and index 2 is "Boy", which GetGender maps to "F" and "M".
		genderItems.Add (gender3);
		genderItems.Add (gender2);
		genderItems.Add (gender1);
		this.gender.value = 0;
		this.gender.AddOptions (genderItems);
		this.gender.RefreshShownValue ();

		this.age.ClearOptions ();
		List<Dropdown.OptionData> ageItems = new List<Dropdown.OptionData>();
		Dropdown.OptionData age1 = new Dropdown.OptionData ();
		age1.text = "Below 13";
		Dropdown.OptionData age2 = new Dropdown.OptionData ();
		age2.text = "13 - 16";
		Dropdown.OptionData age3 = new Dropdown.OptionData ();
		age3.text = "17 - 20";
		Dropdown.OptionData age4 = new Dropdown.OptionData ();
		age4.text = "Above 21";
		this.age.transform.GetChild (0).GetComponent<Text> ().text = "My age group is";
		// The same "<CHOOSE>" option object serves as the age placeholder at index 0, and indices
		// 1 to 4 line up with the cases in GetAge.
		ageItems.Add (gender3);
		ageItems.Add (age1);
		ageItems.Add (age2);
		ageItems.Add (age3);
		ageItems.Add (age4);
		this.age.value = 0;
		this.age.AddOptions (ageItems);
		this.age.RefreshShownValue ();
	}

	public void feedback(){
		// Without connectivity no request is made and a popup panel is loaded instead.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			sendfeedback(feedbackText.text, "ifs_android");
			this.age.value = 0;
			this.gender.value = 0;
		} else {
			GameMethods.loadAdditive ("PopUp", "NoInternetPanel");
		}
	}

    // Update is called once per frame
    void Update()
    {
        hasOneKey = false;
        char[] chars = feedbackText.text.ToCharArray();
        if (feedbackText.text != null)
            for (int i = 0; i < chars.Length; i++)
            {
                char c = chars[i];
                // Only the space character counts as blank, so "   " keeps the button disabled
                // while " a" enables it.
                if (c != ' ')
                    hasOneKey = true;
            }
        if (hasOneKey)
            submitButton.interactable = true;
        else
            submitButton.interactable = false;

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Close();
        }

    }

    private string GetAge()
    {
        // Index 0, the placeholder, and any other value fall through to "NONE".
        if (this.age.value == 1)
            return "Below13";
        else if (this.age.value == 2)
            return "13-16";
        else if (this.age.value == 3)
            return "17-20";
        else if (this.age.value == 4)
            return "Above21";
        return "NONE";
    }

    private string GetGender()
    {
        // For example, value 1 is the "Girl" option and returns "F", while the placeholder at 0
        // returns "X".
        if (this.gender.value == 1)
            return "F";
        else if (this.gender.value == 2)
            return "M";
        return "X";
    }

	public void sendfeedback(string feedback,string gameid){
		WWWForm fb = new WWWForm ();
		fb.AddField ("game_id", gameid);
		fb.AddField ("feedback", feedback);
		fb.AddField ("age_group", GetAge ());
		fb.AddField ("gender", GetGender ());
		fb.AddField ("v", "2.4");
		fb.AddField ("device", SystemInfo.deviceModel);

		// Constructing the WWW starts the request; the coroutine only waits for it and handles the
		// result.
		WWW fbpost = new WWW (uploadurl,fb);
		StartCoroutine (startupdating (fbpost));
		Debug.Log ("Ending Feedback");
	}

	private IEnumerator startupdating(WWW www){
		// The choices are read before feedback() resets the dropdowns, for the analytics below.
		string gender = GetGender(), age = GetAge();
		yield return www; //waiting for WWW to finish the post
		if (www.error == null) {
			Debug.Log ("WWW Ok!: " + www.text);
			EtceteraAndroid.showToast ("Your Feedback was submitted.",false);
			Close();
		} else {
			Debug.Log ("WWW Error: " + www.error);
		}
        // This runs after both success and error, so a failed post still clears the typed text and
        // still logs the analytics events.
        this.feedbackText.text = string.Empty;
        GAHelper.LogEvent("Feedback - Submit", "Gender", gender, 1);
        GAHelper.LogEvent("Feedback - Submit", "Age", age, 1);
    }

    public void Close(){
        // This is logged on every Close, including the one after a successful submit.
        GAHelper.LogEvent("Feedback - Later", "Tap on Submit Later");
        isFeedbackOpen = false;
    }

    public Dropdown age;
	public Dropdown gender;

}
