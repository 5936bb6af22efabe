using UnityEngine;

/// <summary>
/// Makes sprites from image files whose bytes are kept in ByteBuffer.
/// </summary>
public static class SpriteXT
{
    /// <summary>
    /// The file's bytes are read once into ByteBuffer and served from there afterwards, so a file
    /// rewritten at the same path keeps its first image. Returns null when the file is missing or
    /// ByteBuffer is not initialized.
    /// </summary>
    public static Sprite CreateSprite(string path, TextureFormat format, bool mipmap, TextureWrapMode wrapMode)
    {
        byte[] bytes = ByteBuffer.GetBytes(path, true);
        if (bytes == null)
        {
            return null;
        }
        // LoadImage resizes the texture to the image's own size.
        Texture2D texture = new Texture2D(2, 2, format, mipmap);
        texture.wrapMode = wrapMode;
        texture.LoadImage(bytes);
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }
}
