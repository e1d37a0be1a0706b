using UnityEngine;

/// <summary>
/// Moves the texture offset of its renderer frame by frame, so the glow runs while it is attached.
/// </summary>
public class TextureAnim : MonoBehaviour
{
    private const float Speed = 0.5f;
    private float offset;

    void Update()
    {
        offset = (offset + Speed * Time.deltaTime) % 1;
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
    }
}
