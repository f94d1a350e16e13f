/*
 * Holds a static RefreshInfoUI method whose body is empty, so calling it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroupBtn : MonoBehaviour
{
    public static void RefreshInfoUI()
    {
    }
}
