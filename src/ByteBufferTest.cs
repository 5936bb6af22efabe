/*
 * Draws three on-screen buttons that drive ByteBuffer: setting its size from the inspector value,
 * initializing it, and turning every PNG in a samples folder into a sprite. Each sprite goes on a
 * child object under a shared "Sprites" parent. Objects and renderers are reused by name, so
 * pressing the button again reassigns sprites rather than duplicating objects.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Linq;

public class ByteBufferTest : MonoBehaviour
{
    /// <summary>
    /// Only read when the first button is pressed, so later edits take effect only after pressing
    /// it again.
    /// </summary>
    public int bufferSize = 100;

    void OnGUI()
    {
        if (GUI.Button(GUIControls.GetButtonRect(BUTTON_POSITION.ONE), "Set Buffer size"))
        {
            ByteBuffer.SetSize(bufferSize);
        }
        if (GUI.Button(GUIControls.GetButtonRect(BUTTON_POSITION.TWO), "Init Buffer"))
        {
            ByteBuffer.Initialize();
        }
        if (GUI.Button(GUIControls.GetButtonRect(BUTTON_POSITION.THREE), "Create Sprites"))
        {
            this.CreateSprites();
        }
    }

    void CreateSprites()
    {
        GameObject spritesGo = GameObject.Find("Sprites");
        if (spritesGo == null)
        {
            spritesGo = new GameObject { name = "Sprites" };
        }
        List<string> files = Directory.GetFiles(Application.dataPath + "/AssetPacks/ByteBuffer/Samples").ToList();
        files.RemoveAll(x => x.EndsWith(".meta"));
        // The .meta entries are removed first, so "tree.png.meta" does not survive this Contains
        // test; only paths containing ".png" remain.
        files.RemoveAll(x => !x.Contains(".png"));
        foreach (string spriteFilePath in files)
        {
            // Takes the text after the last "/" and strips ".png", e.g. ".../Samples/tree.png"
            // becomes "tree".
            string spriteName = spriteFilePath.Substring(spriteFilePath.LastIndexOf("/") + 1).Replace(".png", string.Empty);
            // GameObject.Find searches the whole scene, so a matching name anywhere is reused even
            // if it is not under "Sprites".
            GameObject itemGo = GameObject.Find(spriteName);
            if (itemGo == null)
            {
                itemGo = new GameObject { name = spriteName };
                itemGo.transform.parent = spritesGo.transform;
            }
            SpriteRenderer renderer = itemGo.GetComponent<SpriteRenderer>();
            if (renderer == null)
            {
                renderer = itemGo.AddComponent<SpriteRenderer>();
            }
            renderer.sprite = SpriteXT.CreateSprite(spriteFilePath, TextureFormat.ARGB32, false, TextureWrapMode.Clamp);
            // Logged once per sprite, showing usage growing as each texture loads.
            Debug.Log("Buffer usage is now " + ByteBuffer.UsedPercent.ToString("G4") + "%");
        }
    }
}
