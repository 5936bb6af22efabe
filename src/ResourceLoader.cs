/*
 * Turns image bytes into textures and sprites. Sources are byte text assets in Resources, a
 * downloaded folder under the persistent path, or any file path. Most loaders follow the same
 * steps: load the bytes into a 1x1 RGBA32 texture that LoadImage resizes, and wrap the whole
 * texture in a centre-pivot sprite. The sprite is named after the last path segment up to its
 * first dot. Most return null on any failure. loadTextureByte fills a static 150-slot cache that
 * LoadTexture later wraps by index.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using I2.Loc;
using System;
public class ResourceLoader : MonoBehaviour {

	public  static Texture2D[] bytesLoaded = new Texture2D[150];
	public static string imageName; 
	public static string imageLocation = string.Empty;

    public static Sprite IndividualImage;
    public static SpriteRenderer spriteRendererForDownloadedImg;
    Sprite spt=null;
	public static ResourceLoader instance;

    public ResourceLoader(){
		spt =null;
		instance = this;
	}

	~ResourceLoader(){
		spt = null;
	}

	public IEnumerator Loader(string path){
		yield return null;
	}

	public Sprite GetSprite(){
		return spt;
	}

	public void ClearSprite(){
		spt = null;
	}

	/// <summary>
	/// Slot i holds the header of the event listed for level i + 1, so slot 0 comes from level "1".
	/// The resource name keeps ".png", matching a .png.bytes text asset. Nothing is caught, and all
	/// 150 load before the single yield.
	/// </summary>
	public  static IEnumerator loadTextureByte(){
		for (int i = 0; i < bytesLoaded.Length; i++) {
			int eventId = (int)GameDatas.instance.singleplayer_levelOrder[(i+1).ToString()] ["event_no"];
			TextAsset txt3 = (TextAsset)Resources.Load ("EventHeaders/event_header_" + eventId + ".png");
			Texture2D texture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
			texture.LoadImage (txt3.bytes);
			bytesLoaded [i] = texture;
		}
		yield return true;
	}


	/// <summary>
	/// The path only supplies the name: "Headers/event_header_5.png" gives "event_header_5". An
	/// empty slot or an index outside 0 to 149 throws inside the try and returns null.
	/// </summary>
	public static Sprite LoadTexture(string path,int index){
		try {
			var sp = Sprite.Create(bytesLoaded[index], new Rect(0, 0, bytesLoaded[index].width, bytesLoaded[index].height), new Vector2(0.5f, 0.5f));
			var parts = path.Split('/');
			var filename = parts [parts.Length - 1];
			var names = filename.Split ('.');
			string n = names [0];

			sp.name = n;
			return sp;
		} catch {
			return null;
		}
	}

	/// <summary>
	/// Loads the resource path exactly as given, unlike Load and LoadBG, which append ".png" or
	/// ".jpg".
	/// </summary>
	public static Sprite LoadJPG(string filePath){
		try{
			TextAsset txt2 = (TextAsset)Resources.Load (filePath);
			Texture2D texture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
			texture.LoadImage (txt2.bytes);
			var sp = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			var parts = filePath.Split ('/');
			var filename = parts [parts.Length - 1];
			var names = filename.Split ('.');
			string n = names [0];
			sp.name = n;
			return sp;
		}catch{
			return null;
		}
	}

	/// <summary>
	/// For "Closet/top_12" this reads resource "Closet/top_12.png" and names the sprite "top_12".
	/// </summary>
	public static Sprite Load(string path){
		try {
			TextAsset txt2 = (TextAsset)Resources.Load (path+".png");
			Texture2D texture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
			texture.LoadImage (txt2.bytes);
			var sp = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			var parts = path.Split ('/');
			var filename = parts [parts.Length - 1];
			var names = filename.Split ('.');
			string n = names [0];

			sp.name = n;
			return sp;
		} catch {
			return null;
		}
	}


	public static Sprite LoadBG(string path){
		try {
			TextAsset txt2 = (TextAsset)Resources.Load (path+".jpg");
			Texture2D texture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
			texture.LoadImage (txt2.bytes);
			var sp = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			var parts = path.Split ('/');
			var filename = parts [parts.Length - 1];
			var names = filename.Split ('.');
			string n = names [0];

			sp.name = n;
			return sp;
		} catch {
			return null;
		}
	}


    /// <summary>
    /// Reads "&lt;persistent&gt;/&lt;DownloadedFolderName&gt;/&lt;path&gt;.png.bytes". It has no
    /// catch, so errors reach the caller.
    /// </summary>
    public static Sprite loadPersistantFile(string path, SpriteRenderer sr = null)
    {

        string file_path = Application.persistentDataPath + "/" + RALVENIXGameConstants.DownloadedFolderName + "/" + path + ".png" + ".bytes";
        Sprite sp = SpriteXT.CreateSprite(file_path, TextureFormat.ARGB32, false, TextureWrapMode.Clamp);
        var parts = path.Split('/');
        var filename = parts[parts.Length - 1];
        var names = filename.Split('.');
        string n = names[0];
        sp.name = n;
        return sp;
    }


    /// <summary>
    /// Starts the coroutine by name on InGameScript's instance, which must exist, and keeps the
    /// renderer in the static field.
    /// </summary>
    public void DownloadAssetBundle(SpriteRenderer sr = null )
    {
        InGameScript.instance.StartCoroutine("loadIndividualImage");
        spriteRendererForDownloadedImg = sr;
    }

    public static Sprite loadProfile(string path)
    {
        try
        {
            string filePath = path;
            byte[] byteTexture;
            Texture2D texture = null;
            if (File.Exists(filePath))
            {
                byteTexture = File.ReadAllBytes(filePath);
                texture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
                texture.LoadImage(byteTexture);
            }

            // A missing file leaves the texture null. A texture 8 pixels or smaller on either
            // side, such as an unresized 1x1 texture, also yields null.
            var sp = (texture != null && texture.width > 8 && texture.height > 8) ? Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)) : null;

            return sp;
        }
        catch
        {
            return null;
        }

    }

	
}
