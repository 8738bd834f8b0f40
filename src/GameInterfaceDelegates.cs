/*
 * Interface events for currency, store drum selection and improved parameters; each field starts
 * as an empty delegate, so raising it with no listener doesn't throw.
 */
using System;

// События интерфейса: валюта и барабаны магазина.
public static class GameInterfaceDelegates
{
    public static Action OnDNAUpdated = delegate { };
    public static Action OnLVLUpdated = delegate { };
    public static Action<StoreDrum> OnDrumSelectElement = delegate { };
    public static Action<StoreDrum> OnDrumSelectedElement = delegate { };
    public static Action<StoreDrum> OnDrumDeselectedElement = delegate { };
    public static Action<StoreDrum> OnDrumChangedElement = delegate { };
    public static Action<ImproveParams.ImproveParamTypes> OnImproveParamsUpdate = delegate { };
}
