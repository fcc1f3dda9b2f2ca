/*
 * Scrolls the background texture sideways, setting its offset from total elapsed time times speed,
 * so the offset is not accumulated frame by frame.
 */
using UnityEngine;

public class ScrollingBgScript : MonoBehaviour
{

    public float speed;
    Vector2 offset;
    public Renderer bgRender;
    public bool canMove = true;
    void Update()
    {
        if (canMove)
        {
            offset = new Vector2(Time.time * speed, 0);
            bgRender.material.mainTextureOffset = offset;
        }
    }
}
