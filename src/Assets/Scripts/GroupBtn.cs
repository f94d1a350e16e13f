using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GroupBtn : MonoBehaviour
{
    public static void RefreshInfoUI()
    {
    }
}
