using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        static GameObject BuildTC(Transform prefabs)
        {
            return Make(prefabs, "TC");
        }
    }
}
