/*
 * Wraps a whole texture in a sprite whose pivot sits at its center.
 */
using UnityEngine;

public static class SA_TextureExtensions
{
    public static Sprite ToSprite(this Texture texture)
    {
        return Sprite.Create(texture as Texture2D, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }
}
