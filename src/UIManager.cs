using UnityEngine;

public class UIManager
{
    /// <summary>
    /// Local position of a panel placed at a pivot of the screen, moved x inwards from the left or
    /// right edge and y inwards from the top or bottom edge. The screen's centre is the origin.
    /// </summary>
    public static Vector3 GetWinPos(Transform trans, UIWidget.Pivot pivot, float x, float y)
    {
        int column = (int)pivot % 3;
        int row = (int)pivot / 3;
        float posX = (column - 1) * (Screen.width / 2f - x);
        float posY = (1 - row) * (Screen.height / 2f - y);
        return new Vector3(posX, posY, 0);
    }
}
