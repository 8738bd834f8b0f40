using System;
using UnityEngine;

// Способность в каталоге PrefabsAbilities (порядок = Abilities.eType).
[Serializable]
public class AbilitiesElement : IDrumElement
{
    public Abilities.eType Type;
    public int CostDNA;
    public StoreDrum.eElementStatus Status;
    public Sprite Icon;

    public Sprite GetIcon()
    {
        return Icon;
    }

    public StoreDrum.eElementStatus GetStatus()
    {
        return Status;
    }

    public int GetDNACost()
    {
        return CostDNA;
    }

    // Abilities are priced in DNA only.
    public int GetLVLPointsCost()
    {
        return 0;
    }
}
