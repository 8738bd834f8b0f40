/*
 * A 3D status bar that finds its health fill, name text and icon among its children by tag on
 * Awake, before StartLoad, then calls FrameUpdate every frame.
 */
using UnityEngine;

public class MonsterStatusBar : StatusBar3D
{
    void Awake()
    {
        Load();
        StartLoad();
    }

    void Update()
    {
        FrameUpdate();
    }

    public void Load()
    {
        HealthBarFill = Helper.FindComponentInChildWithTag<FillSpriteRenderer>(transform, "StatusBar_HealthFill");
        NickName = Helper.FindComponentInChildWithTag<TextMesh>(transform, "StatusBar_Name");
        Icon = Helper.FindComponentInChildWithTag<SpriteRenderer>(transform, "StatusBar_Icon");
    }
}
