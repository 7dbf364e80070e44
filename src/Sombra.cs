/*
 * Copies the parent's current sprite onto this object's SpriteRenderer every frame, so it follows
 * the parent's animation.
 */
using UnityEngine;

public class Sombra : MonoBehaviour
{
    #region Private Fields

    private SpriteRenderer me;

    private SpriteRenderer spriteRender;

    #endregion

    #region Methods

    public void Awake()
    {
        // Needs a parent that has a SpriteRenderer.
        spriteRender = transform.parent.GetComponent<SpriteRenderer>();
        me = GetComponent<SpriteRenderer>();
    }

    public void Update()
    {
        me.sprite = spriteRender.sprite;
    }

    #endregion
}
