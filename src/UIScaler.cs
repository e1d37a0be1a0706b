/*
 * Scales this object once in Awake by the screen ratio divided by 4:3, minus 0.08, never below 1:
 * a 16:9 screen gives 1.7778 / 1.3333 - 0.08 ≈ 1.25.
 */
using UnityEngine;

public class UIScaler : MonoBehaviour
{
    /// <summary>
    /// 默认的宽度比.
    /// </summary>
    static readonly float DefaultRatio = 1.33333337f;

    /// <summary>
    /// 初始的缩放比
    /// </summary>
    private Vector3 initialScale;

    void Awake()
    {
        this.initialScale = this.transform.localScale;
        this.Adapt();
    }

    void Adapt()
    {
        float width = Screen.width;
        float height = Screen.height;

        float ratio = width / height;
        float factor = ratio / DefaultRatio - 0.08f;
        factor = Mathf.Max(1, factor);

        this.transform.localScale = this.initialScale * factor;
    }
}
