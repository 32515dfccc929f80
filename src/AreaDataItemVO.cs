/*
 * Holds one area's object records: SetAreaData stores the array, and GetAreaData returns it, or
 * null until it is set.
 */
using UnityEngine;

public class AreaDataItemVO
{
    private AreaObjectDataVO[] areaObjectData;

    public AreaDataItemVO()
    {

    }

    public void SetAreaData( AreaObjectDataVO[] data)
    {
        areaObjectData = data;
    }

    public AreaObjectDataVO[] GetAreaData()
    {
        return areaObjectData;
    }
}
