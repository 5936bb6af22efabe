/*
 * Keeps one event's saved progress and outfit choices in player preferences, keyed by the event
 * category and ID. The constructor loads the cracked flag, best score and twelve clothing-slot
 * indexes from the store. levelComplete and setValues write them back, and getDressIndex and
 * getPath read the copies held in memory. Every key has the form prefix-type-eventID, so two
 * EventInfo objects with the same category and ID share all their saved state. Slot indexes use -1
 * for an empty slot, which getPath turns into null.
 */
using UnityEngine;
using Prime31;

public class EventInfo {

	public int eventID,multiplayerOfflineID;
	public MyGame.EventCategory type;
	public MyGame.Category currentCat;
	public bool isCracked;
	public float score;
	/// <summary>
	/// Selected item index for each clothing slot; -1 means nothing is chosen, and it is the
	/// default loaded when no key exists.
	/// </summary>
	int Dress, Top, Pant, Shoes, Bag, Hair, Accessory, Beach, Jewellery, Prop, Eyes, Lips;
	/// <summary>
	/// eventID and type must be set before initOthers, because every key initOthers reads is built
	/// from them.
	/// </summary>
	public EventInfo (MyGame.EventCategory cat,int id)
	{
		eventID = id;
		type = cat;
		initOthers();
	}

	/// <summary>
	/// Marks the event cracked and offers the score, which is kept only if it beats the stored
	/// best.
	/// </summary>
	public void levelComplete (float score)
	{
		setCracked (true);	
		setMyScore (score);
	}

    /// <summary>
    /// Stored under Model_No-type-eventID and read straight from the store on every access, with 0
    /// when never set; no field caches it.
    /// </summary>
    public int Model_No
    {
        get { return P31Prefs.getInt("Model_No-" + type + "-" + eventID, 0); }
        set { P31Prefs.setInt("Model_No-" + type + "-" + eventID, value); }
    }

    public void setCracked(bool b)
	{
        // The flag is saved as 1 or 0 so isItCracked can restore it the next time an EventInfo is
        // built for this event.
        isCracked = b;
		if (b)
			Prime31.P31Prefs.setInt("isCracked-" + type + "-" + eventID, 1);
		else
			Prime31.P31Prefs.setInt("isCracked-" + type + "-" + eventID, 0);
	}

	bool isItCracked()
	{
		int i;
		// Any stored value other than 0 counts as cracked; a missing key defaults to 0, so a new
		// event starts uncracked.
		if (P31Prefs.getInt ("isCracked-" + type + "-" + eventID, 0) == 0)	i = 0;
		else i = 1;
		return i==0 ? false : true;
	}


	public void setMyScore (float sc)
	{
		// Only a higher score is saved: with a best of 80, offering 75 changes nothing, while
		// offering 90 writes 90 to the store and the field. The check compares against the field,
		// so it relies on initOthers having loaded the stored best first.
		if (score < sc) {
			P31Prefs.setFloat ("Score-" + type + "-" + eventID, sc);
			score = sc;
		}
	}

	float getMyScore ()
	{
		return  P31Prefs.getFloat ("Score-" + type + "-" + eventID, 0);
	}

	void initOthers ()
	{
		// Loads the cached state from the store; it is called only from the constructor.
		isCracked = isItCracked ();
		score = getMyScore ();
		
		Dress = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "dress", -1); 
		Top = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "top", -1); 
		Pant = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "pant", -1);
		Shoes = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "shoes", -1);
		Bag = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "bag", -1);
		Hair = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "hair", -1);
		Accessory = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "accessory", -1);
		Beach = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "beach", -1);
		Jewellery = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "jewellery", -1);
		Prop = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "prop", -1);
		Eyes = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "eyes", -1);
		Lips = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "lips", -1);
	}

	public void setBackToDefault()
	{
		// Clears all twelve slots in the store first, then rereads them so the fields match the
		// store and all become -1.
		P31Prefs.setInt ("Event-" + type + "-" + eventID + "-" + "dress", -1);
		P31Prefs.setInt ("Event-" + type + "-" + eventID + "-" + "top", -1);
		P31Prefs.setInt ("Event-" + type + "-" + eventID + "-" + "pant", -1);
		P31Prefs.setInt ("Event-" + type + "-" + eventID + "-" + "shoes", -1);
		P31Prefs.setInt ("Event-" + type + "-" + eventID + "-" + "bag", -1);
		P31Prefs.setInt ("Event-" + type + "-" + eventID + "-" + "hair", -1);
		P31Prefs.setInt ("Event-" + type + "-" + eventID + "-" + "accessory", -1);
		P31Prefs.setInt ("Event-" + type + "-" + eventID + "-" + "beach", -1);
		P31Prefs.setInt ("Event-" + type + "-" + eventID + "-" + "jewellery", -1);
		P31Prefs.setInt ("Event-" + type + "-" + eventID + "-" + "prop", -1);
		P31Prefs.setInt ("Event-" + type + "-" + eventID + "-" + "eyes", -1);
		P31Prefs.setInt ("Event-" + type + "-" + eventID + "-" + "lips", -1);

		Dress = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "dress", -1);
		Top = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "top", -1);
		Pant = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "pant", -1);
		Shoes = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "shoes", -1);
		Bag = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "bag", -1);
		Hair = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "hair", -1);
		Accessory = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "accessory", -1);
		Beach = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "beach", -1);
		Jewellery = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "jewellery", -1);
		Prop = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "prop", -1);
		Eyes = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "eyes", -1);
		Lips = P31Prefs.getInt ("Event-" + type + "-" + eventID + "-" + "lips", -1);
	}

	public void setValues (Table t)
	{
		// Reads the slot and item index from the table and passes them on to the other overload.
		MyGame.Category cat = t.getCategory ();
		int ind = t.getIndex ();
		setValues (cat, ind);
	}

	public void setValues (MyGame.Category cat, int ind)
	{
        Debug.Log("cat:::::::::::::::::::::::::::" + cat);
        // A hair slot is not left empty here: an index of -1 becomes 1, so getPath yields a hair
        // image path once this runs for Hair.
        if (cat == MyGame.Category.Hair && ind == -1)
            ind = 1;
        Debug.Log("InGameScript.instance.isItemLocked::::::::::"+ cat);
		
		// When InGameScript reports the item locked, only the in-memory slot changes and nothing
		// is written, so the choice is gone once a new EventInfo is built for this event.
		if(InGameScript.instance.isItemLocked)
		{
			if (cat == MyGame.Category.Dress)
				Dress = ind;
			else if (cat == MyGame.Category.Top)
				Top = ind;
			else if (cat == MyGame.Category.Pant)
				Pant = ind;
			else if (cat == MyGame.Category.Bag)
				Bag = ind;
			else if (cat == MyGame.Category.Hair)
				Hair = ind;
			else if (cat == MyGame.Category.Shoes)
				Shoes = ind;
			else if (cat == MyGame.Category.Accessory)
				Accessory = ind;
			else if (cat == MyGame.Category.Beach)
				Beach = ind;
			else if (cat == MyGame.Category.Jewellery)
				Jewellery = ind;
			else if (cat == MyGame.Category.Prop)
				Prop = ind;
			else if (cat == MyGame.Category.Eyes)
				Eyes = ind;
			else if (cat == MyGame.Category.Lips)
				Lips = ind;
		}

		
		
		else
		{
		// Unlocked items are written through Unity's PlayerPrefs under the same
		// Event-type-eventID-slot key and then read back into the field. A category not listed
		// here is ignored.
		if (cat == MyGame.Category.Dress) {
			PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-" + "dress", ind);
			Dress = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-" + "dress", -1);
		} else if (cat == MyGame.Category.Top) {
			PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-" + "top", ind);
			Top = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-" + "top", -1);
		} else if (cat == MyGame.Category.Pant) {
			PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-" + "pant", ind);
			Pant = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-" + "pant", -1);
		} else if (cat == MyGame.Category.Bag) {
			PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-" + "bag", ind);
			Bag = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-" + "bag", -1);
		} else if (cat == MyGame.Category.Hair) {
			PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-" + "hair", ind);
			Hair = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-" + "hair", -1);
		} else if (cat == MyGame.Category.Shoes) {
			PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-" + "shoes", ind);
			Shoes = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-" + "shoes", -1);
		} else if (cat == MyGame.Category.Accessory) {
			PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-" + "accessory", ind);
			Accessory = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-" + "accessory", -1);
		} else if (cat == MyGame.Category.Beach) {
			PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-" + "beach", ind);
			Beach = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-" + "beach", -1);
		} else if (cat == MyGame.Category.Jewellery) {
			PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-" + "jewellery", ind);
			Jewellery = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-" + "jewellery", -1);
		} else if (cat == MyGame.Category.Prop) {
			PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-" + "prop", ind);
			Prop = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-" + "prop", -1);
		} else if (cat == MyGame.Category.Eyes) {
			PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-" + "eyes", ind);
			Eyes = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-" + "eyes", -1);
		} else if (cat == MyGame.Category.Lips) {
			PlayerPrefs.SetInt ("Event-" + type + "-" + eventID + "-" + "lips", ind);
			Lips = PlayerPrefs.GetInt ("Event-" + type + "-" + eventID + "-" + "lips", -1);
		}
		}
	}

	/// <summary>
	/// Returns the cached index for the slot without touching the store; it returns -1 for an empty
	/// slot or an unknown category.
	/// </summary>
	public int getDressIndex (MyGame.Category cat)
	{
		if (cat == MyGame.Category.Dress)
			return Dress;
		if (cat == MyGame.Category.Top)
			return Top;
		if (cat == MyGame.Category.Pant)
			return Pant;
		if (cat == MyGame.Category.Bag)
			return Bag;
		if (cat == MyGame.Category.Hair)
			return Hair;
		if (cat == MyGame.Category.Shoes)
			return Shoes;
		if (cat == MyGame.Category.Accessory)
			return Accessory;
		if (cat == MyGame.Category.Beach)
			return Beach;
		if (cat == MyGame.Category.Jewellery)
			return Jewellery;
		if (cat == MyGame.Category.Prop)
			return Prop;
		if (cat == MyGame.Category.Eyes)
			return Eyes;
		if (cat == MyGame.Category.Lips)
			return Lips;
		return -1;
	}

	/// <summary>
	/// Maps each slot to its image folder name and builds the path from the cached index. The
	/// folder names differ from the slot names for Pant (bottom) and Beach (swim), and Hair uses a
	/// capitalised folder. Returns null for an empty slot or an unknown category.
	/// </summary>
	public string getPath (MyGame.Category cat)
	{
		if (cat == MyGame.Category.Dress) {

            string DressType = "dress";
            string imageName = null;
            imageName = giveImageDir(DressType, Dress);
            return imageName;

		}
		if (cat == MyGame.Category.Top)
        {
            string TopType = "top";
            string imageName = null;
            imageName = giveImageDir(TopType, Top);
            return imageName;
        }
		if (cat == MyGame.Category.Pant)
        {
            string PantType = "bottom";
            string imageName = null;
            imageName = giveImageDir(PantType, Pant);
            return imageName;
        }
		if (cat == MyGame.Category.Bag)
        {
            string BagType = "bag";
            string imageName = null;
            imageName = giveImageDir(BagType, Bag);
            return imageName;
        }
		if (cat == MyGame.Category.Hair)
        {
            string imageName = null;
            imageName = giveImageDir("Hair", Hair);
            return imageName;
        }
		if (cat == MyGame.Category.Shoes)
        {
            string ShoesType = "shoes";
            string imageName = null;
            imageName = giveImageDir(ShoesType, Shoes);
            return imageName;
        }
		if (cat == MyGame.Category.Accessory)
        {
            string AccessoryType = "accessory";
            string imageName = null;
            imageName = giveImageDir(AccessoryType, Accessory);
            return imageName;
        }
		if (cat == MyGame.Category.Beach)
        {
            string BeachType = "swim";
            string imageName = null;
            imageName = giveImageDir(BeachType, Beach);
            return imageName;
        }
		if (cat == MyGame.Category.Jewellery)
        {
            string JewelleryType = "jewellery";
            string imageName = null;
            imageName = giveImageDir(JewelleryType, Jewellery);
            return imageName;
        }
		if (cat == MyGame.Category.Prop)
        {
            string PropType = "prop";
            string imageName = null;
            imageName = giveImageDir(PropType, Prop);
            return imageName;
        }
		if (cat == MyGame.Category.Eyes)
        {
            string EyesType = "eyes";
            string imageName = null;
            imageName = giveImageDir(EyesType, Eyes);
            return imageName;
        }
		if (cat == MyGame.Category.Lips)
        {
            string LipsType = "lips";
            string imageName = null;
            imageName = giveImageDir(LipsType, Lips);
            return imageName;
        }
		return null;
	}
	
    string giveImageDir (string type, int n)
	{
		// An index of -1 means no item, so there is no path; otherwise type top with index 3 gives
		// top/top_3.
		if (n == -1)
            return null;
        return type + "/" + type + "_" + n;
	}
}
