/*
 * GUI element contract for moving and placing its rect and registering with a panel manager.
 */
using UnityEngine;

public interface GUIInterface
{
    void MoveRectByWindowPos(float x, float y);
    void SetRectByWindowSpace(float x, float y);
    void RegistPanelManager(GUIPanelManager manager);
    Vector2 GetLeftTopByWindowPos();
}
