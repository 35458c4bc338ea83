/*
 * Declares an input control: axis values, presses of named elements, and methods to enable, show,
 * save, load, restore and set up the control.
 */
using UnityEngine;

public interface IControl
{
    float Vertical();
    float Horizontal();
    bool PressedElement(string name);
    bool SystemSupported();

    void Enable();
    void Disable();
    void Show();
    void Hide();
    void Save(Config config);
    void Load(Config config);
    void Restore();
    bool Enabled();
    bool Setuped();
    void SetupEnable();
    void SetupDisable();
    void DestroyAll();
    /// <summary>
    /// Each named element carries two flags, actived and enabled, which are set and read together.
    /// </summary>
    void SetStateElement(string name, bool actived, bool enabled);
    void GetStateElement(string name, out bool actived, out bool enabled);
    string[] Elements();
}
