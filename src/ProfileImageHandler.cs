/*
 * On Start, shows the player's cached avatar, found by the file name at the end of the avatar URL
 * under persistent data. If no cached avatar loads, the image falls back to androidProfilePic.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

using MyGame;


public class ProfileImageHandler : MonoBehaviour
{


    public Sprite androidProfilePic;
    public Sprite iOSProfilePic;


    private Image profileImage;

    void Start()
    {
        profileImage = GetComponent<Image>();
        
        string picture = RALVENIXGameConstants.googlePlayerAvatarUrl.Substring(RALVENIXGameConstants.googlePlayerAvatarUrl.LastIndexOf('/') + 1);

        // The avatar is loaded once to test for null and loaded again to assign it.
        if (ResourceLoader.loadProfile(Application.persistentDataPath + "/" + picture) != null)

            profileImage.sprite = ResourceLoader.loadProfile(Application.persistentDataPath + "/" + picture);
        else
        {
            profileImage.sprite = androidProfilePic;
        }

    }
}
