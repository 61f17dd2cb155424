// Stand-in for the Sprite Slicer 2D asset-store component: the sprite object is replaced by pieces
// that carry its sprite and fly outward.
using UnityEngine;

public static class SpriteSlicer2D
{
    public static void ShatterSprite(GameObject sprite, float force) { Slice(sprite, 4, force); }

    public static void ExplodeSprite(GameObject sprite, int cuts, float force) { Slice(sprite, cuts * 2, force); }

    static void Slice(GameObject sprite, int pieces, float force)
    {
        SpriteRenderer source = sprite.GetComponent<SpriteRenderer>();
        if (!source) return;
        for (int i = 0; i < pieces; i++)
        {
            float angle = 2 * Mathf.PI * i / pieces;
            var piece = new GameObject(sprite.name + "_piece");
            piece.transform.position = sprite.transform.position;
            piece.AddComponent<SpriteRenderer>().sprite = source.sprite;
            piece.AddComponent<Rigidbody2D>().AddForce(new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * force);
        }
        Object.Destroy(sprite);
    }
}
