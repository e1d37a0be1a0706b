/*
 * Once, in Awake, on screens wider than 2.16:1 it shifts this object's NGUI rect anchors 20 units
 * toward the centre: objects left of their parent's origin move right, others move left.
 */
using UnityEngine;

public class AdaptationIPXScreen : MonoBehaviour
{
    void Awake()
    {
        if ((float)Screen.width / Screen.height > 2.16f)
        {
            UIRect rect = gameObject.GetComponent<UIRect>();
            if (rect != null)
            {
                if (transform.localPosition.x < 0)
                {
                    rect.leftAnchor.absolute += 20;
                    rect.rightAnchor.absolute += 20;
                }
                else
                {
                    rect.leftAnchor.absolute -= 20;
                    rect.rightAnchor.absolute -= 20;

                }
                Debug.Log("not null");
            }
            else
            {
                Debug.Log("null");
            }
        }
    }

    void Update()
    {

    }
}
