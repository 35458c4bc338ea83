/*
 * Declares a GUI element that is created, then positioned, sized, and switched for interactivity
 * and enablement.
 */
using UnityEngine;

public interface IGuiElement
{
    void Create();

    void SetPosition(Vector3 newPosition);
    Vector3 GetPosition();

    void SetSize(Vector2 newSize);
    Vector2 GetSize();

    float GetAspect();

    bool IsCentered();

    void SetInteractive(bool flag);
    bool IsInteractive();
    void SetEnable(bool flag);
    bool IsEnable();
}
