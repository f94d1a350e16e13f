using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        static GameObject BuildS2W2(Transform prefabs)
        {
            return Make(prefabs, "S2W2");
        }
    }
}
