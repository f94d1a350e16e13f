using UnityEngine;

namespace Example
{
    public static partial class Scenes
    {
        static GameObject BuildDC(Transform prefabs)
        {
            return Make(prefabs, "DC");
        }
    }
}
