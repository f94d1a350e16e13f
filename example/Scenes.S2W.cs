using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        static GameObject BuildS2W(Transform prefabs)
        {
            return Make(prefabs, "S2W");
        }
    }
}
