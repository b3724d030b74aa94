// Stand-ins for two assets: the bl_MiniMap minimap and the RCC car physics. They hold what the
// game sets on them; there is no map drawn, no driving and no camera.
using System;
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public string LevelName;
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    public void DestroyItem(bool inmediate)
    {
        Console.WriteLine("[MiniMap] DestroyItem " + name);
    }
}

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool useAccelerometerForSteer;
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}
