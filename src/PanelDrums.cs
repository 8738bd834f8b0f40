/*
 * Groups a drum tab panel, its button image and its StoreDrum array so they can be set in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PanelDrums
{
    public GameObject DrumTabPanel;
    public Image DrumButton;
    public StoreDrum[] Drum;
}
