using UnityEngine;

/// <summary>
/// Holds the colour set by the three sliders of a colour panel, each from 0 to 1. Always opaque.
/// </summary>
public class colorPicker : MonoBehaviour
{
    public Color currColor = new Color(0f, 0f, 0f);

    public void SetRed(float value)
    {
        currColor.r = value;
    }

    public void SetGreen(float value)
    {
        currColor.g = value;
    }

    public void SetBlue(float value)
    {
        currColor.b = value;
    }
}
