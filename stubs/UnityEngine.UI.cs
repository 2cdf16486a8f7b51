// Stand-in for the Unity engine: the UI members that the scripts call.
using System;

namespace UnityEngine.UI;

public class Image : Behaviour {
    float fill = 1;
    public Sprite sprite;
    public Color color = new Color(1, 1, 1, 1);

    public float fillAmount {
        get { return fill; }
        set { fill = Math.Clamp(value, 0f, 1f); }
    }
}

public class Button : Behaviour {
    public bool interactable = true;
}

public class InputField : MonoBehaviour {
    public string text = "";
    public bool interactable = true;
    public bool isFocused { get; private set; }

    public void ActivateInputField() { isFocused = true; }
    public void DeactivateInputField() { isFocused = false; }

    /// <summary>
    /// Text grows only from Input.inputString while focused; Unity's InputField reads keyboard
    /// events instead.
    /// </summary>
    void Update() {
        if (isFocused) text += Input.inputString;
    }
}
